using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// A schedule date written as yyMMddHHmmss, the format of the command time.
    /// </summary>
    public class ScheduleDateTimeArgumentFormatter : BasicArgumentFormatter
    {
        private const string ScheduleFormat = "yyMMddHHmmss";

        public ScheduleDateTimeArgumentFormatter(int order) : base(order, ScheduleFormat.Length)
        {
        }

        protected override string Write(object value)
        {
            return ((DateTime)value).ToString(ScheduleFormat, CultureInfo.InvariantCulture);
        }

        protected override object Read(string text, Type type)
        {
            return DateTime.ParseExact(text, ScheduleFormat, CultureInfo.InvariantCulture);
        }
    }
}
