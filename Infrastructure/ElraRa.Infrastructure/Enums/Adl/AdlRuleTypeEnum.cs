/*
 * ADL rule types valued by position, Wandering (0) to SustainedActivity (16); inserting or
 * reordering members changes the value of every later one.
 */
namespace ElraRa.Infrastructure.Enums.Adl
{
    public enum AdlRuleTypeEnum
    {
        Wandering,
        OutOfHome,
        UnexpectedEntryExit,
        DoorOpen,
        Presence,
        ExcessiveNumOfDetections,
        UnexpectedPresence,
        HighNumOfVisits,
        LongStay,
        ShortStay,
        ShortStayBedroom,
        LowNumOfVisits,
        LowNumOfDetections,
        NoActivityDetected,
        Absent,
        Inactivity,
        SustainedActivity
    }
}
