namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A variable-width trailing string, written as it is.
    /// </summary>
    public class DynamicStringArgumentFormatter : BasicArgumentFormatterNoLength
    {
        public DynamicStringArgumentFormatter(int order, bool isHex = false) : base(order)
        {
            IsHex = isHex;
        }

        public bool IsHex { get; private set; }

        public override string Convert(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }
    }
}
