/*
 * Builds one PanelConfigurationAttributes from four optional string dictionaries and a list of
 * panel information records. The dictionaries are merged into PanelData in the order
 * configFileFields, mobileOperators, dialingPlans, dialingDestinations. Panel configuration
 * records are applied afterwards, so their non-null values overwrite any dictionary entry with the
 * same key.
 */
using ElraRa.Infrastructure.Interfaces.PanelInformation;

namespace ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation
{
    public static class PanelConfigurationAttributesBuilderHelper
    {
        /// <summary>
        /// Puts each configuration-file field (key -> value) and the values of the panel configuration records into PanelData;
        /// a later field replaces an earlier one of the same key.
        /// </summary>
        public static PanelConfigurationAttributes BuildPanelConfigurationAttributesByConfigFileFieldsList(IDictionary<string, string> configFileFields,
            IDictionary<string, string> mobileOperators, IDictionary<string, string> dialingPlans, IDictionary<string, string> dialingDestinations,
            List<IPanelInformationRecordItem> panelConfigurationItems)
        {
            var result = new PanelConfigurationAttributes();
            // Null dictionaries are skipped. For example, configFileFields {A:1} and dialingPlans
            // {A:2} leave A=2 in PanelData.
            foreach (var field in new[] { configFileFields, mobileOperators, dialingPlans, dialingDestinations }.Where(o => o != null).SelectMany(o => o))
            {
                result.PanelData[field.Key] = field.Value;
            }

            // OfType keeps only configuration records and ignores other record kinds. A null list
            // throws here, unlike the dictionaries.
            foreach (var configuration in panelConfigurationItems.OfType<IPanelInformationRecordPanelConfiguration>())
            {
                // Keys come from nameof, so they are the property names, such as
                // PeriodicTestPeriod. With several configuration records, the last record's value
                // wins for each key.
                var values = new Dictionary<string, object>
                {
                    [nameof(configuration.ActivityReportIntervalMinutes)] = configuration.ActivityReportIntervalMinutes,
                    [nameof(configuration.NoActivityReportInterval)] = configuration.NoActivityReportInterval,
                    [nameof(configuration.PeriodicTestPeriod)] = configuration.PeriodicTestPeriod,
                    [nameof(configuration.ClearPossibleFallFromSameActivityType)] = configuration.ClearPossibleFallFromSameActivityType
                };
                // Null values are skipped, so an unset value leaves any entry from the
                // dictionaries in place; other values are stored through ToString.
                foreach (var value in values.Where(o => o.Value != null))
                {
                    result.PanelData[value.Key] = value.Value.ToString();
                }
            }
            return result;
        }
    }
}
