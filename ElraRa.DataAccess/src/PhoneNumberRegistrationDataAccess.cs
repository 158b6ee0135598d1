/*
 * Stores and reads phone-registration PIN attempts in the RegistrationByPhoneNumbers table, keyed
 * by vendor id and the E.164 form of the number. Each public method opens and disposes its own
 * HC_DBEntities context. SavePinCodeToDB retires every earlier row for that vendor and number
 * before inserting the new PIN row. Reads go through FillRegistrationData, which turns a row into
 * an IPhoneNumberRegistrationAttemptData carrying a PIN token. Verification flows then change
 * single rows by id through SetPinCodeIsUsed or UpdatePinCodeRetryCounter.
 */
using System.Linq.Expressions;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Utilities.PhoneNumber;

namespace ElraRa.DataAccess
{
    public class PhoneNumberRegistrationDataAccess : IPhoneNumberRegistrationDataAccess
    {
        /// <summary>
        /// Matches vendor, E.164 number and PIN exactly, and takes the newest match by
        /// PinCodeIssueTimeUtc when the same PIN was issued more than once. Used rows are not
        /// filtered out, so the caller must check IsUsed and RetryCount itself. Returns null when
        /// nothing matches.
        /// </summary>
        public IPhoneNumberRegistrationAttemptData GetPhoneRegistrationLastRowData(int vendorId, MobilePhoneNumberDto mobilePhone, string pinCode)
        {
            using (var dbModel = new HC_DBEntities())
            {

                var row = dbModel.RegistrationByPhoneNumbers
                    .Where(o => o.PhoneNumber == mobilePhone.E164FormatNumber && o.PinCode == pinCode &&
                                o.VendorId == vendorId)
                    .OrderByDescending(o => o.PinCodeIssueTimeUtc)
                    .FirstOrDefault();


                if (row != null)
                {
                    var registrationAttemptData = FillRegistrationData(row);

                    return registrationAttemptData;
                }

            }

            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list when the number has no rows. Otherwise the
        /// attempts keep the query's order, newest first.
        /// </summary>
        public List<IPhoneNumberRegistrationAttemptData> GetAllRegistrationsByPhoneNumbersRows(int vendorId, MobilePhoneNumberDto mobilePhone)
        {
            var dbRows = GetRegistrationByPhoneNumberDbRows(vendorId, mobilePhone);

            if (dbRows != null
                && dbRows.Count > 0)
            {
                var registrationsList = new List<IPhoneNumberRegistrationAttemptData>();
                foreach (var dbRow in dbRows)
                {
                    registrationsList.Add(FillRegistrationData(dbRow));
                }

                return registrationsList;
            }

            return null;
        }

        /// <summary>
        /// ToList loads the rows before the context is disposed, so the returned entities are no
        /// longer tracked by any live context. SavePinCodeToDB attaches them to its own context for
        /// this reason.
        /// </summary>
        private List<RegistrationByPhoneNumbers> GetRegistrationByPhoneNumberDbRows(int vendorId, MobilePhoneNumberDto mobilePhone)
        {
            using (var dbModel = new HC_DBEntities())
            {

                var rows = dbModel.RegistrationByPhoneNumbers
                    .Where(o => o.PhoneNumber == mobilePhone.E164FormatNumber && o.VendorId == vendorId)
                    .OrderByDescending(o => o.PinCodeIssueTimeUtc)
                    .ToList();

                return rows;
            }
        }
        private IPhoneNumberRegistrationAttemptData FillRegistrationData(RegistrationByPhoneNumbers registrationByPhoneNumberRow)
        {
            // Both result objects come from the IoC container, so their concrete types depend on
            // its registrations.
            var registrationAttemptData = IocManager.Instance.Resolve<IPhoneNumberRegistrationAttemptData>();

            registrationAttemptData.Id = registrationByPhoneNumberRow.Id;
            registrationAttemptData.RetryCount = registrationByPhoneNumberRow.Retry;
            registrationAttemptData.IsUsed = registrationByPhoneNumberRow.IsUsed;
            registrationAttemptData.VendorId = registrationByPhoneNumberRow.VendorId;

            var pinCodeToken = IocManager.Instance.Resolve<INumericPinCodeTempToken>();
            pinCodeToken.IssueTime = registrationByPhoneNumberRow.PinCodeIssueTimeUtc;
            pinCodeToken.Token = registrationByPhoneNumberRow.PinCode;
            registrationAttemptData.TempToken = pinCodeToken;

            // The number is rebuilt by parsing the stored E.164 string, not copied from the
            // caller's DTO.
            registrationAttemptData.MobilePhoneNumber = PhoneValidation.CreateMobilePhoneNumberDtoFromString(registrationByPhoneNumberRow.PhoneNumber);
            return registrationAttemptData;
        }

        public void SavePinCodeToDB(int vendorId, MobilePhoneNumberDto phoneNumber, ITempToken token)
        {
            // One timestamp is read up front, so the retired rows and the new row get the same
            // UpdatedUtc.
            var currentTime = DateTimeService.Get(DateTimeProviderTypeEnum.UTC).Value;
            using (var dbModel = new HC_DBEntities())
            {
                // These rows come from a separate, already disposed context. Attach makes this
                // context track them, so their IsUsed and UpdatedUtc changes are saved by the same
                // SaveChanges call as the insert.
                var dbRows = GetRegistrationByPhoneNumberDbRows(vendorId, phoneNumber);
                if (dbRows != null)
                {
                    foreach (var row in dbRows)
                    {
                        dbModel.RegistrationByPhoneNumbers.Attach(row);
                        row.IsUsed = true;
                        row.UpdatedUtc = currentTime;
                    }
                }

                // The new row starts at Retry 0. Its issue time comes from the token rather than
                // currentTime, so the newest-first ordering in the reads follows token issue
                // times.
                dbModel.RegistrationByPhoneNumbers.Add(new RegistrationByPhoneNumbers
                {
                    PhoneNumber = phoneNumber.E164FormatNumber,
                    PinCode = token.Token,
                    PinCodeIssueTimeUtc = token.IssueTime,
                    VendorId = vendorId,
                    UpdatedUtc = currentTime,
                    CreatedUtc = currentTime,
                    Retry = 0
                });
                // The retirements and the insert are submitted together in this single SaveChanges
                // call.
                dbModel.SaveChanges();
            }
        }

        public void SetPinCodeIsUsed(int rowId)
        {
            var currentTime = DateTimeService.Get(DateTimeProviderTypeEnum.UTC).Value;
            using (var dbModel = new HC_DBEntities())
            {
                // An unknown id is silently ignored and nothing is saved.
                var currentRow =
                    dbModel.RegistrationByPhoneNumbers.FirstOrDefault(o => o.Id == rowId);

                if (currentRow != null)
                {
                    currentRow.IsUsed = true;
                    currentRow.UpdatedUtc = currentTime;
                    dbModel.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Counts one attempt on the row, so Retry 2 becomes 3. When setAsUsed is true, the row is
        /// also retired in the same save. An unknown id does nothing.
        /// </summary>
        public void UpdatePinCodeRetryCounter(int rowId, bool setAsUsed)
        {
            var currentTime = DateTimeService.Get(DateTimeProviderTypeEnum.UTC).Value;
            using (var dbModel = new HC_DBEntities())
            {
                var currentRow =
                    dbModel.RegistrationByPhoneNumbers.FirstOrDefault(o => o.Id == rowId);

                if (currentRow != null)
                {
                    if (setAsUsed) { currentRow.IsUsed = true; }
                    currentRow.Retry = currentRow.Retry + 1;
                    currentRow.UpdatedUtc = currentTime;
                    dbModel.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Looks the row up by id only, whatever its vendor or IsUsed flag. Returns null when the
        /// id does not exist.
        /// </summary>
        public IPhoneNumberRegistrationAttemptData GetRegistrationDataById(int rowId)
        {
            using (var dbModel = new HC_DBEntities())
            {
                var currentRow =
                   dbModel.RegistrationByPhoneNumbers.FirstOrDefault(o => o.Id == rowId);
                if (currentRow == null)
                {
                    return null;
                }
                var registationData = FillRegistrationData(currentRow);
                return registationData;
            }
        }
    }
}
