using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Extenders;


public static class ActvtTypesExtenders
{
    /// <summary>The logical activity of an activity device type; both carry the activity device id.</summary>
    public static LogicalActivityTypesEnum ToLogical(this ActvtTypes actvtType)
    {
        return (LogicalActivityTypesEnum)(int)actvtType;
    }
}
