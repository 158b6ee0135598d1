/*
 * Holds a timer job's name, interval and interval unit, which Init reads from a string dictionary
 * under the keys "Name", "Interval" and "IntervalUnit". Init then calls InitInternal so subclasses
 * can read their own keys.
 */
using System.Collections.Generic;

namespace BL.Maintenance.Timer.Jobs.Base
{
    using ElraRa.Infrastructure.Enums;
    using ElraRa.Infrastructure.Infrastructure.Ioc;
    using ElraRa.Infrastructure.Interfaces.Timer;

    public class TimerJobParameters : TimerJobParamterLoader, ITimerJobParameters, ITimerJobParametersInit
    {
        public string Name { get; set; }

        public int Interval { get; set; }

        public TimerJobIntervalUnitType IntervalUnits { get; set; }

        public ITimerJobState JosState { get; private set; }

        public TimerJobParameters()
        {
            // The IoC container must be set up before any instance is created, because the job
            // state is resolved here in the constructor.
            JosState = IocManager.Instance.Resolve<ITimerJobState>();
        }

        public void Init(Dictionary<string, string> parameters)
        {
            Name = LoadSingleParameter<string>(parameters, "Name");
            Interval = LoadSingleParameter<int>(parameters, "Interval");
            IntervalUnits = LoadSingleParameter<TimerJobIntervalUnitType>(parameters, "IntervalUnit");
            // This runs last, so overrides can rely on the base values already being loaded.
            InitInternal(parameters);
        }

        /// <summary>
        /// This hook is empty by default and only needs overriding when a job has extra parameters.
        /// </summary>
        protected virtual void InitInternal(Dictionary<string, string> parameters)
        {
        }
    }
}
