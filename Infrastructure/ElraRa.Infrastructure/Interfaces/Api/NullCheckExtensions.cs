/*
 * IsNull works on a null receiver because an extension call is a static method call.
 */
namespace ElraRa.Infrastructure.Interfaces.Api
{
    public static class NullCheckExtensions
    {
        public static bool IsNull(this object value) => value == null;
    }
}
