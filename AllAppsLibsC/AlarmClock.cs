namespace AllAppsLibsC
{
    using System;
    using System.Timers;

    /// <summary>
    /// Polls once a second and raises Alarm at most once, on the first tick after the alarm time. A
    /// time already past fires about a second after construction.
    /// </summary>
    public class AlarmClock
    {
        private EventHandler _AlarmEvent;

        private Timer timer;

        private DateTime _AlarmTime;

        private bool enabled;

        public AlarmClock(DateTime alarmTime)
        {
            _AlarmTime = alarmTime;

            // Create a timer with a one second interval.
            timer = new Timer();

            // Hook up the Elapsed event for the timer. 
            timer.Elapsed += Timer_Elapsed;
            timer.Interval = 1000;
            timer.Start();

            // Setting the time is what Enables the alarm.
            enabled = true;
        }

        /// <summary>Timed alarm event</summary>
        private void Timer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            // The time must be strictly later than the alarm time. The flag is cleared before
            // raising, so a tick that arrives while handlers run cannot raise the event again.
            if (enabled && DateTime.Now > _AlarmTime)
            {
                // Disable the alarm.
                enabled = false;

                // Handlers run on a timer thread-pool thread, not on the thread that created the
                // clock.
                OnAlarm();

                // Stop the timer.
                timer.Stop();
            }
        }

        protected virtual void OnAlarm()
        {
            // if alarm has any suscribed listeners, invokes them
            _AlarmEvent?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Alarm
        {
            add
            {
                _AlarmEvent += value;
            }

            remove
            {
                _AlarmEvent -= value;
            }
        }
    }
}
