using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// An enum written as its number with Format (default: Length decimal digits); read back with Styles.
    /// </summary>
    public class EnumArgumentFormatter : BasicArgumentFormatter
    {
        public EnumArgumentFormatter(int order, int length, Type enumType, string format = null, NumberStyles styles = NumberStyles.Integer, bool isHex = false)
            : base(order, length, format)
        {
            EnumType = enumType;
            Styles = styles;
            IsHex = isHex;
        }

        public EnumArgumentFormatter(int order, int length, Type enumType, string format, bool isHex)
            : this(order, length, enumType, format, NumberStyles.Integer, isHex)
        {
        }

        public Type EnumType { get; private set; }

        public NumberStyles Styles { get; private set; }

        public bool IsHex { get; private set; }

        protected override string Write(object value)
        {
            return FormatNumber(Format ?? "{0:d" + Length + "}", System.Convert.ToInt64(value));
        }

        protected override object Read(string text, Type type)
        {
            var hex = IsHex || (Styles & NumberStyles.AllowHexSpecifier) != 0 || (Format ?? "").Contains('X');
            return Enum.ToObject(EnumType, ParseNumber(text, hex));
        }
    }
}
