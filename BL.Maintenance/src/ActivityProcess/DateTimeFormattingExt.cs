/*
 * Formats a DateTime as a culture-independent, 24-hour, year-first timestamp for display text.
 */
using System;
using System.Globalization;

namespace BL.Maintenance.ActivityProcess
{
    internal static class DateTimeFormattingExt
    {
        internal static string ToDisplayString(this DateTime value) => value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
}
