/*
 * One member, Generic, which is the default value 0.
 */
namespace ElraRa.Infrastructure.States
{
    public enum DeviceLanguage
    {
        Generic
    }
}
