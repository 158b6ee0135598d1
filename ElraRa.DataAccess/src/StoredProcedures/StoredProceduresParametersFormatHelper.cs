/*
 * Converts C# values into the forms the stored-procedure wrappers bind: second-precision ISO date
 * strings and integer package ids.
 */
using System;
using PanelServicePackages = LORRITOR.Zeus.Core.Model.Enums.PanelServicePackages;

namespace ElraRa.DataAccess.StoredProcedures
{
    public static class StoredProceduresParametersFormatHelper
    {
        /// <summary>
        /// A null input returns null; otherwise it defers to the non-nullable overload.
        /// </summary>
        public static string DateTimeToStoreProcedureParameterFormat(this DateTime? dateTime)
        {
            if (dateTime.HasValue)
            {
                return DateTimeToStoreProcedureParameterFormat(dateTime.Value);
            }

            return null;
        }

        /// <summary>
        /// The "s" format is culture-invariant yyyy-MM-ddTHH:mm:ss, with no fraction or offset, and
        /// it ignores DateTime.Kind.
        /// </summary>
        public static string DateTimeToStoreProcedureParameterFormat(this DateTime dateTime)
        {
            // ISO 8601 for SQL server
            return dateTime.ToString("s");
        }

        public static int ToSpPanelServicePackagesIntValue(this PanelServicePackages panelServicePackages)
        {
            return (int)panelServicePackages;
        }
    }
}
