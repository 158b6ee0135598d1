/*
 * Records every login API call through the user data access, passing a success flag derived from
 * the response code along with the logging data.
 */
using System;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials.Login;
using ElraRa.Infrastructure.JsonEntities;

namespace BL.Credentials.Login
{
    public class OnLoginApiExecutedHandler : ILoginResultExt
    {
        private readonly IADLUserDataAccess _adlUserDataAccess;

        public OnLoginApiExecutedHandler(IADLUserDataAccess adlUserDataAccess)
        {
            _adlUserDataAccess = adlUserDataAccess;
        }

        public void OnLogin(LoginApiLoggingDataDto loginLogData)
        {
            // Any exception from logging, including a null loginLogData, is caught and discarded,
            // so it never reaches the caller.
            try
            {
                // Only an exact Success code counts as a successful login; every other response
                // code is logged as a failure.
                var isSuccess = loginLogData.ResponseCode == ResponseCode.Success;
                _adlUserDataAccess.LogUserLogin(isSuccess, loginLogData);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
