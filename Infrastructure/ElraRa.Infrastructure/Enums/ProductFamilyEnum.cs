/*
 * Product family enum declared with no named members.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum ProductFamilyEnum
    {
    }
}
