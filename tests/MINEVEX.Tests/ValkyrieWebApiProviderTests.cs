using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Valkyrie.WebApiProvider;
using Valkyrie.WebApiProvider.Contracts;
using Valkyrie.WebApiProvider.Enums;
using Xunit;

namespace MINEVEX.Tests
{
    [Collection("StandIn")]
    public class ValkyrieWebApiProviderTests
    {
        private const string MalwareSha1 = "3395856ce81f2b7382dee72602f798b642f14140";

        private readonly StandInFixture _standIn;
        private readonly ValkyrieWebApiProvider _provider = new ValkyrieWebApiProvider();

        public ValkyrieWebApiProviderTests(StandInFixture standIn)
        {
            _standIn = standIn;
            _provider.SetBaseUri(standIn.BaseUri);
        }

        private (string key, string scanId) StartScan()
        {
            var registration = _provider.RegisterWithCamCredentials(new RegisterWithCamCredentials { UserName = "user", Password = "secret", ProductName = "UFH", ProductVersion = "1.0" });
            Assert.Equal(0, registration.ReturnCode);
            var scan = _provider.StartScan(new StartScanRequest(registration.Key));
            Assert.Equal(ErrorCodesEnum.Success, scan.ReturnCode);
            return (registration.Key, scan.AptScanId);
        }

        [Fact]
        public void ARegisteredScanLooksUpUploadsAndEnds()
        {
            var (key, scanId) = StartScan();
            Assert.Equal(ErrorCodesEnum.SuccessfulyExecutedRequest, _provider.GetBasicInfoEmpty().ReturnCode);

            var known = _provider.GetBasicInfo(new InfoRequest(MalwareSha1, "endpoint", scanId, key, @"C:\eicar.com"));
            Assert.Equal(ValkyrieVerdict.Malware, known.Verdict);
            Assert.False(known.Upload);

            var content = Encoding.UTF8.GetBytes("an unknown file " + Guid.NewGuid());
            var sha1 = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(content)).ToLowerInvariant();
            var unknown = _provider.GetBasicInfo(new InfoRequest(sha1, "endpoint", scanId, key, @"C:\unknown.exe"));
            Assert.True(unknown.Upload);
            Assert.Equal(ValkyrieVerdict.Allow, unknown.Verdict);
            Assert.Equal(sha1, unknown.SHA1);

            var submit = new SubmitToAutomaticRequest { ApiKey = key, SubmitToken = unknown.SubmitToken, AptScanId = scanId, EndpointId = "endpoint", FilePath = @"C:\unknown.exe" };
            var wrongFile = _provider.SubmitToAutomaticAnalysis(submit, new MemoryStream(Encoding.UTF8.GetBytes("other")), CancellationToken.None, "unknown.exe");
            Assert.Equal(ValkyrieService.HashMismatch, (int)wrongFile.ReturnCode);
            var uploaded = _provider.SubmitToAutomaticAnalysis(submit, new MemoryStream(content), CancellationToken.None, "unknown.exe");
            Assert.Equal(ErrorCodesEnum.Success, uploaded.ReturnCode);

            var result = _provider.CheckAnalysisResult(new CheckAnalysisResultRequest(uploaded.AnalysisId, key));
            Assert.Equal(ErrorCodesEnum.Success, result.ReturnCode);
            Assert.Equal(ValkyrieVerdict.Clean, result.Verdict);
            Assert.NotNull(result.LastAnalysisDate);

            var paths = _provider.FatSubmitFiles(new FatSubmitFilePathsRequest { Sha1 = sha1, ApiKey = key, ScanId = scanId, FilePaths = new[] { new FilePath { MachineName = "pc1", Path = @"C$\unknown.exe" } } });
            var email = _provider.SubmitEmail(new SubscribeEmailRequest { ApiKey = key, ScanId = scanId, CustomerEmails = new[] { "a@example.org" } });
            _provider.EndScan(new EndScanRequest(key, 3, scanId));

            Assert.Equal(ErrorCodesEnum.Success, paths.ReturnCode);
            Assert.Null(email.Error);
            var recorded = _standIn.Valkyrie.Scans[scanId];
            Assert.True(recorded.Ended);
            Assert.Equal(3, recorded.MachineCount);
            Assert.Equal(new[] { "a@example.org" }, recorded.Emails);
            Assert.Equal(sha1, recorded.FilePaths[@"pc1:C$\unknown.exe"]);
        }

        [Fact]
        public void TheLicenceRegistrationIsRefused()
        {
            var response = _provider.RegisterWithCamLicense(new RegisterWithCamLicenseRequest { LicenseId = "any-licence", ProductName = "UFH", ProductVersion = "1.0" });

            Assert.NotEqual(0, response.ReturnCode);
            Assert.True(string.IsNullOrEmpty(response.Key));
            Assert.False(string.IsNullOrEmpty(response.ResultDescription));
        }

        [Fact]
        public void AnErrorAnswerKeepsItsCodeAndAnUnreachableServiceThrows()
        {
            var response = _provider.StartScan(new StartScanRequest("not-a-key"));
            Assert.Equal(ValkyrieService.UnknownKeyOrId, (int)response.ReturnCode);
            Assert.Equal("10", response.ReturnCode.GetEnumDescription());

            try
            {
                _provider.SetBaseUri(new Uri("http://127.0.0.1:1/"));
                Assert.Throws<WebException>(() => _provider.StartScan(new StartScanRequest("key")));
                _provider.EndScanWithErrorHandling(new EndScanRequest("key", 1, "scan"));
            }
            finally
            {
                _provider.SetBaseUri(_standIn.BaseUri);
            }
        }
    }
}
