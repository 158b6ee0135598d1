/*
 * Storage contract for phone registration PIN attempts, looked up by vendor and mobile number.
 * SavePinCodeToDB records an issued token. The lookups return either the last row matching a PIN
 * or every row for the number. Calls taking a rowId act on one stored attempt, and
 * GetRegistrationDataById reads such a row back.
 */
using ElraRa.Infrastructure.Interfaces.Notification;

namespace ElraRa.Infrastructure.Interfaces.TempToken
{
    public interface IPhoneNumberRegistrationDataAccess
    {
        IPhoneNumberRegistrationAttemptData GetPhoneRegistrationLastRowData(int vendorId, MobilePhoneNumberDto mobilePhone, string pinCode);
        List<IPhoneNumberRegistrationAttemptData> GetAllRegistrationsByPhoneNumbersRows(int vendorId, MobilePhoneNumberDto mobilePhone);
        void SavePinCodeToDB(int vendorId, MobilePhoneNumberDto phoneNumber, ITempToken token);
        void SetPinCodeIsUsed(int rowId);
        /// <summary>
        /// setAsUsed lets one call both update the retry counter and mark the row used, without a
        /// separate SetPinCodeIsUsed call.
        /// </summary>
        void UpdatePinCodeRetryCounter(int rowId, bool setAsUsed);
        IPhoneNumberRegistrationAttemptData GetRegistrationDataById(int rowId);
    }
}
