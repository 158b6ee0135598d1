namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// The partition a user arms or disarms; in this order (a part arm sends its number, 1 to 4, as the panel's partition).
    /// </summary>
    public enum Partition
    {
        CompletePremises,
        PartArm1,
        PartArm2,
        PartArm3,
        PartArm4,
        PartPerimeter,
        Unpartitioned,
        UnsetOrNotDefined,
        FullArmAuxAccess
    }
}
