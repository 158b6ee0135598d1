/*
 * Builds the panel command with code "79" that adds an RF input device for a master user. It
 * carries the RF device type, the normally-open and pulse flags and a universal transmitter type,
 * next to the MasterId that DeviceCommand supplies. Both full constructors fill all four values,
 * and ToString gives a readable summary for logs.
 */
using System;

using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Formatters;


namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class AddRfInputDeviceCommand : DeviceCommand
    {
        [EnumArgumentFormatter(1, 2, typeof(RfInputDevice), "{0:X2}", System.Globalization.NumberStyles.HexNumber)]
        public RfInputDevice DeviceType { get; set; }

        [BoolArgumentFormatter(2, 1)]
        public bool IsNormallyOpen { get; set; }

        [BoolArgumentFormatter(3, 1)]
        public bool IsPulseDevice { get; set; }

        [EnumArgumentFormatter(4, 1, typeof(UniversalTransmitterDeviceType), "{0:X1}")]
        public UniversalTransmitterDeviceType UTDeviceType { get; set; }

        protected internal AddRfInputDeviceCommand()
        {
        }

        /// <summary>
        /// Short form for callers that only know the RF device type: both flags are sent as false
        /// and the transmitter type as None, so the message still carries all four arguments.
        /// </summary>
        protected internal AddRfInputDeviceCommand(int panelId, Guid id, int masterId, RfInputDevice deviceType):base(panelId,id,"79",masterId)
        {            
            DeviceType = deviceType;
            IsNormallyOpen = false;
            IsPulseDevice = false;
            UTDeviceType = UniversalTransmitterDeviceType.None;
        }

        /// <summary>
        /// Full form with the same "79" code. The caller decides both contact flags and the
        /// transmitter type.
        /// </summary>
        protected internal AddRfInputDeviceCommand(int panelId, Guid id, int masterId, RfInputDevice deviceType, bool isNormallyOpen, bool isPulse, UniversalTransmitterDeviceType type) : base(panelId, id, "79", masterId)
        {
            DeviceType = deviceType;
            IsNormallyOpen = isNormallyOpen;
            IsPulseDevice = isPulse;
            UTDeviceType = type;
        }
       
        public override string ToString()
        {
            // The UTDeviceType value is printed under the label AlarmType. The two flags go
            // through a bool round trip and still print as True or False.
            return string.Format("DeviceType: {0}; IsNormallyOpen: {1}; IsPulseDevice: {2}; AlarmType: {3}", DeviceType, bool.Parse(IsNormallyOpen.ToString()),bool.Parse(IsPulseDevice.ToString()),UTDeviceType);
        }
    }    
}
