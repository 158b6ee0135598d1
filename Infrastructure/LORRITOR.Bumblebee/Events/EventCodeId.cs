/*
 * USMAck, the only member, is zero and marks command acknowledgements.
 */
namespace LORRITOR.Bumblebee.Events
{
    public enum EventCodeId
    {
        USMAck
    }
}
