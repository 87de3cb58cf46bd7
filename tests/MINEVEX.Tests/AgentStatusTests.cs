using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MINEVEX.Core;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Descent.Apt.Transport;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Descent.Exceptions.Transport;
using MINEVEX.DeploymentCore.Descent.Helpers;
using MINEVEX.DeploymentCore.Descent.Helpers.Transport;
using Xunit;

namespace MINEVEX.Tests
{
    /// <summary>
    /// The agent's scan_status.txt line as the descent helper reads it once the agent runs. The
    /// remote service is not started here: the helper's working folder is a local one and its
    /// service counts as running.
    /// </summary>
    public class AgentStatusTests
    {
        private sealed class RunningService : ServiceHelper
        {
            public RunningService() : base("localhost", "scanner")
            {
            }

            public override void InstallAndStart(string displayName, string binaryPath, string[] args)
            {
            }

            public override bool? IsServiceRunning() => true;
        }

        private sealed class LocalAgentHelper : AptDescentHelper
        {
            public LocalAgentHelper() : base(new RemoteHostInfo(Guid.NewGuid(), "pc-agent", null, null, false), new ScanOptions("1", "1", ScanKind.Quick, null, null), CancellationToken.None)
            {
                InitPaths();
                ServiceHelper = new RunningService();
            }

            public string FilePath(string name) => RemoteWorkingDirectory + "\\" + name;
        }

        private static void WriteStatus(LocalAgentHelper helper, string line) => File.WriteAllBytes(helper.FilePath("scan_status.txt"), Encoding.Unicode.GetBytes(line));

        [Fact]
        public void AMalformedLineIsRetriedAndTheCompleteOneHandsOnTheResults()
        {
            var helper = new LocalAgentHelper();
            try
            {
                AptDescentHelper.ScanCompletedEventArgs completed = null;
                string resultsFile = null;
                helper.ScanCompleted += (s, e) => completed = e;
                helper.ScanResultsFileReceived += (s, e) =>
                {
                    resultsFile = File.ReadAllText(e.FileName);
                    File.Delete(e.FileName);
                };
                File.WriteAllText(helper.FilePath("out.xml"), "<report />");
                WriteStatus(helper, "7;1;2;3");

                var run = Task.Run(() => helper.ExecuteAction("scan", new string[0], 0));
                Thread.Sleep(1500);
                Assert.False(run.IsCompleted);
                Assert.Null(completed);

                // stage;processed;size;total;enumerated size;unknown;empty;failed;empty found;safe;malware;skipped;no verdict;fault
                WriteStatus(helper, $"{(int)EnAptStage.EnApt_Complete};10;100;12;1000;3;1;2;1;4;1;2;5;");
                Assert.True(run.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal((10, 4, 5, 2, 4, 1), (completed.TotalFilesScanned, completed.UnknownFilesFound, completed.NoVerdictFilesCount, completed.SkippedFilesCount, completed.SafeFilesFound, completed.MalwaresFound));
                Assert.Equal("<report />", resultsFile);
            }
            finally
            {
                File.Delete(helper.FilePath("scan_status.txt"));
                File.Delete(helper.FilePath("out.xml"));
            }
        }

        [Fact]
        public void TheThirteenFieldLineCarriesTheFaultAtItsLastField()
        {
            var helper = new LocalAgentHelper();
            try
            {
                WriteStatus(helper, $"{(int)EnAptStage.EnApt_Failed};0;0;0;0;0;0;0;0;0;0;0;service 0x800705aa");

                var run = Task.Run(() => helper.ExecuteAction("scan", new string[0], 0));
                var error = Assert.IsType<DescentException>(Assert.Throws<AggregateException>(() => run.Wait(TimeSpan.FromSeconds(10))).InnerException);

                Assert.Equal(DescentStatus.WindowsServiceError, error.Status);
                Assert.EndsWith("service 0x800705aa", error.Message);
            }
            finally
            {
                File.Delete(helper.FilePath("scan_status.txt"));
            }
        }
    }
}
