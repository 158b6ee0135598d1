using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// An enum written and read as hex.
    /// </summary>
    public class HexEnumArgumentFormatter : EnumArgumentFormatter
    {
        public HexEnumArgumentFormatter(int order, int length, Type enumType, string format, NumberStyles styles = NumberStyles.HexNumber, bool isHex = true)
            : base(order, length, enumType, format, styles, isHex)
        {
        }
    }
}
