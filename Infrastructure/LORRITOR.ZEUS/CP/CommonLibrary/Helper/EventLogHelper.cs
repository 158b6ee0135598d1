/*
 * WebRUsers, the only source, is zero.
 */
namespace LORRITOR.ZEUS.CP.CommonLibrary.Helper
{
    public static class EventLogHelper
    {
        public enum EventSource
        {
            WebRUsers
        }
    }
}
