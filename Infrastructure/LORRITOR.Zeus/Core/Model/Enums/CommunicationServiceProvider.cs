/*
 * Tordanix, the only provider, is zero.
 */
namespace LORRITOR.Zeus.Core.Model.Enums
{
    public enum CommunicationServiceProvider
    {
        Tordanix
    }
}
