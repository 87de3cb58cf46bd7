using System.Collections.Concurrent;
using System.IO;
using MINEVEX.Core.Properties;

namespace MINEVEX.Core.Reports
{
    /// <summary>
    /// The lookup reports come from the registered builder; the cloud reports from one that
    /// builds the data with the cloud verdicts.
    /// </summary>
    public class ReportBuilderFactory : IReportBuilderFactory
    {
        private readonly IReportBuilder _reportBuilder;
        private readonly IReportBuilder _valkyrieReportBuilder;

        public ReportBuilderFactory(IReportBuilder reportBuilder, IReportNamesCache cache, IFinalVerdictCalculator calculator)
        {
            _reportBuilder = reportBuilder;
            _valkyrieReportBuilder = new ValkyrieReportBuilder(cache, calculator);
        }

        public IReportBuilder GetReportBuilder(ReportScanStage stage)
        {
            return stage == ReportScanStage.ValkyrieScan ? _valkyrieReportBuilder : _reportBuilder;
        }

        private sealed class ValkyrieReportBuilder : ReportBuilder
        {
            private readonly IFinalVerdictCalculator _calculator;

            public ValkyrieReportBuilder(IReportNamesCache cache, IFinalVerdictCalculator calculator) : base(cache)
            {
                _calculator = calculator;
            }

            protected override AptReportData CreateReportData(ReportData operationData)
            {
                return new AptReportDataValkyrie(operationData, _calculator);
            }
        }
    }

    /// <summary>
    /// The saved reports by key; a report whose file is gone is built again.
    /// </summary>
    public class ReportNamesCache : IReportNamesCache
    {
        private readonly ConcurrentDictionary<string, string> _fileNames = new ConcurrentDictionary<string, string>();
        private readonly TelerikReports.IFileHelper _fileHelper = new TelerikReports.FileHelper();

        public ReportFile TryGetReportFromCache(string reportKey)
        {
            if (!_fileNames.TryGetValue(reportKey, out var fileName))
                return null;
            var path = Path.Combine(Settings.Default.ReportFolder, fileName);
            return _fileHelper.IsFileExists(path) ? new ReportFile { FileName = path, DocumentBytes = File.ReadAllBytes(path), IsGenerated = true } : null;
        }

        public void Add(string reportKey, string fileName)
        {
            _fileNames[reportKey] = fileName;
        }
    }
}
