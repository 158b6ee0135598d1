namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A variable-width field; it follows every fixed-width field and is read up to the "!" trailer (or the end).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class BasicArgumentFormatterNoLength : Attribute, IArgumentFormatter
    {
        protected BasicArgumentFormatterNoLength(int order)
        {
            Order = order;
        }

        public int Order { get; set; }

        public abstract string Convert(object value);

        public object Parse(string text, ref int index, Type type)
        {
            var end = text.LastIndexOf('!');
            if (end < index)
            {
                end = text.Length;
            }
            var field = text.Substring(index, end - index);
            index = end;
            return field;
        }
    }
}
