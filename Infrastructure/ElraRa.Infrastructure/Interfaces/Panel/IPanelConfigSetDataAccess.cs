/*
 * Gets and sets a panel's config set id; both calls take the panel id and a rule definition type.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelConfigSetDataAccess
    {
        int GetPanelConfigSet(int panelId, AdlRuleDefinitionTypeEnum ruleDefinitionType);
        void SetPanelConfigSet(int panelId, int configSetId, AdlRuleDefinitionTypeEnum ruleDefinitionType);
    }
}
