/*
 * Maps a report format to the strategy that renders it; PDF is the only format handled, and any
 * other value throws.
 */
using System;

namespace MINEVEX.Core.TelerikReports
{
    /// <summary>
    /// Strategy Factory of report rendering
    /// </summary>
    public static class RenderStrategyFactory
    {
        /// <summary>
        /// Returns RenderStrategy
        /// </summary>
        public static IRenderStrategy GetRenderStrategy(ReportFormat reportFormat)
        {
            switch (reportFormat)
            {
                case ReportFormat.PDF:
                    // A new strategy instance is created on each call.
                    return new RenderPdfStrategy();
            }

            throw new ArgumentOutOfRangeException("Not supported report format");
        }
    }
}
