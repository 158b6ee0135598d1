/*
 * The module is fixed when the attribute is applied. After that it can only be read through the
 * Module property.
 */
using LORRITOR.Framework.Common.Enums;

namespace LORRITOR.Framework.Common.Infrastructure.Aspects
{
    /// <summary>
    /// The [MexModule] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class MexModuleAttribute : Attribute
    {
        public MexModuleEnum Module { get; }

        public MexModuleAttribute(MexModuleEnum module)
        {
            Module = module;
        }
    }
}
