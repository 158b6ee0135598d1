/*
 * A plain pair of a bathroom room id and a restroom room id.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class PanelCombinedInstalltion : IPanelCombinedInstalltion
{
    public int BathroomRoomId { get; set; }
    public int RestroomRoomId { get; set; }
}
