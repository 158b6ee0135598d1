/*
 * Supplies the default event notification interval, loaded once from system parameters under a
 * fixed key and group and then cached.
 */
using System;

using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Enums.Panel;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.SystemParameters;

namespace BL.Maintenance.Notifications
{

    public class NotificationEventParameters : INotificationEventParameters
    {
        #region Ctor

        public NotificationEventParameters(ISystemParametersDataManager systemParametersDataManager)
        {
            _systemParametersDataManager = systemParametersDataManager;
        }
        #endregion

        #region INotificationEventParameters Members

        [Log]
        public int DefaultInterval
        {
            get
            {
                // Int32.MinValue marks "not loaded yet". The first read fills the cache and later
                // reads return it. If the store returned Int32.MinValue itself, it would be
                // reloaded on each read.
                if (_defaultInterval == Int32.MinValue)
                {
                    SystemParameterKey systemParameterKey = new SystemParameterKey(
                        EventNotificationIntervalKey,
                        EventNotificationFilterGroup,
                        SystemParameterKey.CallerNameDefault);

                    int defaultInterval = DefaultEventNotificationInterval;
                    // When Load reports failure, the constant 1 is used instead of the out value.
                    // That fallback is cached too, so the store is not asked again.
                    _defaultInterval = _systemParametersDataManager.Load<int>(systemParameterKey,
                        out defaultInterval) ? defaultInterval : DefaultEventNotificationInterval;

                    return _defaultInterval;
                }
                else
                    return _defaultInterval;
            }
        }

        #endregion

        #region Fields

        private const string EventNotificationIntervalKey = "EventNotificationInterval";
        private const string EventNotificationFilterGroup = "EventNotificationFilter";
        private const int DefaultEventNotificationInterval = 1;

        private readonly ISystemParametersDataManager _systemParametersDataManager;

        /// <summary>
        /// There is no locking, so concurrent first reads may each load the parameter.
        /// </summary>
        private int _defaultInterval = Int32.MinValue;

        #endregion
    }
}
