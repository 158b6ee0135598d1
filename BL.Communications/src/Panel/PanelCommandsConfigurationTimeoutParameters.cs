/*
 * Holds the settings that describe how a panel command is sent and retried: a sending method, a
 * retry count, an initial sleep, a per-retry timeout and a per-retry sleep. Each property reads
 * and writes its private field directly, with no checks, so zero or negative values are kept as
 * given. ToString joins all five values into one line for diagnostics.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;


namespace BL.Communications.Panel
{
    public class PanelCommandsConfigurationTimeoutParameters
                                 : IPanelCommandsConfigurationTimeoutParameters
    {
        #region Private fields

        /// <summary>
        /// AttributeExclude keeps the PostSharp Log aspect off each backing field, so reads and
        /// writes of these fields are not traced.
        /// </summary>
        [Log(AttributeExclude = true)]
        private PanelCommandsConfigurationSendingMethodTypesEnum sendingMethodType;
        [Log(AttributeExclude = true)]
        private Int32 numberOfRetries;
        [Log(AttributeExclude = true)]
        private Int32 initialSleepMiliseconds;
        [Log(AttributeExclude = true)]
        private Int32 timeoutPerRetryMiliseconds;
        [Log(AttributeExclude = true)]
        private Int32 sleepPerRetryMiliseconds;

        #endregion

        #region Public properties

        public PanelCommandsConfigurationSendingMethodTypesEnum SendingMethodType
        {
            get { return sendingMethodType; }
            set { sendingMethodType = value; }
        }

        public Int32 NumberOfRetries
        {
            get { return numberOfRetries; }
            set { numberOfRetries = value; }
        }

        public Int32 InitialSleepMiliseconds
        {
            get { return initialSleepMiliseconds; }
            set { initialSleepMiliseconds = value; }
        }

        public Int32 TimeoutPerRetryMiliseconds
        {
            get { return timeoutPerRetryMiliseconds; }
            set { timeoutPerRetryMiliseconds = value; }
        }

        public Int32 SleepPerRetryMiliseconds
        {
            get { return sleepPerRetryMiliseconds; }
            set { sleepPerRetryMiliseconds = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Entries are joined with semicolons and no spaces, and the whole line has two spaces at
        /// each end, e.g. "  SendingMethodType: …;NumberOfRetries: 3;…;SleepPerRetryMiliseconds:
        /// 500;  ".
        /// </summary>
        public override String ToString()
        {
            return "  " + $"SendingMethodType: {SendingMethodType.ToString()};" +
                          $"NumberOfRetries: {NumberOfRetries.ToString()};" +
                          $"InitialSleepMiliseconds: {InitialSleepMiliseconds.ToString()};" +
                          $"TimeoutPerRetryMiliseconds: {TimeoutPerRetryMiliseconds.ToString()};" +
                          $"SleepPerRetryMiliseconds: {SleepPerRetryMiliseconds.ToString()};" +
                   "  ";
        }

        #endregion
    }
}
