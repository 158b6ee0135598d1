/*
 * Saves data-lost periods and reads a panel's latest activity time. Each method opens and disposes
 * its own HC_DBEntities context, so calls share no state.
 */
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.DataAccess
{
	public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
	{
		public void SaveDataLostPeriod(IDataLostPeriod rowData)
		{
			using (var ctx = new HC_DBEntities())
			{
				if (rowData.Id.HasValue)
				{
					// First throws when no row has this Id, so an update never turns into an
					// insert.
					var existing = ctx.DataLostPeriods.First(o => o.Id == rowData.Id);
					existing.Ended = rowData.Ended;
					existing.EndedUtc = rowData.EndedUtc;
					existing.RowType = (int)rowData.RowType;
					existing.Started = rowData.Started;
					existing.StartedUtc = rowData.StartedUtc;
					// CreatedUtc is reset to the current UTC time on every update, not only on
					// insert.
					existing.CreatedUtc = DateTimeService.Get(DateTimeProviderTypeEnum.Utc).Value;
					// Whole seconds, truncated by the int cast: Started 10:00:00 and Ended
					// 10:01:30.7 give 90. Null while Ended is unset.
					existing.Duration = rowData.Ended.HasValue ? (int?)(rowData.Ended.Value - rowData.Started).TotalSeconds : null;
				}
				else
				{
					// PanelId is set only here; an update keeps the stored panel.
					ctx.DataLostPeriods.Add(new DataLostPeriods
					{
						CreatedUtc = DateTimeService.Get(DateTimeProviderTypeEnum.Utc).Value,
						PanelId = rowData.PanelId,
						RowType = (int)rowData.RowType,
						Started = rowData.Started,
						Ended = rowData.Ended,
						StartedUtc = rowData.StartedUtc,
						EndedUtc = rowData.EndedUtc,
						Duration = rowData.Ended.HasValue ? (int?)(rowData.Ended.Value - rowData.Started).TotalSeconds : null
					});
				}

				ctx.SaveChanges();
			}
		}

		public PanelLatestDetection GetLatestDetectionForPanel(int panelId)
		{
			using (var ctx = new HC_DBEntities())
			{
				PanelLatestDetection detect = null;
				// Grouping the single filtered id yields at most one group, whose maxima span all
				// of that panel's installation rows.
				var result = ctx.InstallationTbl
					.Where(o => o.iCpId == panelId)
					.GroupBy(g => g.iCpId)
					.Select(o => new
					{
						panelId = o.Key,
						maxActivity = o.Max(z => z.LastActivity),
						maxRawActivity = o.Max(z => z.LastRawActivity),
						maxPosaStart = o.Max(z => z.LastStartPosa),
						maxPosaEnd = o.Max(z => z.LastEndPosa),
						maxActivityUTC = o.Max(z => z.LastActivityUTCTime),
						maxRawActivityUTC = o.Max(z => z.LastRawActivityUTCTime),
						maxPosaStartUTC = o.Max(z => z.LastStartPosaUTCTime),
						maxPosaEndUTC = o.Max(z => z.LastEndPosaUTCTime),
					}).FirstOrDefault();
					
				// A null result means the panel has no installation rows, and null is returned.
				if (result != null)
				{
					detect = new PanelLatestDetection(result.maxActivity, result.maxActivityUTC);
				}
				
				return detect;
			}
		}
	}
}
