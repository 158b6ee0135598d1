namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A flag written as "1" or "0".
    /// </summary>
    public class BoolArgumentFormatter : BasicArgumentFormatter
    {
        public BoolArgumentFormatter()
        {
        }

        public BoolArgumentFormatter(int order, int length) : base(order, length)
        {
        }

        protected override string Write(object value)
        {
            return (bool)value ? "1" : "0";
        }

        protected override object Read(string text, Type type)
        {
            return text == "1";
        }
    }
}
