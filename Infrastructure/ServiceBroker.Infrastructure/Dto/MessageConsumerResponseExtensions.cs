/*
 * True when at least one response is not a success; an empty sequence gives false.
 */
namespace ServiceBroker.Infrastructure.Dto
{
    public static class MessageConsumerResponseExtensions
    {
        public static bool IsAnyResponseNotSuccess(this IEnumerable<MessageConsumerResponse> responses)
        {
            return responses.Any(o => !o.IsSuccessResponse());
        }
    }
}
