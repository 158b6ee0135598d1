/*
 * Reads and writes panel endpoint rows through a fresh HC_DBEntities context per call, keyed by
 * panel id plus communication type. AddOrUpdate upserts a batch of model endpoints and saves once,
 * while the read methods copy database rows into PanelEndpoint models or fold them into a
 * PanelCommunicationModuleTypes value. GetPanelEndPoint builds on GetPanelEndPoints, which uses
 * BuildModelEndPoints for the row-to-model copy. No context or state is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Caching;
using ElraRa.Infrastructure.Caching.Monitoring;
using ElraRa.Infrastructure.Entites;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums;
using PostSharp.Aspects;

namespace ElraRa.DataAccess
{
    [PanelEndPointMonitoring]
    public class PanelsEndPointDataAccess : BaseDataAccess, IPanelEndPointDataAccess
    {
        public void AddOrUpdate(IEnumerable<PanelEndpoint> panelEndpoints)
        {
            using (var ctx = new HC_DBEntities())
            {
                foreach (var endpoint in panelEndpoints)
                {
                    // Local is checked first because rows added earlier in this loop are not in
                    // the database until SaveChanges, so two inputs with the same panel and type
                    // update one new row instead of inserting two.
                    var panelEndpoint = ctx.PanelsEndPoint.Local.FirstOrDefault(o => o.PanelId == endpoint.PanelId && o.CommunicationType == endpoint.CommunicationType)
                        ?? ctx.PanelsEndPoint.FirstOrDefault(o => o.PanelId == endpoint.PanelId && o.CommunicationType == endpoint.CommunicationType);

                    if(panelEndpoint != null)
                    {
                        // Only the endpoint value changes; PanelId and CommunicationType are the
                        // match key and stay as they are.
                        panelEndpoint.PanelEndPoint = endpoint.PanelEndPoint;
                    }
                    else
                    {
                        panelEndpoint = new ADLDbModel.PanelsEndPoint()
                        {
                            CommunicationType = endpoint.CommunicationType,
                            PanelEndPoint = endpoint.PanelEndPoint,
                            PanelId = endpoint.PanelId
                        };

                        ctx.PanelsEndPoint.Add(panelEndpoint);
                    }
                }

                // One save at the end writes every insert and update of the batch together; an
                // empty input saves nothing.
                ctx.SaveChanges();
            }
        }

        public bool DoesPanelSupportStun(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var panelSupportsStun = ctx.Panel_Info.FirstOrDefault(o => o.Panel_ID == panelId);

                // A panel with no Panel_Info row is reported as not supporting STUN.
                return panelSupportsStun != null ? panelSupportsStun.IsStunEnabled : false;
            }
        }

        public PanelCommunicationModuleTypes GetPanelEndPointCommunicationMethods(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var state = PanelCommunicationModuleTypes.Event;

                // The fold starts from Event, so a panel with no endpoint rows returns Event
                // unchanged; each row's type is passed to AddModuleDefinition in turn.
                foreach (var endpoint in ctx.PanelsEndPoint.Where(o => o.PanelId == panelId))
                {
                    state = state.AddModuleDefinition(endpoint.CommunicationType);
                }
                return state;
            }
        }

        public PanelEndpoint GetPanelEndPoint(int panelId)
        {
            var endpoints = GetPanelEndPoints(panelId);

            if (endpoints == null)
                return null;

            return endpoints.GetDefault();
        }

        public PanelEndpointCollection GetPanelEndPoints(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var endpoints = new PanelEndpointCollection();
                // BuildModelEndPoints fills a List, so the query runs here while the context is
                // still open, before the using block disposes it.
                endpoints.AddRange( BuildModelEndPoints(ctx.PanelsEndPoint.Where(o =>  o.PanelId == panelId) ));
                
                return endpoints;
            }
        }

        private IEnumerable<PanelsEndPoint> BuildDbEndPoints(HC_DBEntities ctx, IEnumerable<PanelEndpoint> panelEndpoints)
        {
            var endpoints = new List<PanelsEndPoint>();
            foreach (var endpoint in panelEndpoints)
            {
                // Existing rows come back as tracked entities; missing ones are new objects that
                // are not added to ctx.
                var panelEndpoint = ctx.PanelsEndPoint.FirstOrDefault(o => o.PanelId == endpoint.PanelId && o.CommunicationType == endpoint.CommunicationType);

                if(panelEndpoint == null)
                {
                    panelEndpoint = new ADLDbModel.PanelsEndPoint()
                    {
                        CommunicationType = endpoint.CommunicationType,
                        PanelEndPoint = endpoint.PanelEndPoint,
                        PanelId = endpoint.PanelId
                    };
                }

                endpoints.Add(panelEndpoint);
            }
            return endpoints;
        }

        private IEnumerable<PanelEndpoint> BuildModelEndPoints(IEnumerable<PanelsEndPoint> panelEndpoints)
        {
            var endpoints = new List<PanelEndpoint>();
            foreach (var endpoint in panelEndpoints)
            {
                // Copies only the three fields, so the returned models are detached from the
                // context.
                var panelEndpoint = new PanelEndpoint()
                {
                    CommunicationType = endpoint.CommunicationType,
                    PanelEndPoint = endpoint.PanelEndPoint,
                    PanelId = endpoint.PanelId
                };


                endpoints.Add(panelEndpoint);
            }
            return endpoints;
        }
    }
}
