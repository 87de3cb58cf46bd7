using System;
using System.Windows;

namespace UFH.Application.Helpers
{
    /// <summary>
    /// Runs work on the program's UI thread, after what is already queued there.
    /// </summary>
    public sealed class ThreadHelper
    {
        public static ThreadHelper Instance { get; } = new ThreadHelper();

        public void RunOnThread(Action action)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(action);
        }
    }
}
