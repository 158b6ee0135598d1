using System.Linq;
using ElraRa.DataAccess.ADLDbModel;

namespace ElraRa.DataAccess.ADLReportDA
{
	public partial class AdlProDayStoryReportDataAccess
	{
		private const int CombinedDeviceGroup = 20;

		/// <summary>
		/// True when the panel has a combined bathroom: a device of group 20 linked to its related room.
		/// </summary>
		private bool CheckHasCombinedSettings(int panelId, HC_DBEntities ctx)
		{
			return ctx.InstallationTbl.Any(o => o.iCpId == panelId && o.iAssociatedDevGroup == CombinedDeviceGroup && o.iDevRelated != null);
		}
	}
}
