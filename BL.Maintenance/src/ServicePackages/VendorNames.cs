/*
 * Stores vendor names per language id in a concurrent dictionary and looks them up with a
 * fallback: the requested language, then language 1, then an empty string.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Concurrent;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages
{
    public class VendorNames : ConcurrentDictionary<int, string>, IVendorNames
    {
        private const int DefaultLanguageId = 1;

        public string GetByLanguageOrDefault(int languageId)
        {
            if (ContainsKey(languageId))
            {
                return this[languageId];
            }
            if (ContainsKey(DefaultLanguageId))
            {
                return this[DefaultLanguageId];
            }
            // Returns an empty string rather than null, so callers get a string even when no name
            // is stored for either language.
            return String.Empty;
        }

        [UsedImplicitly]
        public void AddOrUpdate(int languageId, string name)
        {
            AddOrUpdate(languageId, name, (l, n) => name.Trim());
        }
    }
}
