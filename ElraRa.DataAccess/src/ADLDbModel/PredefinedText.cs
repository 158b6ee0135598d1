/*
 * Text entry tied to a command through IdCommand and its IdCommandNavigation.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PredefinedText
{
    public int Id { get; set; }

    public int IdCommand { get; set; }

    public string Text { get; set; }

    public virtual Commands IdCommandNavigation { get; set; }
}
