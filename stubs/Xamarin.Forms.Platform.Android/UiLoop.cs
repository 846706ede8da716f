// Stand-in for Android's main (UI) thread and its Looper: one thread that runs posted work and timers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class UiLoop
    {
        sealed class Timer { public long Due; public long Interval; public Func<bool> Callback; public bool Counts; }

        readonly object _lock = new object();
        readonly Queue<Action> _queue = new Queue<Action>();
        readonly List<Timer> _timers = new List<Timer>();
        readonly Stopwatch _clock = Stopwatch.StartNew();
        readonly Thread _thread;
        // _dirtyCounts: the pending frame follows work that counts (not only animation ticks).
        bool _stopped, _busy, _dirty, _dirtyCounts;

        // The current UI loop (the one Forms.Init and the phone use).
        public static UiLoop Main { get; private set; }

        // Exceptions thrown by work on the loop (a phone would crash; here they are kept for the phone to print).
        public ConcurrentQueue<Exception> Errors { get; } = new ConcurrentQueue<Exception>();

        // Work that held the loop for more than half a second (a phone would stutter): "N ms in Type.Method".
        public ConcurrentQueue<string> Slow { get; } = new ConcurrentQueue<string>();

        // Runs on the loop whenever it has run work and its queue has just emptied (the screen's frame).
        public event Action Idle;

        // The loop whose app started the work running on this thread (threads, timers and tasks carry it along).
        static readonly AsyncLocal<UiLoop> Owner = new AsyncLocal<UiLoop>();
        public static UiLoop OwnerOfCurrentWork => Owner.Value;

        public bool IsStopped => _stopped;
        public bool IsOnLoopThread => Thread.CurrentThread == _thread;

        UiLoop()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "UI thread" };
            _thread.Start();
        }

        // A fresh app process: stops the current loop, clears the Forms statics an old app leaves behind
        // and starts a new UI thread.
        public static UiLoop StartNew()
        {
            Main?.Stop();
            Forms.ResetStatics();
            return Main = new UiLoop();
        }

        public void Post(Action action)
        {
            lock (_lock) { if (!_stopped) { _queue.Enqueue(action); Monitor.PulseAll(_lock); } }
        }

        // Runs callback every interval on the loop while it returns true. Timers with counts = false
        // (animation frames) do not keep WaitIdle from returning.
        public void StartTimer(TimeSpan interval, Func<bool> callback, bool counts = true)
        {
            long ms = Math.Max(1, (long)interval.TotalMilliseconds);
            lock (_lock)
            {
                _timers.Add(new Timer { Due = _clock.ElapsedMilliseconds + ms, Interval = ms, Callback = callback, Counts = counts });
                Monitor.PulseAll(_lock);
            }
        }

        // Runs func on the loop and waits for its result (rethrowing what it throws), at most timeout if given.
        public T Invoke<T>(Func<T> func, TimeSpan? timeout = null)
        {
            if (IsOnLoopThread) return func();
            T result = default;
            Exception error = null;
            var watch = Stopwatch.StartNew();
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { result = func(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                while (!done.Wait(100))
                {
                    if (_stopped) throw new InvalidOperationException("The UI loop has stopped.");
                    if (watch.Elapsed > timeout) throw new TimeoutException("The UI thread did not answer within " + timeout + ".");
                }
            }
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        public void Invoke(Action action, TimeSpan? timeout = null) => Invoke<object>(() => { action(); return null; }, timeout);

        // Returns true once the loop has had nothing to run (queue empty, no counting timer due, frame done)
        // for settleMs in a row; false when timeout passes first.
        public bool WaitIdle(TimeSpan timeout, int settleMs = 50)
        {
            var watch = Stopwatch.StartNew();
            long idleSince = -1;
            while (watch.Elapsed < timeout && !_stopped)
            {
                bool idle;
                lock (_lock)
                {
                    long now = _clock.ElapsedMilliseconds;
                    idle = _queue.Count == 0 && !_busy && !(_dirty && _dirtyCounts) && !_timers.Exists(t => t.Counts && t.Due <= now);
                }
                if (!idle) idleSince = -1;
                else if (idleSince < 0) idleSince = watch.ElapsedMilliseconds;
                else if (watch.ElapsedMilliseconds - idleSince >= settleMs) return true;
                Thread.Sleep(5);
            }
            return _stopped;
        }

        public void Stop()
        {
            lock (_lock) { _stopped = true; Monitor.PulseAll(_lock); }
            if (!IsOnLoopThread) _thread.Join(2000);
        }

        void Run()
        {
            SynchronizationContext.SetSynchronizationContext(new LoopContext(this));
            Owner.Value = this;
            while (true)
            {
                Action work = null;
                Timer timer = null;
                bool frame = false;
                lock (_lock)
                {
                    while (true)
                    {
                        if (_stopped) return;
                        long now = _clock.ElapsedMilliseconds;
                        if (_queue.Count > 0) { work = _queue.Dequeue(); break; }
                        Timer next = null;
                        foreach (var t in _timers) if (next == null || t.Due < next.Due) next = t;
                        if (next != null && next.Due <= now) { _timers.Remove(timer = next); break; }
                        if (_dirty) { frame = true; break; }
                        Monitor.Wait(_lock, next == null ? Timeout.Infinite : (int)Math.Min(int.MaxValue, next.Due - now));
                    }
                    // Animation ticks, and the frames that only they made, don't keep WaitIdle from returning.
                    _busy = frame ? _dirtyCounts : work != null || timer.Counts;
                    _dirtyCounts = !frame && (_dirtyCounts || _busy);
                    _dirty = !frame;
                }
                var started = _clock.ElapsedMilliseconds;
                try
                {
                    if (work != null) work();
                    else if (timer != null)
                    {
                        if (timer.Callback())
                            lock (_lock) { timer.Due = _clock.ElapsedMilliseconds + timer.Interval; _timers.Add(timer); }
                    }
                    else Idle?.Invoke();
                }
                catch (Exception e) { Errors.Enqueue(e); }
                finally
                {
                    lock (_lock) _busy = false;
                    long took = _clock.ElapsedMilliseconds - started;
                    Delegate d = (Delegate)work ?? timer?.Callback;
                    if (took > 500 && d != null) Slow.Enqueue(took + " ms in " + d.Method.DeclaringType?.FullName + "." + d.Method.Name);
                }
            }
        }

        sealed class LoopContext : SynchronizationContext
        {
            readonly UiLoop _loop;
            public LoopContext(UiLoop loop) { _loop = loop; }
            public override void Post(SendOrPostCallback d, object state) => _loop.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => _loop.Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
