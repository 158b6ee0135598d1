/*
 * Wraps a Command together with its Encoding and TransportInformation and turns the whole wrapper
 * into bytes and back with BinaryFormatter. Reading goes through Command.CommandBinder, so the
 * encoding and transport data are held to the same type list as the command.
 */
using LORRITOR.Bumblebee.Common;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace LORRITOR.Bumblebee.Commands
{
    [System.Serializable]
    public class CommandMessage : IPanelCommandMessage
    {
        public Encoding Encoding { get; set; }
        public Command Command { get; set; }

        /// <summary>
        /// Exposes the command through the interface type; this is null while Command is unset.
        /// </summary>
        public IPanelCommand PanelCommand { get { return Command; } }

        public TransportInformation TransportInformation { get; set; }

        public byte[] Serialize()
        {
            var formatter = new BinaryFormatter();
            byte[] result;
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                result = stream.ToArray();
            }
            return result;
        }
        /// <summary>
        /// Taken from the transport data rather than from Command.MessageId, and Guid.Empty when no
        /// TransportInformation is set.
        /// </summary>
        public System.Guid MessageId
        {
            get
            {
                if (TransportInformation == null) return System.Guid.Empty;
                return TransportInformation.MessageId;
            }
        }
        /// <summary>
        /// Throws InvalidCastException if the root object is not a CommandMessage.
        /// </summary>
        public static CommandMessage Deserialize(byte[] command)
        {
            var formatter = new BinaryFormatter { Binder = new Command.CommandBinder() };
            using (var stream = new MemoryStream(command))
            {
                return (CommandMessage)formatter.Deserialize(stream);
            }
        }
    }
}
