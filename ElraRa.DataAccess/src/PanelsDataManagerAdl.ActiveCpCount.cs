/*
 * Counts the active rows of the CP table, opening a new database context for each call and
 * disposing it asynchronously.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using LinqKit;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Panel;
using PostSharp.Aspects;
using System.Collections.Concurrent;

namespace ElraRa.DataAccess
{
	public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
	{
		#region queries

		public async Task<int> GetActiveCpCountAsync()
		{
			await using (var ctx = new HC_DBEntities())
			{
				// A row counts as active only while Deleted is null. Count runs synchronously
				// inside the async method.
				return ctx.CpTbl.Count(p => p.Deleted == null);
			}
		}

		#endregion queries
	}
}
