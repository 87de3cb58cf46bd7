/*
 * Renders Apt report PDFs from operation data and caches them by operation and report type.
 * BuildReportAsync runs the work on a task. It first asks IReportNamesCache for an earlier report.
 * Otherwise it converts the data with CreateReportData, renders it with Render and names it with
 * GetFileName. When asked, it writes the file under the configured report folder and records the
 * name in the cache. Those three steps are virtual, so a subclass can replace any of them.
 * Exceptions are logged and returned in the ReportFile's Error instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MINEVEX.Common;
using MINEVEX.Core.Properties;


namespace MINEVEX.Core.Reports
{
    public class ReportBuilder : IReportBuilder
    {
        private readonly IReportNamesCache _cache;

        public ReportBuilder(IReportNamesCache cache)
        {
            _cache = cache;
        }


        public async Task<ReportFile> BuildReportAsync(ReportData reportData, ReportType reportType, bool saveFile = true)
        {
            var result = new ReportFile();

            try
            {
                // Await unwraps the task, so an exception thrown inside the lambda surfaces here
                // and reaches the catch below; on success the task's ReportFile is returned and
                // the pre-made result goes unused.
                return await Task.Factory.StartNew(() =>
                {
                    // The key joins the operation id and the enum name, e.g. the id followed by
                    // "-Executive", so each report type of an operation is cached separately.
                    var cacheKey = reportData.OperationUid + "-" + reportType;
                    var cachedReport = _cache.TryGetReportFromCache(cacheKey);

                    // A cached report is returned as is, with no rendering or writing; in this
                    // class only calls with saveFile set add to the cache.
                    if (cachedReport != null)
                        return cachedReport;

                    var reportDataConverted = CreateReportData(reportData);
                    var bytes = Render(reportDataConverted, reportType);
                    var fileName = GetFileName(reportType);
                    // The path is built even when saveFile is false, so in that case the returned
                    // FileName names a file that was not written.
                    var path = Path.Combine(Settings.Default.ReportFolder, fileName);

                    if (saveFile)
                    {
                        var fileInfo = new FileInfo(path);
                        var directory = fileInfo.Directory;
                        // Creating the folder also creates any missing parents, and
                        // FileMode.Create overwrites an existing file of the same name.
                        directory?.Create();

                        using (var file = new FileStream(path, FileMode.Create))
                        {
                            file.Write(bytes, 0, bytes.Length);
                        }

                        // The cache receives the bare file name, not the full path, and only after
                        // the write has finished.
                        _cache.Add(cacheKey, fileName);
                    }

                    var reportFile = new ReportFile
                    {
                        FileName = path,
                        DocumentBytes = bytes,
                        IsGenerated = true,
                    };

                    return reportFile;
                });
            }
            catch (Exception exception)
            {
                LogHelper.Trace(
                    eventType: TraceEventType.Error,
                    category: TraceCategory.Status,
                    message: "Report failed: {0}",
                    args: new object[] { exception });

                result.Error = exception;
            }
            finally
            {
                // An optimized collection of all generations is requested after every call,
                // whether it rendered, hit the cache or failed; optimized mode leaves the runtime
                // free to skip it.
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized);
            }

            // This is reached only when the catch ran, so the ReportFile carries just the Error,
            // with no bytes or file name.
            return result;
        }

        protected virtual byte[] Render(AptReportData data, ReportType reportType)
        {
            if(data == null)
                return null;

            // Every report type renders to PDF through the same strategy; the switch only picks
            // the Telerik report class.
            var strategy = TelerikReports.RenderStrategyFactory.GetRenderStrategy(TelerikReports.ReportFormat.PDF);
            byte[] result;

            switch (reportType)
            {
                case ReportType.Executive:
                    result = strategy.Render(new TelerikReports.ExecutiveReport(), data);
                    break;

                case ReportType.DetailedPerProgram:
                    result = strategy.Render(new TelerikReports.DetailedPrograms(), data);
                    break;

                case ReportType.DetailedPerDevice:
                    var rep = new TelerikReports.DetailedDevicesReport();
                    // The highest BadFilesCount among Top10VulnerableDevices decides whether
                    // ChangeScaleForOne is called. DefaultIfEmpty turns an empty list into 0
                    // instead of letting Max throw. For example, counts 2, 4 and 3 give 4, and an
                    // empty list gives 0; both lead to the call.
                    var maxTotalCount = data.Top10VulnerableDevices.Select(d => d.BadFilesCount)
                        .DefaultIfEmpty().Max();

                    if (maxTotalCount <= 5)
                    {
                        rep.ChangeScaleForOne();
                    }

                    result = strategy.Render(rep, data);
                    break;

                case ReportType.ExecutiveWithValkyrie:
                    result = strategy.Render(new TelerikReports.ExecutiveValkyrieReport(), data);
                    break;

                case ReportType.DetailedPerDeviceWithValkyrie:
                    var repo = new TelerikReports.DetailedDevicesValkyrieReport();
                    result = strategy.Render(repo, data);
                    break;

                case ReportType.DetailedPerProgramWithValkyrie:
                    result = strategy.Render(new TelerikReports.DetailedProgramsValkyrieReport(), data);
                    break;

                // Any other type throws ArgumentOutOfRangeException, which BuildReportAsync
                // catches and returns as the Error.
                default:
                    throw new ArgumentOutOfRangeException("reportType");
            }

            return result;
        }

        protected virtual string GetFileName(ReportType reportType)
        {
            // The sortable "s" pattern yyyy-MM-ddTHH:mm:ss, in local time, loses its colons and
            // dashes, leaving yyyyMMddTHHmmss; two builds of one type within the same second get
            // the same name.
            var date = System.DateTime.Now.ToString("s", System.Globalization.CultureInfo.CurrentCulture).Replace(":", string.Empty).Replace("-", string.Empty);

            switch (reportType)
            {
                case ReportType.Executive:
                    return string.Format("{0}-{1}.pdf", "ExecutiveAptReport", date);

                case ReportType.ExecutiveWithValkyrie:
                    return string.Format("{0}-{1}.pdf", "ExecutiveAptReportValkyrie", date);

                case ReportType.DetailedPerDevice:
                    return string.Format("{0}-{1}.pdf", "DetailedPerDeviceAptReport", date);

                case ReportType.DetailedPerDeviceWithValkyrie:
                    return string.Format("{0}-{1}.pdf", "DetailedPerDeviceAptReportValkyrie", date);

                case ReportType.DetailedPerProgram:
                    return string.Format("{0}-{1}.pdf", "DetailedPerProgramAptReport", date);

                case ReportType.DetailedPerProgramWithValkyrie:
                    return string.Format("{0}-{1}.pdf", "DetailedPerProgramAptReportValkyrie", date);

                default:
                    throw new ArgumentOutOfRangeException("reportType");
            }
        }

        /// <summary>
        /// Wraps the raw operation data in the AptReportData that Render passes to the report
        /// classes.
        /// </summary>
        protected virtual AptReportData CreateReportData(ReportData operationData)
        {
            return new AptReportData(operationData);
        }
    }
}
