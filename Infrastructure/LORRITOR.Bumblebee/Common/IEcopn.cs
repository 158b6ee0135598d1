namespace LORRITOR.Bumblebee.Common
{
    /// <summary>
    /// An object that writes itself in ECOP text.
    /// </summary>
    public interface IEcopn
    {
        string ToEcopn();
    }
}
