/*
 * Implements ICustomSmsSender without sending anything: SendSms writes the message, phone number,
 * encoding and panel id to the info log and reports success.
 */
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Sms;
using System.Text;

namespace BL.Communications.Sms
{
    public class CustomSmsSenderDefault : ICustomSmsSender
    {
        #region Fields
        private readonly Logger _logger = new Logger(typeof(CustomSmsSenderDefault), ElraRaLogicalUnit.SmsConnection);
        #endregion

        #region Implementation of ICustomSmsSender

        /// <summary>
        /// Returns true once the entry is logged, whatever the number or text is; it returns false
        /// only if building or writing the log entry throws.
        /// </summary>
        public bool SendSms(string phoneNumber, string message, Encoding encoding, int panelId)
        {
            try
            {
                try
                {
                    var logMessage = new StringBuilder();
                    logMessage.AppendLine("SMS Info:");
                    // A null message, number or encoding is interpolated as an empty string, so
                    // none of them throws here.
                    logMessage.AppendLine($"SMS Message:{message}");
                    logMessage.AppendLine($"Phone Number:{phoneNumber}");
                    logMessage.AppendLine($"Encoding:{encoding}");
                    logMessage.AppendLine($"PanelId:{panelId}");

                    _logger.Info(nameof(SendSms), logMessage.ToString());

                    return true;
                }
                catch
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
