/*
 * Carries an alert's fields under their own names: ids, group and subtype codes, text, state and
 * alert time, device label and room, and severity and message-parameter strings. It also has flags
 * for SMS, mail and bypass, the device family, and panel and server times, each plain and UTC.
 * With no constructor of its own, it keeps the base's Queueable message type.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class AlertServerMessagePayload : ServerMessagePayload, IAlertServerMessagePayload
    {
        public int iCpId { get; set; }
        public int eAlrtGroupType { get; set; }
        public int eAlrtSubType { get; set; }
        public string sAlertTxt { get; set; }
        public int iAlertState { get; set; }
        public DateTime dAlrtDt { get; set; }
        public string sDeviceLabel { get; set; }
        public int iDvRoomId { get; set; }
        public string sSvrt { get; set; }
        public string sMsgPrm { get; set; }
        public bool bSendSms { get; set; }
        public bool bSendMail { get; set; }
        public bool bSetBypass { get; set; }
        public int deviceFamily { get; set; }
        public DateTime PanelTime { get; set; }
        public DateTime PanelUtcTime { get; set; }
        public DateTime ServerTime { get; set; }
        public DateTime ServerUtcTime { get; set; }
    }
}
