/*
 * Alert attribute type enum declared with no named members.
 */
namespace ElraRa.Infrastructure.Enums.AdlEventModel;

public enum AlertAttributeTypeEnum
{
}
