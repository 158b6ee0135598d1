// Stands in for the Inetlab.SMPP package: the entry point of the message builders BL.Smpp uses.
using Inetlab.SMPP.Builders;

namespace Inetlab.SMPP
{
    public static class SMS
    {
        public static SubmitSmBuilder ForSubmit() => new SubmitSmBuilder();
    }
}
