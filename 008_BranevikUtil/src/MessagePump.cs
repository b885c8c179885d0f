using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Branevik.Util
{
    public delegate void DequeueCompletedEventHandler();

    /// <summary>
    /// Runs queued work later, one item at a time, on the thread that created the pump, through the
    /// Windows Forms message loop. Work queued for a control that is disposed by then is dropped.
    /// </summary>
    public class MessagePump : IDisposable
    {
        private readonly Queue<KeyValuePair<object, MethodInvoker>> queue = new Queue<KeyValuePair<object, MethodInvoker>>();
        private readonly Timer timer = new Timer();

        /// <summary>
        /// Raised each time the queue has been emptied.
        /// </summary>
        public event DequeueCompletedEventHandler OnDequeueCompleted;

        public MessagePump()
        {
            timer.Interval = 1;
            timer.Tick += delegate { Dequeue(); };
        }

        /// <summary>
        /// Whether queued work is waiting or running.
        /// </summary>
        public bool IsDequeuing
        {
            get { return queue.Count > 0; }
        }

        public void Enqueue(object source, MethodInvoker action)
        {
            queue.Enqueue(new KeyValuePair<object, MethodInvoker>(source, action));
            timer.Enabled = true;
        }

        private void Dequeue()
        {
            timer.Enabled = false;
            KeyValuePair<object, MethodInvoker> item = queue.Peek();
            try
            {
                Control control = item.Key as Control;
                if (control == null || !control.IsDisposed)
                    item.Value();
            }
            finally
            {
                queue.Dequeue();
                if (queue.Count > 0)
                    timer.Enabled = true;
                else if (OnDequeueCompleted != null)
                    OnDequeueCompleted();
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
