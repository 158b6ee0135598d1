/*
 * Decides whether this instance becomes active by exchanging heartbeat messages that carry an
 * instance id, including its own. Init must run before messages arrive: it hooks the timer, whose
 * every elapse sends a heartbeat with this instance's id. Receiving its own id twice, with no
 * other id in between, moves the state NotActive → PreActive → Active. Another id seen in
 * PreActive drops it back to NotActive and sets the long interval again. Only the Active and
 * NotActive transitions raise StateChanged.
 */
using System;
using System.Timers;
using ElraRa.Infrastructure.heartBeat;
using ElraRa.Infrastructure.TimerUtils;

namespace BL.Maintenance.HeartBeat
{
    public class HeartBeatHandler:IHeartBeatHandler
    {
        private IHeartBeatHandlerParameters _parameters;
        private IHeartBeatMessageSender _messageSender;
        private readonly ITimerComponent _timer;
        private HeartBeatHandlerStateEnum _heartBeatState;
        /// <summary>
        /// A random GUID per handler; incoming ids are compared with it to tell own heartbeats from
        /// those of other instances.
        /// </summary>
        private readonly String _instanceId;



        /// <summary>
        /// Raised with Active true on reaching Active and Active false on falling back to
        /// NotActive, never for PreActive.
        /// </summary>
        public event EventHandler<HeartBeatHandlerStateChangeEventArgs> StateChanged;

        public HeartBeatHandler(ITimerComponent timer)
        {
            this._timer = timer;
            this._instanceId = Guid.NewGuid().ToString();
            this._heartBeatState = HeartBeatHandlerStateEnum.NotActive;
        }

        public void Init(IHeartBeatHandlerParameters parameters, IHeartBeatMessageSender messageSender)
        {
            this._parameters = parameters;
            this._messageSender = messageSender;
            this._timer.Elapsed += TimerElapsedNotActive;
            // Until a heartbeat arrives the timer runs at the long interval (Interval ×
            // LongIntervalMultiplier, in seconds). The false argument sends one heartbeat when it
            // elapses; the first received message restarts it with true.
            this._timer.Init(BuildTimerInterval(this._parameters.Interval * _parameters.LongIntervalMultiplier), false);

        }

        /// <summary>
        /// Once Active, no message changes the state, because neither switch has an Active case.
        /// </summary>
        public void OnHeartBeatMessageReceived(DateTime timeStamp, string instanceId)
        {
            // The match ignores case, so an id differing only in letter case counts as this
            // instance's own heartbeat.
            if (this._instanceId.Equals(instanceId, 
                StringComparison.InvariantCultureIgnoreCase))
            {
                switch (this._heartBeatState)
                {
                    case HeartBeatHandlerStateEnum.NotActive:
                        UpdateState(HeartBeatHandlerStateEnum.PreActive);
                        // After the first own heartbeat, the timer switches from the long interval
                        // to the plain Interval.
                        this._timer.Init(BuildTimerInterval(this._parameters.Interval), true);
                        break;
                    case HeartBeatHandlerStateEnum.PreActive:
                        UpdateState(HeartBeatHandlerStateEnum.Active);
                        break;
                }
            }
            else
            {
                // A heartbeat from another instance.
                switch (this._heartBeatState)
                {
                    case HeartBeatHandlerStateEnum.NotActive:
                        // The state stays NotActive, but the timer is initialised again at the
                        // long interval.
                        this._timer.Init(BuildTimerInterval(_parameters.Interval * _parameters.LongIntervalMultiplier), true);
                        break;
                    case HeartBeatHandlerStateEnum.PreActive:
                        // Another instance was heard between this instance's two own heartbeats.
                        // This transition raises StateChanged with Active false.
                        UpdateState(HeartBeatHandlerStateEnum.NotActive);
                        this._timer.Init(BuildTimerInterval( _parameters.Interval * _parameters.LongIntervalMultiplier), true);
                        break;
                }
            }
        }

        public string InstanceId => this._instanceId;
        
        /// <summary>
        /// Converts seconds to milliseconds: Interval 5 with LongIntervalMultiplier 3 gives 15 ×
        /// 1000 = 15000.
        /// </summary>
        private double BuildTimerInterval(double interval)
        {
            return (interval * 1000);
        }

        /// <summary>
        /// Sends on every elapse in any state, with a UTC timestamp and this instance's id.
        /// </summary>
        private void TimerElapsedNotActive(Object sender, ElapsedEventArgs e)
        {
            this._messageSender.Send(this.GetTimeStamp(), this._instanceId);
        }

        private DateTime GetTimeStamp()
        {
            return DateTime.UtcNow;
        }
        
        /// <summary>
        /// The event is raised synchronously, and only when a subscriber is attached.
        /// </summary>
        private void UpdateState(HeartBeatHandlerStateEnum newState)
        {
            this._heartBeatState = newState;
            if (ShouldPublishNewState(this._heartBeatState) && this.StateChanged != null)
            {
                this.StateChanged(this, new HeartBeatHandlerStateChangeEventArgs()
                {
                    Active = this._heartBeatState == HeartBeatHandlerStateEnum.Active,
                    InstanceId = this._instanceId
                });
            }
        }

        /// <summary>
        /// True only for Active and NotActive, so PreActive stays an internal step.
        /// </summary>
        private bool ShouldPublishNewState(HeartBeatHandlerStateEnum newState)
        {
            if (newState == HeartBeatHandlerStateEnum.Active)
            {
                return true;
            }

            return newState == HeartBeatHandlerStateEnum.NotActive;
        }

        /// <summary>
        /// The null check covers a handler constructed with a null timer.
        /// </summary>
        public void Dispose()
        {
            if (this._timer != null)
            {
                this._timer.ClearAndDispose();
            }
        }

        public enum HeartBeatHandlerStateEnum
        {
            NotActive,PreActive,Active
        }

    }


}
