/*
 * ADL device kinds from Regular (0) to IpdUnit (10); ToActvtTypes maps each by name.
 */
namespace ElraRa.Infrastructure.Enums.Adl
{
    public enum AdlDeviceTypeEnum
    {
        Regular,
        Panel,
        Window,
        Beds,
        Sofa,
        Kitchen,
        Dining,
        Bathroom,
        StepCounter,
        Remote,
        IpdUnit
    }
}
