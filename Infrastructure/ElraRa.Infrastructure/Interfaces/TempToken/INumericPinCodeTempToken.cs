/*
 * Marker subtype of ITempToken that adds no members; NumericPinCodeTempToken implements it.
 */
namespace ElraRa.Infrastructure.Interfaces.TempToken
{
    public interface INumericPinCodeTempToken : ITempToken
    {
    }
}
