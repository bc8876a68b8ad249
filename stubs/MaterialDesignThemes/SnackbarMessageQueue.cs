// Stand-in for MaterialDesignThemes' SnackbarMessageQueue (library not served here); written from the calls of 003_Elviria.
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Holds the messages for a Snackbar and shows them one after another, each for the duration
    /// given to the constructor. Enqueue may be called from any thread; the queue works on the
    /// dispatcher of the thread that created it.
    /// </summary>
    public class SnackbarMessageQueue
    {
        private readonly Dispatcher _dispatcher;
        private readonly Queue<object> _pending = new Queue<object>();
        private readonly DispatcherTimer _timer;
        private Snackbar _snackbar;
        private bool _showing;

        public SnackbarMessageQueue(TimeSpan messageDuration)
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
            _timer = new DispatcherTimer(DispatcherPriority.Normal, _dispatcher) { Interval = messageDuration };
            _timer.Tick += Timer_Tick;
        }

        public TimeSpan MessageDuration => _timer.Interval;

        public void Enqueue(object content)
        {
            if (content == null) throw new ArgumentNullException(nameof(content));

            if (_dispatcher.CheckAccess())
                Add(content);
            else
                _dispatcher.BeginInvoke(new Action(() => Add(content)));
        }

        private void Add(object content)
        {
            _pending.Enqueue(content);
            ShowNext();
        }

        /// <summary>Called by Snackbar when this queue is set as its MessageQueue.</summary>
        internal void Attach(Snackbar snackbar)
        {
            _snackbar = snackbar;
            ShowNext();
        }

        internal void Detach(Snackbar snackbar)
        {
            if (_snackbar != snackbar) return;
            _timer.Stop();
            snackbar.IsActive = false;
            snackbar.Message = null;
            _snackbar = null;
            _showing = false;
        }

        private void ShowNext()
        {
            if (_showing || _snackbar == null || _pending.Count == 0) return;

            _showing = true;
            _snackbar.Message = _pending.Dequeue();
            _snackbar.IsActive = true;
            _timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            _showing = false;
            if (_snackbar != null)
            {
                _snackbar.IsActive = false;
                _snackbar.Message = null;
            }
            ShowNext();
        }
    }
}
