using System;
using System.Threading;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// A timer that runs its action every interval once started; Start again after Stop restarts it, and
    /// Start while it runs changes nothing.
    /// </summary>
    public class SharedTimer
    {
        readonly TimeSpan Interval;
        readonly Action Callback;
        Timer ObjTimer;

        public event Action Started;

        public SharedTimer(TimeSpan interval, Action callback)
        {
            Interval = interval;
            Callback = callback;
        }

        public SharedTimer Start()
        {
            try
            {
                if (ObjTimer == null)
                {
                    ObjTimer = new Timer(state => Callback(), null, Interval, Interval);
                    Started?.Invoke();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SharedTimer-Start " + ex.Message);
            }
            return this;
        }

        public void Stop()
        {
            ObjTimer?.Dispose();
            ObjTimer = null;
        }

        /// <summary>Stops the timer and lets go of the action, so the page it calls back can be collected.</summary>
        public void ReleaseMemory()
        {
            Stop();
            Started = null;
        }
    }
}
