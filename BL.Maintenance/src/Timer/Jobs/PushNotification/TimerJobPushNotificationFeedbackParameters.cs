/*
 * Turns a timer job's string settings into typed values: a bulk size, an application id and a list
 * of push types read from a comma-separated string. InitInternal fills the logged properties from
 * the dictionary, adding to the list that the constructor creates.
 */
using BL.Maintenance.Timer.Jobs.Base;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Interfaces.Timer.PushNotification;

namespace BL.Maintenance.Timer.Jobs.PushNotification
{
    public class TimerJobPushNotificationFeedbackParameters : TimerJobParameters, ITimerJobPushNotificationFeedbackParameters
    {
        [Log(AttributePriority = 1)]
        protected override void InitInternal(Dictionary<string, string> parameters)
        {
            try
            {
                PanelsBulkSize = LoadSingleParameter<int>(parameters, "BulkSize");
                ApplicationId = LoadSingleParameter<string>(parameters, "ApplicationId");
                var pushTypesLst1 = LoadSingleParameter<string>(parameters, "PushTypes");
                // Empty entries are dropped, so "A,,B," yields only A and B.
                foreach (string element in pushTypesLst1.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    PushTypes rstatus;
                    // The parse ignores case, and unrecognised names are skipped without an error,
                    // so a misspelt type just leaves the list shorter.
                    if (Enum.TryParse(element, true, out rstatus))
                    {
                        // Appends to the existing list, so calling InitInternal again adds to
                        // earlier entries and keeps duplicates.
                        PushTypes.Add(rstatus);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private string _ApplicationId;
        public string ApplicationId
        {
            [Log]
            get => _ApplicationId;
            [Log]
            set => _ApplicationId = value;
        }

        private List<PushTypes> _PushTypes;
        public List<PushTypes> PushTypes
        {
            [Log]
            get => _PushTypes;
            [Log]
            set => _PushTypes = value;
        }

        public TimerJobPushNotificationFeedbackParameters()
        {
            // Created up front so InitInternal can add to it without a null check.
            PushTypes = new List<PushTypes>();
        }

        private int _PanelsBulkSize;

        public int PanelsBulkSize
        {
            [Log]
            get => _PanelsBulkSize;
            [Log]
            set => _PanelsBulkSize = value;
        }
    }
}
