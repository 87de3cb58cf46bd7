using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MINEVEX.Common;
using MINEVEX.Core;
using MINEVEX.Core.Apt;
using MINEVEX.Core.Descent;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DAL.Storage;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;
using MINEVEX.DeploymentCore.Messages;
using Xunit;

namespace MINEVEX.Tests
{
    /// <summary>
    /// A scan through MineVexManager as the composition builds it. The descent to a computer
    /// does not run here, so the tests hold the computers' descent at its first progress report
    /// and act there: a result file arrives for one computer, or the scan is stopped.
    /// </summary>
    [Collection("StandIn")]
    public class ScanPipelineTests
    {
        public const string MalwareSha1 = "3395856ce81f2b7382dee72602f798b642f14140";
        public const string CleanSha1 = "da39a3ee5e6b4b0d3255bfef95601890afd80709";

        private readonly StandInFixture _standIn;

        public ScanPipelineTests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        /// <summary>
        /// Holds the first progress report of the scan until Release, so the test acts while
        /// the computers' descent waits.
        /// </summary>
        public sealed class Gate : IChangeTrackingListener, IDisposable
        {
            private readonly ManualResetEventSlim _reached = new ManualResetEventSlim();
            private readonly ManualResetEventSlim _released = new ManualResetEventSlim();
            private int _held;

            public Gate()
            {
                Composition.Instance.Resolve<IChangeTrackingSubSystem>().RegisterListener(this);
            }

            public Guid SessionId { get; } = Guid.NewGuid();

            public void Changed(params IChangesTrackingItem[] items)
            {
                if (items.Any(i => i.ChangedItem is AptDescentProgressItem) && Interlocked.Exchange(ref _held, 1) == 0)
                {
                    _reached.Set();
                    _released.Wait(TimeSpan.FromSeconds(30));
                }
            }

            public void WaitReached() => Assert.True(_reached.Wait(TimeSpan.FromSeconds(30)));

            public void Release() => _released.Set();

            public void Dispose()
            {
                Release();
                Composition.Instance.Resolve<IChangeTrackingSubSystem>().UnregisterListener(this);
            }
        }

        public static DeploymentTarget Computer(string name, bool online) =>
            new DeploymentTarget { Uid = Guid.NewGuid(), Name = name, IPAddress = "127.0.0.1", IsOnline = online, IsLocalComputer = online };

        /// <summary>
        /// Starts a scan of the targets; returns the operation's context once it has started,
        /// with the descent held at the gate, and the scan's completion.
        /// </summary>
        public static (IAptScanOperationContext context, Task<ScanCompletedEventArgs> completed) StartScan(Gate gate, StandInFixture standIn, params DeploymentTarget[] targets)
        {
            var manager = Composition.Instance.Resolve<IMineVexManager>();
            var scanner = manager.GetAptScanner(targets, new DevicesSourceDescription { Type = ETargetsDiscovererType.NetworkAddresses, Description = "127.0.0.1" },
                new ScanOptions(standIn.Fls.TcpPort.ToString(), standIn.Fls.UdpPort.ToString(), ScanKind.Quick, null, null));
            var completed = new TaskCompletionSource<ScanCompletedEventArgs>();
            var started = new TaskCompletionSource<ScanStartedEventArgs>();
            scanner.ScanCompleted += (s, e) => completed.TrySetResult(e);
            scanner.ScanStarted += (s, e) => started.TrySetResult(e);
            scanner.BeginScan(null, null, null);
            gate.WaitReached();
            Assert.Null(started.Task.Wait(TimeSpan.FromSeconds(30)) ? started.Task.Result.Error : new TimeoutException());
            return (scanner.ScanOperationContext, completed.Task);
        }

        /// <summary>
        /// The agent's result for a computer arrives: the file is read into its result and the
        /// computer reports success, as the descent does at its end.
        /// </summary>
        public static void ResultArrives(IAptScanOperationContext context, DeploymentTarget computer, params (string sha1, string path, string cloud)[] modules)
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, "<AptReport><Computer Name=\"" + computer.Name + "\"><OperatingSystem BitSystem=\"64\" MajorVer=\"10\" MinorVer=\"0\" ProductType=\"1\" />" +
                "<Connections><Connection Name=\"eth0\" IPv4=\"127.0.0.1\" /></Connections></Computer><Modules>" +
                string.Concat(modules.Select((m, i) => $"<Module Id=\"{i}\" Path=\"{m.path}\" Sha1=\"{m.sha1}\" Cloud=\"{m.cloud}\" Size=\"3\" />")) +
                "</Modules></AptReport>");
            var result = (IAptScanResult)context.GetComputerDescentResultByTargetUid(computer.Uid);
            result.FileName = file;
            Assert.True(new ScanResultsProcessor().TryParse(ref result));
            result.ResultType = ScanResultType.Completed;
            Composition.Instance.Resolve<IRemoteFactory>().CreateRemoteInstallerJob(context, null, null, computer).OnDescentCallback(DescentStatus.Success, 0, string.Empty);
        }

        public static T Within<T>(Task<T> task)
        {
            Assert.True(task.Wait(TimeSpan.FromSeconds(30)), "timed out");
            return task.Result;
        }

        public static void WaitFor(Func<bool> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out");
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void ResultFilesAreLookedUpAndTheirVerdictsStored()
        {
            var manager = Composition.Instance.Resolve<IMineVexManager>();
            var first = Computer("pc-first", true);
            var second = Computer("pc-second", true);
            var offline = Computer("pc-offline", false);
            // Still at work when the others have reported, so the scan ends after the gate opens.
            var late = Computer("pc-late", true);
            var unknownSha1 = Guid.NewGuid().ToString("N") + "00000000";

            using (var gate = new Gate())
            {
                var (context, completed) = StartScan(gate, _standIn, first, second, offline, late);
                // The agent's lookup failed ("error") or gave no verdict ("servererror"): the
                // program's lookup answers.
                ResultArrives(context, first, (MalwareSha1, @"C:\bad.exe", "servererror"), (CleanSha1, @"C:\good.exe", "error"), (unknownSha1, @"C:\new.exe", "unknown"));

                // The lookup answers; a later computer's file then takes the known verdict.
                WaitFor(() => manager.GetModifiedFileVerdicts(null).Length == 2);
                var verdicts = manager.GetModifiedFileVerdicts(null).ToDictionary(v => v.Sha1, v => v.Cloud);
                Assert.Equal(CloudVerdict.Malware, verdicts[MalwareSha1]);
                Assert.Equal(CloudVerdict.Safe, verdicts[CleanSha1]);
                ResultArrives(context, second, (MalwareSha1, @"D:\copy.exe", "servererror"));
                gate.Release();

                var end = Within(completed);
                Assert.Equal((1, 4), (end.NotPerformedCount, end.TotalCount));
            }

            var storage = Composition.Instance.Resolve<Lazy<IEntityStorage>>().Value;
            using (var db = storage.Context)
            {
                DAL.Entities.Module[] Stored(DeploymentTarget computer)
                {
                    var result = db.AptScanResultRepository.GetByTargetUidAndOperationUid(computer.Uid, manager.AggregatedScanResults.OperationUid);
                    Assert.True(result.Succeeded);
                    return db.ModulesRepository.GetAll(null).Where(m => m.AptScanResultId == result.Id).ToArray();
                }

                Assert.Equal(new[] { CleanSha1, MalwareSha1, unknownSha1 }.OrderBy(h => h), Stored(first).Select(m => m.Sha1).OrderBy(h => h));
                Assert.Equal(DAL.Enums.CloudVerdict.Malware, Stored(second).Single().CloudVerdict);
            }
        }

        [Fact]
        public void StoppingOneComputerCancelsItAndStoppingAllCancelsTheRest()
        {
            var manager = Composition.Instance.Resolve<IMineVexManager>();
            var stopped = Computer("pc-stopped", true);
            var other = Computer("pc-other", true);
            var timedOut = Computer("pc-timed-out", true);
            using (var gate = new Gate())
            {
                var (context, completed) = StartScan(gate, _standIn, stopped, other, timedOut);
                manager.StopScan(new[] { stopped.Uid });
                // A timeout reports the computer failed, then stops its work; it keeps its failure.
                var message = new MINEVEX.DeploymentCore.Messages.FormattedText(MINEVEX.DeploymentCore.Properties.ServerSideMessagesResources.AgentDescentTimeoutMessage);
                context.OnDescendOperationEvent(false, timedOut.Uid, message, message, DescentStatus.status_agent_timeout.ToString(), 0, message.ToString());
                manager.StopScan(new[] { timedOut.Uid });
                gate.Release();
                var end = Within(completed);
                Assert.Equal((1, 2, 0), (end.CanceledCount, end.FailedCount, end.NotPerformedCount));
                Assert.Equal(ScanResultType.Canceled, context.ScanResults.Single(r => r.TargetUid == stopped.Uid).ResultType);
                var timedOutResult = context.ScanResults.Single(r => r.TargetUid == timedOut.Uid);
                Assert.Equal((ScanResultType.Failed, message.ToString()), (timedOutResult.ResultType, timedOutResult.ResultErrorText));
            }

            // More computers than the ten worked on at a time: the last waits its turn and is
            // stopped before it starts.
            using (var gate = new Gate())
            {
                var (_, completed) = StartScan(gate, _standIn, Enumerable.Range(1, 11).Select(i => Computer("pc-" + i, true)).ToArray());
                manager.StopScan(new Guid[0]);
                gate.Release();
                Assert.Equal(11, Within(completed).CanceledCount);
            }
        }

        /// <summary>
        /// The scan's aggregate of runs: a run that had ended before the aggregate took it (an
        /// offline computer ends at once) is not waited for, and a merged run's computers count
        /// in the total.
        /// </summary>
        [Fact]
        public void AnAggregateOfEndedRunsIsNotInProgressAndCountsEveryComputer()
        {
            var factory = Composition.Instance.Resolve<IAptFactory>();
            IAptScanOperationContext Ended(params DeploymentTarget[] targets)
            {
                var context = (IAptScanOperationContext)factory.CreateContext(targets, new DevicesSourceDescription { Type = ETargetsDiscovererType.NetworkAddresses, Description = "127.0.0.1" });
                var text = new FormattedText(new ResourceText("null", "This computer is not accessible."));
                foreach (var target in targets)
                {
                    context.OnDescendOperationEvent(false, target.Uid, text, text, string.Empty, 0, string.Empty);
                }
                return context;
            }

            var aggregate = new AggregatedAptScanResult(Ended(Computer("pc-a", false), Computer("pc-b", false)));
            Assert.False(aggregate.IsOperationInProgress());
            aggregate.MergeOperationContext(Ended(Computer("pc-c", false)));
            Assert.False(aggregate.IsOperationInProgress());
            aggregate.CalculateOperationStatistics();
            Assert.Equal(3, aggregate.TotalTargetsCount);
        }
    }
}
