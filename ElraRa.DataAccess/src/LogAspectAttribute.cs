/*
 * Marks any kind of target, more than once if needed, with an optional event source: the
 * parameterless constructor leaves EventSource at its enum default, and the other stores the given
 * value.
 */
using LORRITOR.ZEUS.CP.CommonLibrary.Helper;

namespace ElraRa.DataAccess
{
    /// <summary>
    /// The [LogAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogAspectAttribute : Attribute
    {
        public EventLogHelper.EventSource EventSource { get; }

        public LogAspectAttribute()
        {
        }

        public LogAspectAttribute(EventLogHelper.EventSource eventSource)
        {
            EventSource = eventSource;
        }
    }
}
