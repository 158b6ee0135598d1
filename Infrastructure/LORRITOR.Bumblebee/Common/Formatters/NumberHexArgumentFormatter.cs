namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A number written with Format (default: Length upper-case hex digits) and read back as hex.
    /// </summary>
    public class NumberHexArgumentFormatter : BasicArgumentFormatter
    {
        public NumberHexArgumentFormatter()
        {
        }

        public NumberHexArgumentFormatter(int order, int length, string format) : base(order, length, format)
        {
        }

        public NumberHexArgumentFormatter(int order, int length, string format, char separator) : base(order, length, format, separator)
        {
        }

        protected override string Write(object value)
        {
            return FormatNumber(Format ?? "{0:X" + Length + "}", value);
        }

        protected override object Read(string text, Type type)
        {
            return ToType(ParseNumber(text, true), type);
        }
    }
}
