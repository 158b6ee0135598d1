namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A string (null as empty). Without a separator Length is the field width: written padded on the right with spaces,
    /// read back without them; with a separator it is written as it is and read up to the separator.
    /// </summary>
    public class StringArgumentFormatter : BasicArgumentFormatter
    {
        public StringArgumentFormatter()
        {
        }

        public StringArgumentFormatter(int order, int length) : base(order, length)
        {
        }

        public StringArgumentFormatter(int order, int length, char separator) : base(order, length, null, separator)
        {
        }

        protected override string Write(object value)
        {
            var text = value == null ? string.Empty : value.ToString();
            return Separator == '\0' ? text.PadRight(Length) : text;
        }

        protected override object Read(string text, Type type)
        {
            return Separator == '\0' ? text.TrimEnd(' ') : text;
        }
    }
}
