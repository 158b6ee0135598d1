/*
 * A transmitter's id and class name.
 */
namespace ElraRa.Infrastructure.Communication.EventUploader
{
    public class EupTransmitterDto
    {
        public int Id { get; set; }

        public string ClassName { get; set; }
    }
}
