/*
 * Reads event-uploader configuration (subscribers, filters, transmitters and formatters) and
 * returns it as DTOs. Each method opens its own HC_DBEntities context in a using block and shares
 * no state, so calls may come in any order. Rows are loaded with ToList before the ToDto
 * extensions map them, so the mapping runs in memory on loaded entities and ends before the
 * context is disposed.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using ADLResources;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Communication.EventUploader;
using static ElraRa.Infrastructure.Communication.EventUploader.EupFormatterTypesEnum;

namespace ElraRa.DataAccess.EventUploader
{
    public class EupDataAccess : IEupDataAccess
    {
        public EupSubscriberManagerDto GetSubscriberById(int id)
        {
            using (HC_DBEntities dbEntities = new HC_DBEntities())
            {
                // Matches on Id and takes the first hit; with no match, subscriber is null and the
                // method returns null.
                Subscribers subscriber = dbEntities.Subscribers.FirstOrDefault(o => o.Id == id);
                if (subscriber == null)
                {
                    
                    return null;
                }
                // ToDto reads subscriber.SubscriberFilters, so it has to run here, while the
                // context is still open.
                return subscriber.ToDto();
            }
        }

        public List<EupSubscriberManagerDto> GetAllSubscribers()
        {
            using (HC_DBEntities dbEntities = new HC_DBEntities())
            {
                return dbEntities.Subscribers.ToList().Select(o =>
                {
                  return o.ToDto();
                }).ToList();
            }
        }

        public List<EupFilterDto> GetFilters()
        {
            using (HC_DBEntities dbEntities = new HC_DBEntities())
            {
                return dbEntities.Filters.ToList().Select(o => o.ToDto()).ToList();
            }
        }

        public List<EupTransmitterDto> GetTransmitters()
        {
            using (HC_DBEntities dbEntities = new HC_DBEntities())
            {
                return dbEntities.Transmitters.ToList().Select(o => o.ToDto()).ToList();
            }
        }
        public List<EupFormatterDto> GetFormatters()
        {
            using (HC_DBEntities dbEntities = new HC_DBEntities())
            {
                return dbEntities.Formatters.ToList().Select(o => o.ToDto()).ToList();
            }
        }
    }
}
