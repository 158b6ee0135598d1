/*
 * Builds the "W1" activation command with an eight-character account number and serial number.
 * ToString reports both.
 */
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class PanelActivationCommand : ECOPCommand
    {
        [StringArgumentFormatter(1, 8)]
        public string AccountNumber { get; set; }

        [StringArgumentFormatter(2, 8)]
        public string SerialNumber { get; set; }

        protected internal PanelActivationCommand()
        {
        }

        protected internal PanelActivationCommand(Guid id, int panelId, string serialNumber)
            : base(panelId, "W1", id)
        {
            // The account number is the panel id zero-padded to eight digits, so 42 becomes
            // "00000042".
            AccountNumber = $"{panelId:d8}";
            SerialNumber = serialNumber;
        }

        public override string ToString()
        {
            return $"AccountNumber: {AccountNumber}, SerialNumber: {SerialNumber}";
        }
    }
}
