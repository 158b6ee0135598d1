/*
 * Panel-data lookups that both hand off to GetPanelsData: one passes a panel id and keeps the
 * first result, the other passes null and returns the whole list.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using ADLResources;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.EventUploader;

namespace ElraRa.DataAccess.EventUploader
{
    public partial class HcPanelCacheDataAccess : IPanelCacheDataAccess
    {
        public PanelSubscriberRegistration GetSinglePanelData(int cpId)
        {
            // Returns the default when no entry comes back.
            return GetPanelsData(cpId).FirstOrDefault();
        }

        public IList<PanelSubscriberRegistration> GetAllPanelsData()
        {
            return GetPanelsData(null);
        }
    }
}
