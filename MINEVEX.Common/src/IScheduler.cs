namespace MINEVEX.Common
{
using System;

public interface IScheduler : IDisposable
{
    event EventHandler TimeoutCallback;

    bool IsEnabled { get; }

    bool Start(bool autoReset = true);

    void SetInterval(TimeSpan period);

    void Stop();
}
}
