/*
 * Reads a push-notification group dispatch job's settings from a string dictionary: a bulk size,
 * an application id and a comma-separated list of push types. The constructor creates the
 * PushTypes list before InitInternal runs, since parsing only appends to it.
 */
using System;
using System.Collections.Generic;
using BL.Maintenance.Timer.Jobs.Base;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Interfaces.Timer.PushNotification;

namespace BL.Maintenance.Timer.Jobs.PushNotification
{
    public class TimerJobPushNotificationGroupDispatchParameters : TimerJobParameters, ITimerJobPushNotificationGroupDispatchParameters
    {

        public TimerJobPushNotificationGroupDispatchParameters() 
        {
            this.PushTypes = new List<PushTypes>();
        }
        
        protected override void InitInternal(Dictionary<string, string> parameters)
        {
            try
            {
                this.PanelsBulkSize = this.LoadSingleParameter<int>(parameters, "BulkSize");
                this.ApplicationId = this.LoadSingleParameter<string>(parameters, "ApplicationId");

                // Empty pieces are dropped, so "A,,B," yields two entries.
                var types = this.LoadSingleParameter<string>(parameters, "PushTypes").Split(
                    new char[] { ',' },

                    StringSplitOptions.RemoveEmptyEntries);

                PushTypes addType;
                foreach (var item in types)
                {
                    // Matching ignores case; entries that match no PushTypes value are skipped
                    // without error.
                    if (Enum.TryParse(item, true, out addType))
                    {
                        this.PushTypes.Add(addType);
                    }

                }


            }
            catch (Exception)
            {
                throw;
            }


        }

        
        /// <summary>
        /// Filled from the "BulkSize" key.
        /// </summary>
        public int PanelsBulkSize { get; set; }

        public string ApplicationId { get; set; }

        public List<PushTypes> PushTypes { get; set; }



        
    }



}
