/*
 * Wraps a System.Timers.Timer and raises TimeoutCallback each time the timer elapses. It repeats
 * unless it is started with autoReset false.
 */
namespace MINEVEX.Common
{
using System;
using System.Timers;

public class Scheduler : IScheduler
{
    #region Public Events

    public event EventHandler TimeoutCallback;

    #endregion

    #region Fields

    private readonly Timer _timer;

    #endregion

    #region Constructors and Destructors

    public Scheduler()
    {
        // The timer's default interval is 100 ms until SetInterval is called.
        this._timer = new Timer();
        this._timer.Elapsed += TimerCallback;
    }

    #endregion

    #region Public Properties

    public bool IsEnabled => this._timer.Enabled;

    #endregion
    #region IScheduler Members

    public bool Start(bool autoReset = true)
    {
        // Starting a timer that is already running returns false and leaves AutoReset as it was.
        if (this._timer.Enabled)
        {
            return false;
        }

        this._timer.AutoReset = autoReset;
        this._timer.Start();

        return true;
    }

    public void SetInterval(TimeSpan period)
    {
        // The interval must be greater than zero, so TimeSpan.Zero throws. Example: two seconds
        // gives an interval of 2000.
        this._timer.Interval = period.TotalMilliseconds;
    }

    public void Stop()
    {
        this._timer.Stop();
    }

    #endregion
    #region Methods

    private void TimerCallback(object state, EventArgs args)
    {
        // Elapsed is raised on a thread-pool thread, so handlers run there.
        TimeoutCallback?.Invoke(this, args);
    }

    #endregion
    #region IDisposable Members

    public void Dispose()
    {
        // The handler is detached before disposing, so the timer no longer holds a reference to
        // this scheduler.
        this._timer.Elapsed -= TimerCallback;
        this._timer.Dispose();
    }

    #endregion
}
}
