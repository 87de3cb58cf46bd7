using System;
using System.Linq;
using MINEVEX.Common;
using MINEVEX.Core.CMC;
using MINEVEX.Core.CMC.Request;
using Xunit;

namespace MINEVEX.Tests
{
    [Collection("StandIn")]
    public class UsageEventsTests
    {
        private readonly StandInFixture _standIn;
        private readonly ICompositionHelper _composition = Composition.CreateIsolated();

        /// <summary>
        /// The usage events client as the program's module registers it.
        /// </summary>
        public UsageEventsTests(StandInFixture standIn)
        {
            _standIn = standIn;
            _composition.RegisterSingleton<IMachineKeyProvider>(() => Composition.Instance.Resolve<IMachineKeyProvider>());
            _composition.RegisterSingleton<ICmcClient, CmcClient>();
            _composition.RegisterSingleton<ICmcWebApiProvider, CmcWebApiProvider>();
            _composition.RegisterSingleton<ISystemInfoProvider, SystemInfoProvider>();
            _composition.RegisterSingleton<ICultureInfoProvider, CultureInfoProvider>();
        }

        [Fact]
        public void AnEventReachesTheServiceWithTheBuildersCodesAndAFailedSendOnlyLogs()
        {
            _composition.Resolve<ICmcWebApiProvider>().SetBaseUri(new Uri(_standIn.BaseUri, "cmc"));
            var client = _composition.Resolve<ICmcClient>();

            client.ScanStarted(new ScanStartedRequest { ScanTriggerType = ScanTriggerType.CustomScan, ScanTarget = ETargetsDiscovererTypeRequest.Workgroup, ScanType = ScanType.Full, TotalCountOfDiscoveredComputers = 7 });

            var sent = _standIn.Cmc.Received.Last();
            Assert.Equal(Composition.Instance.Resolve<IMachineKeyProvider>().GlobalMachineKey, sent.GetProperty("machine_code").GetString());
            var values = sent.GetProperty("events")[0].GetProperty("values_array").EnumerateArray()
                .ToDictionary(v => v.GetProperty("param_name").GetString(), v => v.GetProperty("value").GetString());
            Assert.Equal("1", values["sc_trg_tp"]);
            Assert.Equal(((int)ETargetsDiscovererTypeRequest.Workgroup).ToString(), values["sc_tg"]);
            Assert.Equal("1", values["sc_tp"]);
            Assert.Equal("7", values["pc_cc"]);
            Assert.True(Guid.TryParse(values["aid"], out _));
            Assert.False(values.ContainsKey("sid"));

            _composition.Resolve<ICmcWebApiProvider>().SetBaseUri(new Uri("http://127.0.0.1:1/"));
            client.ApplicationClosed(new ApplicationClosedRequest { SId = "session" });
        }
    }
}
