/*
 * Pairs a rule id with its name, held in iRuleName.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class RuleTbl
    {
        public int iRuleId { get; set; }
        public string iRuleName { get; set; }
    }
}
