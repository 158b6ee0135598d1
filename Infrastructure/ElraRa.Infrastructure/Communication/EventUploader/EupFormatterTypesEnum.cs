/*
 * The kind of formatter, as held by EupFormatterDto.FormatterType.
 */
namespace ElraRa.Infrastructure.Communication.EventUploader
{
    public enum EupFormatterTypesEnum
    {
    }
}
