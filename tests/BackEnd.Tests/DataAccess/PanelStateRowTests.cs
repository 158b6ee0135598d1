/*
 * Resolves the state data access from the Host's container and gives it one hand-built DataRow
 * with the columns of a stored system-state row, of which only the arm code is filled. The theory
 * checks that arm code 0 gives Disarmed and 1 gives Full.
 */
using System.Data;
using BackEndHost;
using ElraRa.DataAccess;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.States;
using Xunit;

namespace BackEnd.Tests.DataAccess
{
    /// <summary>
    /// A panel's stored state row (uspGetSystemState) as 009 reads it back, no alarm set: the arm type follows the stored arm code.
    /// </summary>
    public class PanelStateRowTests
    {
        [Theory]
        [InlineData(0, ArmType.Disarmed)]
        [InlineData(1, ArmType.Full)]
        public void StoredArmCodeGivesTheArmType(int armState, ArmType expected)
        {
            // Builds the Host so that IocManager.Instance holds the registrations the resolve
            // below needs.
            Program.CreateHost();
            var table = new DataTable();
            // Every column is typed object, so every cell other than Arm_State stays DBNull for
            // the conversion under test. The six alarm columns are generated as Has_<kind>_Alarm.
            foreach (var column in new[] { "Security", "Panic", "Water_Leakage", "Fire", "Safety", "Other" }.Select(o => $"Has_{o}_Alarm")
                         .Concat(new[] { "Arm_State", "Armed_Partitions", "Reception_Level", "Battery_Level", "Is_Main_Power_Connected", "IsSimCardReady", "CommunicationMethod" }))
            {
                table.Columns.Add(column, typeof(object));
            }
            var row = table.NewRow();
            row["Arm_State"] = armState;

            // The cast throws unless the Host registers StateDataAccess for IStatesDataManager.
            var status = ((StateDataAccess)IocManager.Instance.Resolve<IStatesDataManager>()).GetPanelStatusFromDataRow(row, 1);

            Assert.Equal(expected, status.ArmType);
        }
    }
}
