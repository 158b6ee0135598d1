namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A number written with Format (default: Length decimal digits); read back as hex when IsHex or the format is hex.
    /// </summary>
    public class NumberArgumentFormatter : BasicArgumentFormatter
    {
        public NumberArgumentFormatter()
        {
        }

        public NumberArgumentFormatter(int order, int length, string format = null) : base(order, length, format)
        {
        }

        public NumberArgumentFormatter(int order, int length, string format, bool isHex) : base(order, length, format)
        {
            IsHex = isHex;
        }

        public NumberArgumentFormatter(int order, int length, string format, char separator) : base(order, length, format, separator)
        {
        }

        public bool IsHex { get; set; }

        protected override string Write(object value)
        {
            return FormatNumber(Format ?? "{0:d" + Length + "}", value);
        }

        protected override object Read(string text, Type type)
        {
            return ToType(ParseNumber(text, IsHex || (Format ?? "").Contains('X')), type);
        }
    }
}
