using LORRITOR.Bumblebee.Common.Types.StringEnum;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// An enum written as its string value (the member name), not its number.
    /// </summary>
    public class StringEnumArgumentFormatter : BasicArgumentFormatter
    {
        public StringEnumArgumentFormatter(int order, int length, Type enumType) : base(order, length)
        {
            EnumType = enumType;
        }

        public Type EnumType { get; private set; }

        protected override string Write(object value)
        {
            return ((Enum)value).GetStringValue();
        }

        protected override object Read(string text, Type type)
        {
            return Enum.Parse(EnumType, text);
        }
    }
}
