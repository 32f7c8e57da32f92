// Part of the stand-in for Xamarin.Forms' Android platform: the app's main (UI) thread, a queue of
// work run in order, with a SynchronizationContext so that awaits come back to it.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace AndroidHost
{
    public class MainThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _thread;

        public MainThread()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        /// <summary>
        /// Exceptions that escaped queued work (an async void handler's fault, say); Android would crash.
        /// </summary>
        public event Action<Exception> Unhandled;

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Unhandled?.Invoke(e);
                }
            }
        }

        public void BeginInvoke(Action action) => _queue.Add(action);

        public override void Post(SendOrPostCallback d, object state) => BeginInvoke(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
                d(state);
            else
                Invoke(() => d(state)).Wait();
        }

        public Task Invoke(Action action) => Invoke(() => { action(); return Task.CompletedTask; });

        /// <summary>
        /// Runs the work on the main thread and completes when it (and the task it returns) has.
        /// </summary>
        public Task<T> Invoke<T>(Func<Task<T>> work)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            BeginInvoke(async () =>
            {
                try
                {
                    done.SetResult(await work());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }

        public Task Invoke(Func<Task> work) => Invoke(async () => { await work(); return true; });

        /// <summary>
        /// Waits until the work queued so far has run.
        /// </summary>
        public void Flush() => Invoke(() => { }).Wait();
    }
}
