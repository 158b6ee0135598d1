namespace ElraRa.Infrastructure.Interfaces.TempToken
{
    public interface IPhoneNumberRegistrationDataAccess
    {
    }
}
