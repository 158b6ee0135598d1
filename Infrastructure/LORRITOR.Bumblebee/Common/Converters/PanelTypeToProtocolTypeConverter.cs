using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Events;

namespace LORRITOR.Bumblebee.Common.Converters
{
    /// <summary>
    /// The protocol a panel of a given type speaks. A panel with no type gets the default protocol (TordaNix, 0),
    /// as GetPanelProtocolCode does for a panel with no stored protocol; another type has no known protocol.
    /// </summary>
    public static class PanelTypeToProtocolTypeConverter
    {
        public static ProtocolType Convert(PanelType panelType)
        {
            switch (panelType)
            {
                case PanelType.PANELTYPE_NONE:
                    return ProtocolType.TordaNix;
                default:
                    throw new NotSupportedException($"No protocol is known for panel type {panelType}");
            }
        }
    }
}
