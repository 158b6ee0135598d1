/*
 * Extension methods that copy ADLDbModel entities into event-uploader DTOs, with one ToDto
 * overload per entity type, picked by the argument's static type. Subscribers are copied field by
 * field along with their filter links; filters and transmitters keep only Id and ClassName;
 * formatters also get their integer type turned into the enum.
 */
using System;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Communication.EventUploader;

namespace ElraRa.DataAccess.EventUploader
{
    internal static class EupEntitiesDtoExt
    {
        internal static EupSubscriberManagerDto ToDto(this Subscribers subscriber)
        {
            // SubscriberFilters are sorted ascending by Order before copying, so links with Order
            // 3, 1, 2 come out as 1, 2, 3; each link becomes a new EupSubscriberFilters.
            return new EupSubscriberManagerDto
            {
                Id = subscriber.Id,
                Description = subscriber.Description,
                FilterId = subscriber.FilterId,
                FormatterId = subscriber.FormatterId,
                HeartBeatMessageType = subscriber.HeartBeatMessageType,
                HeartbeatFormatterId = subscriber.HeartbeatFormatterId,
                HeartbeatTransmitterId = subscriber.HeartbeatTransmitterId,
                LogicUnitId = subscriber.LogicUnitId,
                MessageType = subscriber.MessageType,
                ModuleIdentifier = subscriber.ModuleIdentifier,
                ServiceBrokerType = subscriber.ServiceBrokerType,
                ServiceIdentifier = subscriber.ServiceIdentifier,
                ServiceName = subscriber.ServiceName,
                TransmitterId = subscriber.TransmitterId,
                SubscriberFilters = subscriber.SubscriberFilters.OrderBy(o => o.Order).Select(o => new EupSubscriberFilters
                {
                    Id = o.Id,
                    SubscriberId = o.SubscriberId ,
                    FilterId = o.FilterId,
                    Order = o.Order
                }).ToList()
            };
        }

        internal static EupFilterDto ToDto(this Filters filter)
        {
            return new EupFilterDto()
            {
                Id = filter.Id,
                ClassName = filter.ClassName
            };
        }

        internal static EupTransmitterDto ToDto(this Transmitters transmitter)
        {
            return new EupTransmitterDto()
            {
                Id = transmitter.Id,
                ClassName = transmitter.ClassName
            };
        }

        internal static EupFormatterDto ToDto(this Formatters formatter)
        {
            // FormatterType goes through its string form into Enum.Parse: a stored 2 becomes "2"
            // and then the member whose value is 2, and a numeric string with no named member
            // still parses, to an unnamed enum value.
            return new EupFormatterDto()
            {
                Id = formatter.Id,
                ClassName = formatter.ClassName,
                FormatterType = (EupFormatterTypesEnum)Enum.Parse(typeof(EupFormatterTypesEnum), formatter.FormatterType.ToString())
            };
        }
    }
}
