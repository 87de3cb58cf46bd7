using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Properties;

namespace MINEVEX.Core
{
    /// <summary>
    /// Asks the file lookup service (FLS) for the verdicts of SHA-1 hashes.
    /// Wire format, the same over UDP and TCP: the request is UTF-8 text, the line "0" (request
    /// type 0) and then one hash a line; the answer is one line a hash, "sha1 verdict", the
    /// verdict a FlsVerdict number. A request that does not fit one datagram (1400 bytes), or
    /// that UDP leaves unanswered for 2 seconds, goes over TCP: the request, the end of sending,
    /// and the answer up to the end of the connection.
    /// </summary>
    public class FlsApiProvider : IFlsApiProvider
    {
        private const int MaxDatagramBytes = 1400;
        private static readonly TimeSpan UdpTimeout = TimeSpan.FromSeconds(2);

        private int _udpPort = 5081;
        private int _tcpPort = 5081;

        public void UpdateFlsPorts(int udpPort, int tcpPort)
        {
            _udpPort = udpPort;
            _tcpPort = tcpPort;
        }

        public IFlsResponse RequestType0(string[] hash)
        {
            var request = Encoding.UTF8.GetBytes("0\n" + string.Join("\n", hash));
            var answer = (request.Length <= MaxDatagramBytes ? AskUdp(request) : null) ?? AskTcp(request);
            return FlsResponse.Parse(hash, answer);
        }

        private string AskUdp(byte[] request)
        {
            using (var udp = new UdpClient(AddressFamily.InterNetwork))
            {
                udp.Client.ReceiveTimeout = (int)UdpTimeout.TotalMilliseconds;
                udp.Send(request, request.Length, Settings.Default.flsHost, _udpPort);
                try
                {
                    IPEndPoint from = null;
                    return Encoding.UTF8.GetString(udp.Receive(ref from));
                }
                catch (SocketException)
                {
                    return null;
                }
            }
        }

        private string AskTcp(byte[] request)
        {
            using (var tcp = new TcpClient(AddressFamily.InterNetwork))
            {
                tcp.Connect(Settings.Default.flsHost, _tcpPort);
                var stream = tcp.GetStream();
                stream.Write(request, 0, request.Length);
                tcp.Client.Shutdown(SocketShutdown.Send);
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }

    public class FlsResult : IFlsResult
    {
        public FlsResult(string sha1, CloudVerdict cloud)
        {
            Sha1 = sha1;
            Cloud = cloud;
        }

        public string Sha1 { get; }
        public CloudVerdict Cloud { get; set; }
    }

    /// <summary>
    /// The answered hashes with their verdicts; a hash answered Error, or not at all, failed.
    /// </summary>
    public class FlsResponse : IFlsResponse
    {
        private readonly IFlsResult[] _analyzed;
        private readonly string[] _failed;

        private FlsResponse(IFlsResult[] analyzed, string[] failed)
        {
            _analyzed = analyzed;
            _failed = failed;
        }

        public IFlsResult[] GetAnalyzed() => _analyzed;

        public string[] GetFailedToAnalyzeHashes() => _failed;

        internal static FlsResponse Parse(string[] asked, string answer)
        {
            var verdicts = new Dictionary<string, FlsVerdict>(StringComparer.OrdinalIgnoreCase);
            foreach (var line in answer.Split('\n'))
            {
                var parts = line.Trim().Split(' ');
                if (parts.Length == 2 && Enum.TryParse(parts[1], out FlsVerdict verdict) && Enum.IsDefined(typeof(FlsVerdict), verdict))
                {
                    verdicts[parts[0]] = verdict;
                }
            }
            var analyzed = asked.Where(h => verdicts.TryGetValue(h, out var v) && v != FlsVerdict.Error)
                .Select(h => (IFlsResult)new FlsResult(h, ToCloud(verdicts[h]))).ToArray();
            return new FlsResponse(analyzed, asked.Where(h => !verdicts.TryGetValue(h, out var v) || v == FlsVerdict.Error).ToArray());
        }

        private static CloudVerdict ToCloud(FlsVerdict verdict)
        {
            switch (verdict)
            {
                case FlsVerdict.Safe: return CloudVerdict.Safe;
                case FlsVerdict.Malicious: return CloudVerdict.Malware;
                case FlsVerdict.DoesntExist: return CloudVerdict.FirstSeen;
                default: return CloudVerdict.Unknown;
            }
        }
    }
}
