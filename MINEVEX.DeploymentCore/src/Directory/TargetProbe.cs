using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;

namespace MINEVEX.DeploymentCore.Directory
{
    /// <summary>
    /// Completes a found computer: its address or name from DNS, whether it answers a ping, and
    /// whether it is this computer.
    /// </summary>
    internal static class TargetProbe
    {
        private const int PingTimeoutMs = 1000;

        public static DeploymentTarget Probe(DeploymentTarget target)
        {
            if (target.IPAddress == null)
            {
                var address = SafeResolve(target.DnsName ?? target.Name);
                target.IPAddress = address?.ToString();
            }
            else if (target.DnsName == null)
            {
                try
                {
                    target.DnsName = Dns.GetHostEntry(target.IPAddress).HostName;
                }
                catch (SocketException)
                {
                }
            }
            target.Name = target.Name ?? target.DnsName ?? target.IPAddress;
            if (target.IPAddress != null)
            {
                var ip = IPAddress.Parse(target.IPAddress);
                target.IsLocalComputer = IPAddress.IsLoopback(ip) || Dns.GetHostAddresses(Dns.GetHostName()).Contains(ip);
                target.IsOnline = target.IsLocalComputer || Answers(ip);
            }
            target.Status = target.IsOnline ? TargetStatus.AcceptableOnline : TargetStatus.AcceptableOffline;
            return target;
        }

        private static IPAddress SafeResolve(string name)
        {
            try
            {
                return Dns.GetHostAddresses(name).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            }
            catch (SocketException)
            {
                return null;
            }
        }

        private static bool Answers(IPAddress ip)
        {
            try
            {
                using (var ping = new Ping())
                {
                    return ping.Send(ip, PingTimeoutMs).Status == IPStatus.Success;
                }
            }
            catch (PingException)
            {
                return false;
            }
        }
    }
}
