/*
 * Turns a WaitHandle into a Task through a thread-pool wait registration. The task completes when
 * the handle is signaled, or is canceled if the timeout passes first. The registration is released
 * after the task finishes in either way.
 */
namespace MINEVEX.Common
{
using System;
using System.Threading;
using System.Threading.Tasks;

public static class WaitHandleExtensions
{
    #region Public Methods

    public static Task AsTask(this WaitHandle handle)
    {
        // With an infinite timeout, the task can only complete by the handle being signaled.
        return AsTask(handle, Timeout.InfiniteTimeSpan);
    }

    public static Task AsTask(this WaitHandle handle, TimeSpan timeout)
    {
        var tcs = new TaskCompletionSource<object>();
        // executeOnlyOnce means the callback runs a single time. The completion source is passed
        // as state so the callback can reach it.
        var rwh = ThreadPool.RegisterWaitForSingleObject(handle,
                                                         (state, timedOut) =>
                                                         {
                                                             var localTcs = (TaskCompletionSource<object>)state;
                                                             if (timedOut)
                                                             {
                                                                 // A timeout gives a canceled task, not a faulted
                                                                 // one. Example: with a five-second timeout and no
                                                                 // signal, the task is canceled after five seconds.
                                                                 localTcs.TrySetCanceled();
                                                             }
                                                             else
                                                             {
                                                                 localTcs.TrySetResult(null);
                                                             }
                                                         },
                                                         tcs,
                                                         timeout,
                                                         executeOnlyOnce: true);
        // Unregistering after completion frees the thread-pool registration. Passing null means no
        // other handle is signaled.
        tcs.Task.ContinueWith(_ => rwh.Unregister(null), TaskScheduler.Default);
        return tcs.Task;
    }

    #endregion
}
}
