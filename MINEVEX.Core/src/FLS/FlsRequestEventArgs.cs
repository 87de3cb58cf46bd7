/*
 * Carries a request's results array together with an optional exception; both are set once in the
 * constructor and are read-only afterwards.
 */
using System;

namespace MINEVEX.Core.FLS
{
    public class FlsRequestEventArgs<T> : EventArgs
        where T : IFlsResult
    {
        public T[] Results { get; private set; }

        public Exception Exception { get; private set; }

        public FlsRequestEventArgs(T[] results, Exception exception = null)
        {
            Results = results;
            Exception = exception;
        }
    }
}
