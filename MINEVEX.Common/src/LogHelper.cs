namespace MINEVEX.Common
{
using System;
using System.Diagnostics;

public static class LogHelper
{
    #region Public Methods

    public static void Trace(TraceEventType severity, String format, params object[] args)
    {
        Trace(severity, TraceCategory.General, Guid.Empty, null, format, args);
    }

    public static void Trace(TraceEventType eventType, TraceCategory category, String message, params object[] args)
    {
        Trace(eventType, category, Guid.Empty, null, message, args);
    }

    /// <summary>
    ///     Takes a TraceEventType and translates this into Trace actions.
    /// </summary>
    /// <param name="severity"> Critical, Error, Warning, Information or Verbose </param>
    /// <param name="traceCategory"> Category </param>
    /// <param name="activityId"> Allows grouping of multiple related activities </param>
    /// <param name="relatedActivityId"> The ID of the parent activity, used to group activities in a hierarchy </param>
    public static void Trace(TraceEventType severity, TraceCategory traceCategory, Guid activityId, Guid? relatedActivityId, String format, params object[] args)
    {
        // The UTC timestamp goes out in its own Write, ahead of the message line.
        System.Diagnostics.Trace.Write(String.Format("{0} : ", DateTime.UtcNow));
        // Text without arguments is written as it is, braces included.
        if (args == null || args.Length == 0)
            format = format?.Replace("{", "{{").Replace("}", "}}");

        switch (severity)
        {
            // Critical maps to TraceError. Verbose and the remaining event types fall through to
            // TraceInformation, so a listener cannot tell them apart by level.
            case TraceEventType.Critical:
                System.Diagnostics.Trace.TraceError(format, args);

                break;
            case TraceEventType.Error:
                System.Diagnostics.Trace.TraceError(format, args);

                break;
            case TraceEventType.Warning:
                System.Diagnostics.Trace.TraceWarning(format, args);

                break;
            case TraceEventType.Information:
                System.Diagnostics.Trace.TraceInformation(format, args);

                break;
            default:
                System.Diagnostics.Trace.TraceInformation(format, args);

                break;
        }

        // Flushes on every call, so an entry reaches the listeners even if the process ends right
        // after.
        System.Diagnostics.Trace.Flush();
    }

    #endregion
}
}
