using System;
using System.Linq;
using MINEVEX.Core;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Valkyrie;
using Xunit;

namespace MINEVEX.Tests
{
    public class VerdictRulesTests
    {
        [Fact]
        public void TheFinalVerdictTakesMalwareFirstThenTheCloudsThenTheLookups()
        {
            var calculator = Composition.Instance.Resolve<IFinalVerdictCalculator>();

            Assert.Equal(FinalVerdict.Malware, calculator.GetFinalVerdict(CloudVerdict.Malware, ValkyrieVerdict.Clean));
            Assert.Equal(FinalVerdict.Malware, calculator.GetFinalVerdict(CloudVerdict.Safe, ValkyrieVerdict.PotentiallyUnwantedApplication));
            Assert.Equal(FinalVerdict.Clean, calculator.GetFinalVerdict(CloudVerdict.Unknown, ValkyrieVerdict.Clean));
            Assert.Equal(FinalVerdict.Unknown, calculator.GetFinalVerdict(CloudVerdict.Safe, ValkyrieVerdict.Undetected));
            Assert.Equal(FinalVerdict.InProgress, calculator.GetFinalVerdict(CloudVerdict.Unknown, ValkyrieVerdict.InQueue));
            Assert.Equal(FinalVerdict.Clean, calculator.GetFinalVerdict(CloudVerdict.Safe, ValkyrieVerdict.NotAnalyzed));
            Assert.Equal(FinalVerdict.Unknown, calculator.GetFinalVerdict(CloudVerdict.FirstSeen, ValkyrieVerdict.NotAnalyzed));
            Assert.Equal(FinalVerdict.NotAnalyzed, calculator.GetFinalVerdict(CloudVerdict.NoVerdict, ValkyrieVerdict.NotAnalyzed));
            Assert.Equal("Not Analyzed (timeout)", calculator.GetVerdictString(FinalVerdict.NotAnalyzed, "timeout"));
            Assert.Equal("In Analysis", calculator.GetVerdictString(FinalVerdict.InProgress));
        }

        [Fact]
        public void OnlyUnknownFilesOfComputersNotCanceledAreSentOnceAHash()
        {
            var helper = Composition.Instance.Resolve<IDistinctFileHelper>();
            var factory = Composition.Instance.Resolve<MINEVEX.DeploymentCore.Descent.IComputerDescentResultFactory>();
            IAptScanResult Result(string name, bool canceled, params (string sha1, string cloud)[] files)
            {
                var computer = ScanPipelineTests.Computer(name, true);
                var result = (IAptScanResult)factory.CreateComputerDescentResult(computer, Guid.NewGuid(), new TimeStamp());
                result.SetAptReportInstance(new AptReport { Modules = files.Select(f => new Module { Sha1 = f.sha1, Path = $@"C:\{name}\{f.sha1}.exe", Cloud = Enum.Parse<CloudVerdict>(f.cloud) }).ToArray() });
                ((MINEVEX.DeploymentCore.Descent.IComputerDescentResultInternal)result).SetOperationDescentResult(
                    new MINEVEX.DeploymentCore.Descent.OperationDescentResult(!canceled, null, null, null, null, 0, canceled));
                return result;
            }

            var files = helper.GetDistinctFileInfoDict(new[]
            {
                Result("pc1", false, ("a", "Unknown"), ("b", "Safe"), ("c", "Malware"), ("d", "FirstSeen")),
                Result("pc2", false, ("A", "Unknown"), ("e", "NoVerdict")),
                Result("pc3", true, ("f", "Unknown"))
            });

            Assert.Equal(new[] { "a", "d" }, files.Keys.OrderBy(k => k));
            Assert.Equal(new[] { @"\\127.0.0.1\C:\pc1\a.exe", @"\\127.0.0.1\C:\pc2\A.exe" }, files["a"].FilePaths);
            Assert.False(helper.ShouldSendToValkyrie(new MINEVEX.Core.FlsResult("x", CloudVerdict.NoVerdict)));
        }

        internal sealed class TimeStamp : MINEVEX.DeploymentCore.Descent.ITimeStampProvider
        {
            public DateTime Now => DateTime.UtcNow;
        }
    }
}
