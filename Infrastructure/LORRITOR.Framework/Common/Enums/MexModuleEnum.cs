/*
 * MexCoreApi, the only member, is zero and is the only module nameable.
 */
namespace LORRITOR.Framework.Common.Enums
{
    public enum MexModuleEnum
    {
        MexCoreApi
    }
}
