namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A string written as it is (null as empty); Length is the field width read back.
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
            return value == null ? string.Empty : value.ToString();
        }

        protected override object Read(string text, Type type)
        {
            return text;
        }
    }
}
