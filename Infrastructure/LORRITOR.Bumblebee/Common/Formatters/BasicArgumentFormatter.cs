using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A fixed-width field: written by Convert (plus the separator, if any), read back Length characters (or up to the separator).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class BasicArgumentFormatter : Attribute, IArgumentFormatter
    {
        protected BasicArgumentFormatter()
        {
        }

        protected BasicArgumentFormatter(int order, int length, string format = null, char separator = '\0')
        {
            Order = order;
            Length = length;
            Format = format;
            Separator = separator;
        }

        public int Order { get; set; }

        public int Position
        {
            get { return Order; }
            set { Order = value; }
        }

        public int Length { get; set; }

        public string Format { get; set; }

        public char Separator { get; set; }

        public string Convert(object value)
        {
            var text = Write(value);
            return Separator == '\0' ? text : text + Separator;
        }

        public object Parse(string text, ref int index, Type type)
        {
            var end = Separator == '\0' ? Math.Min(index + Length, text.Length) : text.IndexOf(Separator, index);
            if (end < 0)
            {
                end = text.Length;
            }
            var field = text.Substring(index, end - index);
            index = Separator == '\0' ? end : end + 1;
            return Read(field, type);
        }

        protected abstract string Write(object value);

        protected abstract object Read(string text, Type type);

        protected static string FormatNumber(string format, object value)
        {
            return string.Format(CultureInfo.InvariantCulture, format, value);
        }

        protected static object ToType(long number, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.ToObject(type, number) : System.Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
        }

        protected static long ParseNumber(string text, bool hex)
        {
            return long.Parse(text.Trim(), hex ? NumberStyles.HexNumber : NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
