using System.Collections.Generic;
using System.Linq;
using MINEVEX.Common;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Descent;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Facade.Descent.Commands;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;
using MINEVEX.DeploymentCore.Properties;
using Xunit;

namespace MINEVEX.Tests
{
    public class DeploymentCoreTests
    {
        private sealed class Browser : INetworkBrowser
        {
            public NetworkComputersResult GetNetworkComputers(ServerType serverType, string domain) =>
                new NetworkComputersResult { Result = NetServerEnumResults.NERR_Success, Computers = domain == "WORKGROUP" ? new[] { "localhost" } : new string[0] };
        }

        private static string[] Addresses(BaseEndpointAddress address) =>
            Composition.Instance.Resolve<IIPSelectionStrategyProvider>().GetStrategy(address).GetIPs().Select(ip => ip.ToString()).ToArray();

        [Fact]
        public void AddressesExpandAndTheDiscovererFindsThisComputer()
        {
            Assert.Equal(new[] { "10.0.0.254", "10.0.0.255", "10.0.1.0" }, Addresses(new IPRangeAddress { StartAddress = "10.0.0.254", EndAddress = "10.0.1.0" }));
            Assert.Equal(new[] { "192.168.5.1", "192.168.5.2" }, Addresses(new SubnetAddress { IPAddress = "192.168.5.3", SubnetMask = "255.255.255.252" }));
            Assert.Equal(new[] { "192.168.5.3" }, Addresses(new SubnetAddress { IPAddress = "192.168.5.3", SubnetMask = "255.255.255.255" }));
            Assert.Empty(Addresses(new IPRangeAddress { StartAddress = "10.0.0.2", EndAddress = "10.0.0.1" }));

            var addresses = new EndpointAddressCollection { new SingleIPAddress { IPAddress = "127.0.0.1" } };
            var found = Composition.Instance.Resolve<ITargetsManager>().GetIpAddressDiscoverer(addresses).DiscoverAwaitable().Result;

            Assert.Null(found.Error);
            var target = Assert.Single(found.Targets);
            Assert.Equal("127.0.0.1", target.IPAddress);
            Assert.True(target.IsOnline);
            Assert.True(target.IsLocalComputer);
            Assert.Equal("localhost", target.Name);

            // A line whose mask is no mask ("/30" read as 0.0.0.30) is refused, not expanded.
            var refused = new EndpointAddressCollection { new SubnetAddress { IPAddress = "127.0.0.4", SubnetMask = "0.0.0.30" } };
            Assert.Contains("InvalidSubnetMask: 127.0.0.4/0.0.0.30", Composition.Instance.Resolve<ITargetsManager>().GetIpAddressDiscoverer(refused).DiscoverAwaitable().Result.Error.Message);
        }

        [Fact]
        public void AWorkgroupsComputersAreFoundThroughTheObserver()
        {
            var browser = new Browser();
            var discoverer = new TargetsManager(new WorkgroupObserver(browser), browser, null).GetWorkgroupDiscoverer("WORKGROUP");

            var target = Assert.Single(discoverer.Discover());
            Assert.Equal("localhost", target.Name);
            Assert.Equal("127.0.0.1", target.IPAddress);
            Assert.True(target.IsOnline);
            Assert.Empty(new TargetsManager(new WorkgroupObserver(browser), browser, null).GetWorkgroupDiscoverer("OTHER").Discover());
        }
    }
}
