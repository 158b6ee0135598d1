/*
 * Message protocols, numbered in declaration order from TordaNix at zero.
 */
namespace LORRITOR.Bumblebee.Events
{
    public enum ProtocolType
    {
        TordaNix,
        MMX,
        SELRIZA,
        EHCP,
        Radius,
        Radius_Evo
    }
}
