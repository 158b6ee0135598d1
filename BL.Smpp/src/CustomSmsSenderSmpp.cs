/*
 * Adapts the ICustomSmsSender interface to the SMPP sender. SendSms passes on only the number and
 * the text, so the encoding and panelId arguments have no effect here.
 */
using System.Text;
using ElraRa.Infrastructure.Sms;

namespace BL.Smpp {
    public class CustomSmsSenderSmpp : ICustomSmsSender {
        private readonly ISmppSmsSender _smppSender;

        public CustomSmsSenderSmpp(ISmppSmsSender smppSender) {
            _smppSender = smppSender;
        }

        public bool SendSms(
            string phoneNumber,
            string message,
            Encoding encoding,
            int panelId) {
            return _smppSender.Send(phoneNumber, message);
        }
    }
}
