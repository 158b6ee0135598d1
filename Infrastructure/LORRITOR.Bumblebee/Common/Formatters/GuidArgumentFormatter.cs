namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A Guid written as its 22-character CompressedGuid.
    /// </summary>
    public class GuidArgumentFormatter : BasicArgumentFormatter
    {
        public GuidArgumentFormatter(int order, int length) : base(order, length)
        {
        }

        protected override string Write(object value)
        {
            return new CompressedGuid((Guid)value).ToString();
        }

        protected override object Read(string text, Type type)
        {
            return new CompressedGuid(text).Guid;
        }
    }
}
