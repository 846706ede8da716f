using System;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// A restartable timer on the UI thread: Start runs the callback after each interval until
    /// Stop; starting again restarts the count.
    /// </summary>
    public class SharedTimer
    {
        private readonly TimeSpan interval;
        private readonly Action callback;
        private int generation;

        public event Action Started;

        public SharedTimer(TimeSpan interval, Action callback)
        {
            this.interval = interval;
            this.callback = callback;
        }

        public SharedTimer Start()
        {
            int current = ++generation;
            Device.StartTimer(interval, () =>
            {
                if (current != generation) return false;
                try { callback?.Invoke(); }
                catch (Exception ex) { ModCommon.TraceLog("Error SharedTimer-Start " + ex.Message); }
                return current == generation;
            });
            Started?.Invoke();
            return this;
        }

        public void Stop()
        {
            generation++;
        }

        /// <summary>Stops the timer and lets go of the handlers, so the page it calls back can be collected.</summary>
        public void ReleaseMemory()
        {
            Stop();
            Started = null;
        }
    }
}
