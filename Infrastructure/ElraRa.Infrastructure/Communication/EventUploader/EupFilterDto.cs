/*
 * A filter's id and class name.
 */
namespace ElraRa.Infrastructure.Communication.EventUploader
{
    public class EupFilterDto
    {
        public int Id { get; set; }

        public string ClassName { get; set; }
    }
}
