/*
 * Reads the stored communication endpoints of one panel from the database and copies each row into
 * a PanelEndpointCollection. Failures are logged with the panel id and swallowed. The caller gets
 * a collection back, empty for an unknown panel, instead of an exception.
 */
using System;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Caching;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess.Caching
{
    public class DbEndPointPersistor : IEndPointPersistor
    {
        private static readonly Logger Logger =
            new Logger(typeof(DbEndPointPersistor), ElraRaLogicalUnit.ADLDbModel);

        public PanelEndpointCollection GetPanelEndPoints(int panelId)
        {
            var endpoints = new PanelEndpointCollection();
            try
            {
                using (var context = new HC_DBEntities())
                {
                    // AddRange enumerates the query while the context is still open, before the
                    // using block disposes it.
                    endpoints.AddRange(
                        context.PanelsEndPoint.Where(o => o.PanelId == panelId).Select(o => new ElraRa.Infrastructure.Entites.PanelEndpoint()
                        {
                            CommunicationType = o.CommunicationType,
                            PanelEndPoint = o.PanelEndPoint,
                            PanelId = o.PanelId,
                        }));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(this.GetPanelEndPoints), panelId);
            }

            return endpoints;
        }
    }
}
