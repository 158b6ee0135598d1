namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A signed number in Length hex digits (two's complement of Length * 4 bits), e.g. -1 in 4 digits is "FFFF".
    /// </summary>
    public class SmallSignedNumberHexArgumentFormatter : BasicArgumentFormatter
    {
        public SmallSignedNumberHexArgumentFormatter(int order, int length, string format) : base(order, length, format)
        {
        }

        private long Modulus
        {
            get { return 1L << (4 * Length); }
        }

        protected override string Write(object value)
        {
            return FormatNumber(Format, System.Convert.ToInt64(value) & (Modulus - 1));
        }

        protected override object Read(string text, Type type)
        {
            var number = ParseNumber(text, true);
            return ToType(number >= Modulus / 2 ? number - Modulus : number, type);
        }
    }
}
