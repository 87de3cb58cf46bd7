using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using MINEVEX.DeploymentCore.Facade.Descent.Commands;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;

namespace MINEVEX.DeploymentCore.Transport
{
    /// <summary>
    /// The addresses each kind of endpoint address stands for: a single address, every address
    /// of a range (both ends included), the host addresses of a subnet, or what a name resolves to.
    /// A subnet whose mask is no mask (its bits not one run from the left) is refused.
    /// </summary>
    public sealed class IPSelectionStrategyProvider : IIPSelectionStrategyProvider
    {
        public IIPSelectionStrategy GetStrategy(BaseEndpointAddress address)
        {
            switch (address)
            {
                case SingleIPAddress single:
                    return new IPSelectionStrategy(() => new[] { IPAddress.Parse(single.IPAddress) });
                case IPRangeAddress range:
                    return new IPSelectionStrategy(() => Range(ToNumber(range.StartAddress), ToNumber(range.EndAddress)));
                case SubnetAddress subnet:
                    return new IPSelectionStrategy(() =>
                    {
                        var mask = ToNumber(subnet.SubnetMask);
                        if ((~mask & (~mask + 1)) != 0)
                            throw new FormatException($"{InvalidityReason.InvalidSubnetMask}: {subnet.IPAddress}/{subnet.SubnetMask}");
                        var network = ToNumber(subnet.IPAddress) & mask;
                        var broadcast = network | ~mask;
                        // Masks of /31 and /32 have no network and broadcast address to leave out.
                        return broadcast - network < 2 ? Range(network, broadcast) : Range(network + 1, broadcast - 1);
                    });
                case DnsNameAddress name:
                    return new IPSelectionStrategy(() => Dns.GetHostAddresses(name.DnsName).Where(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork));
                default:
                    throw new NotSupportedException(address?.GetType().Name);
            }
        }

        private static uint ToNumber(string address)
        {
            var bytes = IPAddress.Parse(address).GetAddressBytes();
            return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
        }

        private static IEnumerable<IPAddress> Range(uint first, uint last)
        {
            for (var number = (ulong)first; number <= last; number++)
            {
                yield return new IPAddress(new[] { (byte)(number >> 24), (byte)(number >> 16), (byte)(number >> 8), (byte)number });
            }
        }

        private sealed class IPSelectionStrategy : IIPSelectionStrategy
        {
            private readonly Func<IEnumerable<IPAddress>> _addresses;

            public IPSelectionStrategy(Func<IEnumerable<IPAddress>> addresses)
            {
                _addresses = addresses;
            }

            public IEnumerable<IPAddress> GetIPs() => _addresses();
        }
    }
}
