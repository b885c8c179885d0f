using System;
using System.Windows.Forms;

namespace Branevik.Util
{
    /// <summary>
    /// The EventDelayer class runs the assigned action once after the configured delay (500 ms by default). Assigning a new action restarts the timer, so only the latest action runs once the delay has passed without further assignments.
    /// </summary>
    public class EventDelayer : IDisposable
    {
        private Timer eventFirer;
        private MethodInvoker action;

        public MethodInvoker DelayedAction
        {
            get { return action; }
            set
            {
                // Disabling first makes the following enable restart the countdown, so each
                // assignment waits a full Delay before firing.
                eventFirer.Enabled = false;
                action = value;
                eventFirer.Enabled = true;
            }
        }

        public int Delay
        {
            get { return eventFirer.Interval; }
            // The Windows Forms timer rejects values below 1.
            set { eventFirer.Interval = value; }
        }

        public EventDelayer()
        {
            eventFirer = new Timer();
            eventFirer.Interval = 500;
            // The Windows Forms timer raises Tick through the message loop on the UI thread, so
            // the action may touch controls directly.
            eventFirer.Tick += new EventHandler(eventFirer_Tick);
        }

        void eventFirer_Tick(object sender, EventArgs e)
        {
            // Stopping before each run makes it one-shot: one run per assignment, and an action
            // that assigns the next one keeps it scheduled.
            eventFirer.Enabled = false;
            DelayedAction();
        }

        /// <summary>
        /// Dispose method for this object.
        /// </summary>
        /// <param name="disposing">Is an explicit dispose or is it being garbage collected?</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (eventFirer != null)
                {
                    eventFirer.Stop();
                    eventFirer.Dispose();
                }
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Accessible public method to cause this object to be explicitly disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The object destructor calls Dispose without releasing the timer.
        /// </summary>
        ~EventDelayer()
        {
            Dispose(false);
        }
    }
}
