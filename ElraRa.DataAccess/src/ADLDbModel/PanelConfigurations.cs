/*
 * Panel configuration entry: an integer type code and its string value, tied to Panel_Info.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelConfigurations
{
    public int PanelId { get; set; }

    public int PanelConfigurationType { get; set; }

    public string PanelConfigurationValue { get; set; }

    public virtual Panel_Info Panel { get; set; }
}
