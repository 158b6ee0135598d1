/*
 * Pairs a bathroom room id with a restroom room id on one panel.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IPanelCombinedInstalltion
{
    int BathroomRoomId { get; set; }
    int RestroomRoomId { get; set; }
}
