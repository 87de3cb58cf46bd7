using System;
using System.Linq;
using System.Threading;
using MINEVEX.Common;
using MINEVEX.Core;
using MINEVEX.Core.Apt;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Messages;
using MINEVEX.DeploymentCore.Properties;
using Xunit;

namespace MINEVEX.Tests
{
    [Collection("StandIn")]
    public class DescentAndLookupTests
    {
        private readonly StandInFixture _standIn;

        public DescentAndLookupTests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        private static IScanner Scanner() => Composition.Instance.Resolve<IDescentScannerFactory>().GetScanner(new[] { ScanPipelineTests.Computer("pc", true) }, null, null,
            new DevicesSourceDescription(), new ScanOptions("1", "1", ScanKind.Quick, null, null));

        [Fact]
        public void OfflineComputersEndTheScanNotPerformed()
        {
            var manager = Composition.Instance.Resolve<IMineVexManager>();
            var scanner = manager.GetAptScanner(new[] { ScanPipelineTests.Computer("off-1", false), ScanPipelineTests.Computer("off-2", false) },
                new DevicesSourceDescription { Type = ETargetsDiscovererType.Workgroup }, new ScanOptions("1", "1", ScanKind.Full, null, null));
            var completed = new System.Threading.Tasks.TaskCompletionSource<MINEVEX.Core.Descent.ScanCompletedEventArgs>();
            scanner.ScanCompleted += (s, e) => completed.TrySetResult(e);

            scanner.BeginScan(null, null, null);

            var end = ScanPipelineTests.Within(completed.Task);
            Assert.Equal((2, 2, 0), (end.NotPerformedCount, end.TotalCount, end.SucceededCount));
            Assert.All(end.OperationContext.ScanResults, r => Assert.Equal("This computer is not accessible.", r.ShortStatusMessage.ToString()));
            Assert.NotNull(end.OperationContext.CompletedTime);
        }

        private sealed class OneSecondWatchers : IDescentWatcherFactory
        {
            public IDescentWatcher CreateDescentWatcher(Action<Guid> onDescentTimeout) => new DescentWatcher(TimeSpan.FromSeconds(1), onDescentTimeout, new Scheduler());
        }

        [Fact]
        public void AComputersClockStartsWithItsProgressAndEveryEndMovesTheBar()
        {
            var (reporting, waiting, offline) = (ScanPipelineTests.Computer("pc-reporting", true), ScanPipelineTests.Computer("pc-waiting", true), ScanPipelineTests.Computer("pc-offline", false));
            var context = new MINEVEX.Core.Descent.AptScanOperationContext(new[] { reporting, waiting, offline }, new DevicesSourceDescription(), Composition.Instance.Resolve<IComputerDescentResultFactory>(), new OneSecondWatchers());
            var timedOut = new System.Collections.Concurrent.ConcurrentQueue<Guid>();
            var percentages = new System.Collections.Concurrent.ConcurrentQueue<double>();
            context.TargetTimedOut += (s, uid) => timedOut.Enqueue(uid);
            context.OperationProgressChanged += (s, e) => percentages.Enqueue(e.Percentage);

            context.Changed(new ChangesTrackingItem(ChangeType.ItemPropertiesChanged,
                new MINEVEX.Core.Descent.AptDescentProgressItem(reporting.Uid, "pc-reporting", context.OperationUid, FormattedText.Empty, AptScanStage.Connecting, 30)));
            context.OnDescendOperationEvent(false, offline.Uid, FormattedText.Empty, FormattedText.Empty, string.Empty, 0, string.Empty);
            Assert.Equal(new[] { 10.0, 130.0 / 3 }, percentages);

            // The computer still waiting its turn has no clock; the silent one times out and ends.
            ScanPipelineTests.WaitFor(() => timedOut.Count > 0);
            Thread.Sleep(1500);
            Assert.Equal(new[] { reporting.Uid }, timedOut);
            Assert.Equal(200.0 / 3, percentages.Last());
            Assert.Null(context.CompletedTime);
        }

        [Fact]
        public void StatusesMapToTheirDescriptionAndSuggestion()
        {
            var scanner = (Scanner)Scanner();

            var withSuggestion = scanner.GetDescentStatusDescription(DescentStatus.status_login_problem, out var shortMessage);
            Assert.Equal("Cannot log on to the target computer. " + ServerSideMessagesResources.LoginProblemSuggestionMessage, withSuggestion.ToString());
            Assert.Equal("Cannot log on to the target computer.", shortMessage.ToString());
            Assert.Equal(ServerSideMessagesResources.AgentIsNotInstalledMessage.ToString(), scanner.GetDescentStatusDescription(DescentStatus.status_agent_is_not_installed, out _).ToString());
            Assert.Equal("Scan operation was canceled.", scanner.GetDescentStatusDescription(DescentStatus.status_operation_canceled, out _).ToString());
            Assert.Equal("Scan operation was canceled.", scanner.GetDescentStatusDescription(DescentStatus.OperationCanceled, out _).ToString());
            Assert.Equal("The scan ended unexpectedly on the target computer.", scanner.GetDescentStatusDescription(DescentStatus.ActionFailed, out _).ToString());
            Assert.Equal(ServerSideMessagesResources.InsufficientSystemResourcesExistToCompleteRequestedService.ToString(), scanner.GetDescentStatusDescription(DescentStatus.WindowsServiceError, out _).ToString());
            Assert.Equal(ServerSideMessagesResources.UnsupportedErrorMessage.ToString(), scanner.GetDescentStatusDescription((DescentStatus)999, out _).ToString());

            var information = scanner.GetDescentStatusInformation(new ResourceText("null", "{0}|{1}|{2}|{3}"), DescentStatus.status_error, 5, "access denied", out var informationShort);
            Assert.Equal(ServerSideMessagesResources.UnknownErrorMessage + "|status_error|Error code: 5.|access denied", information.ToString());
            Assert.Equal(ServerSideMessagesResources.UnknownErrorMessage.ToString(), informationShort.ToString());
        }

        [Fact]
        public void TheLookupAnswersByUdpFallsBackToTcpAndReportsFailedHashes()
        {
            var provider = Composition.Instance.Resolve<IFlsApiProvider>();
            provider.UpdateFlsPorts(_standIn.Fls.UdpPort, _standIn.Fls.TcpPort);
            var (udp, tcp) = (_standIn.Fls.UdpRequests, _standIn.Fls.TcpRequests);

            var small = provider.RequestType0(new[] { ScanPipelineTests.MalwareSha1, "not-a-hash" });
            Assert.Equal((udp + 1, tcp), (_standIn.Fls.UdpRequests, _standIn.Fls.TcpRequests));
            Assert.Equal(CloudVerdict.Malware, small.GetAnalyzed().Single().Cloud);
            Assert.Equal(new[] { "not-a-hash" }, small.GetFailedToAnalyzeHashes());

            var hashes = Enumerable.Range(0, 40).Select(i => i.ToString("x40")).Append(ScanPipelineTests.CleanSha1).ToArray();
            var large = provider.RequestType0(hashes);
            Assert.Equal(tcp + 1, _standIn.Fls.TcpRequests);
            Assert.Equal(CloudVerdict.Safe, large.GetAnalyzed().Single(r => r.Sha1 == ScanPipelineTests.CleanSha1).Cloud);
            Assert.Equal(40, large.GetAnalyzed().Count(r => r.Cloud == CloudVerdict.FirstSeen));

            provider.UpdateFlsPorts(1, _standIn.Fls.TcpPort);
            Assert.Equal(CloudVerdict.Malware, provider.RequestType0(new[] { ScanPipelineTests.MalwareSha1 }).GetAnalyzed().Single().Cloud);
            Assert.Equal(tcp + 2, _standIn.Fls.TcpRequests);
        }
    }
}
