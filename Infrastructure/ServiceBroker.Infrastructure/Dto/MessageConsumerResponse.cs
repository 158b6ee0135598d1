/*
 * A consumer's answer holds only a response type. The factories cover Ok and Nack, and
 * IsSuccessResponse groups the types into success or failure.
 */
using ServiceBroker.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Dto
{
    /// <summary>
    /// A consumer's answer to one message.
    /// </summary>
    public class MessageConsumerResponse
    {
        /// <summary>
        /// A response built without setting this is Ok, the enum's first member, so it counts as a
        /// success.
        /// </summary>
        public MessageConsumerResponseTypes ResponseType { get; set; }

        public static MessageConsumerResponse CreateOk()
        {
            return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.Ok };
        }

        public static MessageConsumerResponse Nack()
        {
            return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.Nack };
        }

        /// <summary>
        /// Ok, Ack and NoError succeed. Nack, Error, NotSupported, UnKnownType and any undeclared
        /// value fail.
        /// </summary>
        public bool IsSuccessResponse()
        {
            return ResponseType is MessageConsumerResponseTypes.Ok or MessageConsumerResponseTypes.Ack or MessageConsumerResponseTypes.NoError;
        }
    }
}
