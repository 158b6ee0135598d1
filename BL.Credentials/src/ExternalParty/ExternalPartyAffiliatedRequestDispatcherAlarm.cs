/*
 * Sends alarm and heartbeat messages for an account to an external party and reports whether each
 * one succeeded. Init must run first: it stores the alarm parameter groups that both send methods
 * and the token parameters read. Each send builds a request from its parameter set and sends it
 * through the base class's unauthorized-handling call.
 */
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.Utilities;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartyAffiliatedRequestDispatcherAlarm : ExternalPartyAffiliatedRequestDispatcherBase, IAffiliatedRequestDispatcherAlarm
    {
        [Log(AttributeExclude = true)]
        private IAffiliatedConfigurationParametersGroupsAlarm _parametersGroupsAlarm;
        public ExternalPartyAffiliatedRequestDispatcherAlarm(IWebRequestDispatcher webRequestDispatcher) : base(webRequestDispatcher)
        {
        }

        public override AffiliatedRequestDispatcherTypes DispatcherType => AffiliatedRequestDispatcherTypes.Unknown;

        /// <summary>
        /// Until Init runs the field is null, so reading this earlier throws
        /// NullReferenceException.
        /// </summary>
        protected override IAffiliatedConfigurationRequestTokenParameters TokenParameters => _parametersGroupsAlarm.AffiliatedConfigurationAlarmToken;

        public override void Init(IAffiliatedConfigurationParametersGroups affiliatedConfigurationParameters)
        {
            // The cast throws InvalidCastException if the groups are not the alarm kind.
            _parametersGroupsAlarm = (IAffiliatedConfigurationParametersGroupsAlarm)affiliatedConfigurationParameters;
        }

        public bool SendAlarm(string account, string bodyData)
        {
            return Send(_parametersGroupsAlarm.AffiliatedConfigurationAlarm, account, bodyData);
        }

        public bool SendAlarmHb(string account, string bodyData)
        {
            return Send(_parametersGroupsAlarm.AffiliatedConfigurationAlarmHb, account, bodyData);
        }

        private bool Send(IAffiliatedConfigurationRequestParameters requestParameters, string account, string bodyData)
        {
            AffiliatedRequestAlarmApi request = new()
            {
                Account = account,
                ClientId = requestParameters.ClientId,
                Url = string.Format(requestParameters.Url, account),
                ContentType = requestParameters.ContentType,
                Method = requestParameters.Method,
                Data = bodyData
            };

            return IsSuccessResponse(SendRequestWithUnauthorizedCatch(request));
        }

        private static bool IsSuccessResponse(AffiliatedResponseBase response)
        {
            // Every response type other than OperationSucceeded counts as failure.
            return response.ResponseType == AffiliatedResponseTypesEnum.OperationSucceeded;
        }
    }
}
