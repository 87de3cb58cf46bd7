/*
 * Carries a finished report's file name or its error, plus the caller's state.
 */
using System;

namespace MINEVEX.Core.Reports
{
    public class ReportCompletedEventArgs : EventArgs
    {
        public object State { get; set; }
        public string FileName { get; set; }
        public Exception Error { get; set; }
    }
}
