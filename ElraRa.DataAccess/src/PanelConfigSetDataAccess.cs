/*
 * Saves and reads which configuration set a panel uses for a given rule definition type, matching
 * rows on panel id and the type's database string.
 */
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.DataAccess
{
    public class PanelConfigSetDataAccess : BaseDataAccess, IPanelConfigSetDataAccess
    {
        private readonly IDateTimeProvider _dateTimeProvider;

        public PanelConfigSetDataAccess(IDateTimeProvider dateTimeProvider)
        {
            _dateTimeProvider = dateTimeProvider;
        }

        public void SetPanelConfigSet(int panelId, int configSetId, AdlRuleDefinitionTypeEnum ruleDefinitionType)
        {
            using (var context = new HC_DBEntities())
            {
                // The current UTC time comes from the injected provider, and the context overload
                // does the work; nothing is stored until SaveChanges runs after it returns.
                SetPanelConfigSet(context, panelId, configSetId, ruleDefinitionType, _dateTimeProvider.Get(DateTimeProviderTypeEnum.NowUTC).Value);
                context.SaveChanges();
            }
        }

        public int GetPanelConfigSet(int panelId, AdlRuleDefinitionTypeEnum ruleDefinitionType)
        {
            using (var context = new HC_DBEntities())
            {
                var ruleDefinitionTypeDbValue = ruleDefinitionType.ToDbString();
                var panelConfigSetDbEntity = context.PanelConfigSet
                    .FirstOrDefault(o => 
                        o.PanelId == panelId && 
                        o.RuleDefinitionType == ruleDefinitionTypeDbValue);
                // A panel with no row for that rule type reads as config set 0.
                return panelConfigSetDbEntity == null ? 0 : panelConfigSetDbEntity.ConfigSetId;
            }
        }
    }
}
