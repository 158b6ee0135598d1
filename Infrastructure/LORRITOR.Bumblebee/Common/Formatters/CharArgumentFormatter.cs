namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// One character.
    /// </summary>
    public class CharArgumentFormatter : BasicArgumentFormatter
    {
        public CharArgumentFormatter(int order) : base(order, 1)
        {
        }

        protected override string Write(object value)
        {
            return value.ToString();
        }

        protected override object Read(string text, Type type)
        {
            return text[0];
        }
    }
}
