using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MINEVEX.Core;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Reports;
using MINEVEX.Core.Valkyrie;
using MINEVEX.DAL.Storage;
using Xunit;

namespace MINEVEX.Tests
{
    /// <summary>
    /// After a scan, the cloud analysis of its unknown files and the reports, through
    /// MineVexManager as the composition builds it, against the service stand-in.
    /// </summary>
    [Collection("StandIn")]
    public class CloudAnalysisAndReportTests
    {
        private readonly StandInFixture _standIn;
        private readonly IMineVexManager _manager = Composition.Instance.Resolve<IMineVexManager>();

        public CloudAnalysisAndReportTests(StandInFixture standIn)
        {
            _standIn = standIn;
            Composition.Instance.Resolve<IValkyrieClientEx>().SetBaseUri(standIn.BaseUri);
        }

        private static string Sha1Of(string path) => Convert.ToHexString(SHA1.HashData(File.ReadAllBytes(path))).ToLowerInvariant();

        [Fact]
        public void UnknownFilesAreAnalysedInTheCloudAndReported()
        {
            var unknownFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exe");
            File.WriteAllText(unknownFile, "an unknown program");
            var unknownSha1 = Sha1Of(unknownFile);
            // A file gone before its upload is skipped, and the skip ends its analysis.
            var goneSha1 = Guid.NewGuid().ToString("N") + "00000000";
            var computer = ScanPipelineTests.Computer("pc-cloud", true);
            var other = ScanPipelineTests.Computer("pc-other", true);

            using (var gate = new ScanPipelineTests.Gate())
            {
                var (context, completed) = ScanPipelineTests.StartScan(gate, _standIn, computer, other);
                ScanPipelineTests.ResultArrives(context, computer, (unknownSha1, unknownFile, "unknown"), (ScanPipelineTests.MalwareSha1, @"C:\bad.exe", "malware"),
                    (goneSha1, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exe"), "unknown"));
                var notReady = Assert.ThrowsAny<AggregateException>(() => _manager.BuildReportAsync(ReportType.ExecutiveWithValkyrie, true).Wait());
                Assert.IsType<DataNotReadyException>(notReady.InnerException);
                gate.Release();
                ScanPipelineTests.Within(completed);
                // The descent that does not run here failed after the result had arrived.
                context.ScanResults.Single(r => r.TargetUid == computer.Uid).ResultType = MINEVEX.Core.ScanResultType.Completed;
            }

            var started = false;
            IValkyrieAnalysisResult[] atStartEnd = null;
            _manager.ValkyrieAnalyzeStarted += (s, e) => started = true;
            _manager.ValkyrieAnalyzeCompleted += (s, e) => atStartEnd ??= _manager.GetModifiedValkyrieVerdicts(null, new Dictionary<string, IModule>(), out _).Results;
            _manager.StartValkyrieAnalysis(null, null, null, "user@example.org", "secret", null, "UFH");
            ScanPipelineTests.WaitFor(() => started && atStartEnd != null);
            // The files sent are in analysis from the start, before any verdict has come back.
            Assert.Contains(atStartEnd, r => r.Sha1 == unknownSha1);
            var scanId = _standIn.Valkyrie.Scans.Single(s => _manager.GetValkyrieDetailsLink().EndsWith("?scan_id=" + s.Key)).Key;
            Assert.StartsWith(_standIn.BaseUri + "signup_apikey/" + _standIn.Valkyrie.Scans[scanId].ApiKey, _manager.GetValkyrieDetailsLink());

            ScanPipelineTests.WaitFor(() => _manager.GetModifiedValkyrieVerdicts(null, new Dictionary<string, IModule>(), out _).Results.Any(r => r.Sha1 == unknownSha1 && r.Verdict == ValkyrieVerdict.Clean));
            ScanPipelineTests.WaitFor(() => _manager.GetModifiedValkyrieVerdicts(null, new Dictionary<string, IModule>(), out _).Results.Any(r => r.Sha1 == goneSha1 && r.IsSkipped));
            ScanPipelineTests.WaitFor(() => _standIn.Valkyrie.Scans[scanId].Ended);
            Assert.Equal(unknownSha1, _standIn.Valkyrie.Scans[scanId].FilePaths.Values.Single());

            Assert.True(_manager.SubmitEmailAsync(new[] { "it@example.org" }).Result.IsSucceeded);
            Assert.Equal(new[] { "it@example.org" }, _standIn.Valkyrie.Scans[scanId].Emails);
            var storage = Composition.Instance.Resolve<Lazy<IEntityStorage>>().Value;
            using (var db = storage.Context)
            {
                Assert.Equal(new[] { "it@example.org" }, db.EmailRepository.EntityQuery.Select(e => e.Address).ToArray());
                _manager.InitEmail(new[] { "next@example.org" });
                Assert.Equal(new[] { "next@example.org" }, db.EmailRepository.EntityQuery.Select(e => e.Address).ToArray());
                var scan = db.ValkyrieScansRepository.GetByOperationUid(_manager.AggregatedScanResults.OperationUid);
                Assert.Equal(scanId, scan.ScanId);
                ScanPipelineTests.WaitFor(() => db.ValkyrieFilesRepository.GetByScanId(scan.AptScanOperationResultId).Any(f => f.Sha1 == unknownSha1 && f.Verdict == DAL.Entities.ValkyrieVerdict.Clean));
            }

            foreach (var type in new[] { ReportType.ExecutiveWithValkyrie, ReportType.DetailedPerDeviceWithValkyrie, ReportType.DetailedPerProgramWithValkyrie })
            {
                var report = _manager.BuildReportAsync(type, true).Result;
                Assert.Null(report.Error);
                var text = Encoding.ASCII.GetString(File.ReadAllBytes(report.FileName));
                Assert.StartsWith("%PDF-", text);
                Assert.Contains("pc-cloud", text);
                Assert.Contains("bad.exe", text);
                Assert.Contains("Malicious", text);
                Assert.DoesNotContain(Path.GetFileName(unknownFile), text);
                Assert.Equal(report.FileName, _manager.BuildReportAsync(type, true).Result.FileName);
            }
        }

        [Fact]
        public void AFileOnTheAdminShareOfThisComputerIsReadFromItsLocalPath()
        {
            var file = new ValkyrieFileInfo(ScanPipelineTests.CleanSha1, ScanPipelineTests.Computer("pc-local", true), @"\\pc-local\c$\$Recycle.Bin\a.exe", 3, CloudVerdict.Unknown, ValkyrieVerdict.NotAnalyzed);

            Assert.Equal(@"c:\$Recycle.Bin\a.exe", file.GetNetworkPath("pc-local"));
            Assert.Equal(@"d:\x$\b.exe", file.GetNetworkPath(@"\\pc-local\d$\x$\b.exe", "pc-local"));
        }

        [Fact]
        public void AReportBeforeAnyScanIsNotReady()
        {
            var composition = Composition.RegisterModules(Composition.CreateIsolated());

            var notReady = Assert.ThrowsAny<AggregateException>(() => composition.Resolve<IMineVexManager>().BuildReportAsync(ReportType.ExecutiveWithValkyrie, true).Wait());
            Assert.IsType<DataNotReadyException>(notReady.InnerException);
        }

        [Fact]
        public void ALicenceIdIsRefused()
        {
            AnalyzeCompletedEventArgs completed = null;
            EventHandler<AnalyzeCompletedEventArgs> handler = (s, e) => completed = e;
            _manager.ValkyrieAnalyzeCompleted += handler;
            try
            {
                _manager.StartValkyrieAnalysis(null, null, "licence-id", null, null, null, "UFH");
                ScanPipelineTests.WaitFor(() => completed != null);
            }
            finally
            {
                _manager.ValkyrieAnalyzeCompleted -= handler;
            }

            var refused = Assert.IsType<ValkyrieRegistrationFailedException>(completed.Error);
            Assert.Equal("The licence ID is not valid.", refused.Message);
        }
    }
}
