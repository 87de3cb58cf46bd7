/*
 * Contract for starting a report build and being notified when it finishes.
 */
using System;

namespace MINEVEX.Core.Reports
{
    public interface IAptReportBuilder
    {
        void BeginLastBuildReport( ReportType reportType, object state = null);

        event EventHandler<ReportCompletedEventArgs> ReportCompleted;
    }
}
