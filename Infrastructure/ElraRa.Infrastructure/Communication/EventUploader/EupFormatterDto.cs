/*
 * A formatter's id, class name and formatter type.
 */
namespace ElraRa.Infrastructure.Communication.EventUploader
{
    public class EupFormatterDto
    {
        public int Id { get; set; }

        public string ClassName { get; set; }

        public EupFormatterTypesEnum FormatterType { get; set; }
    }
}
