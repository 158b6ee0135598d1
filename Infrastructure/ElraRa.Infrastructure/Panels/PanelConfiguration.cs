/*
 * A typed configuration value. The factory maps a DataRow through DataRowMapper.Map, and ToString
 * returns Value alone, so string formatting shows only the value.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Panels
{
    public class PanelConfiguration
    {
        public PanelConfigurationTypes PanelConfigurationType { get; set; }
        public string Value { get; set; }

        public static PanelConfiguration GetPanelConfigurationFromDataRow(DataRow row) => DataRowMapper.Map<PanelConfiguration>(row);

        public override string ToString() => Value;
    }
}
