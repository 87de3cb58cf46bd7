// Stand-in for the file lookup service (FLS) on UDP and TCP. A request is UTF-8 text: the line "0"
// (request type 0), then one SHA-1 a line. The answer is a line a hash, "sha1 verdict", with the
// verdict as the client's FlsVerdict numbers: 0 doesn't exist, 1 safe, 2 malicious, 3 unknown,
// 4 error. Verdicts come from the hash list (Clean safe; Malware and potentially unwanted
// malicious; Undetected unknown); a hash not on it doesn't exist, and a malformed one is an error.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Valkyrie.WebApiProvider.Enums;

public sealed class FlsService : IDisposable
{
    private readonly HashList _hashes;
    private readonly UdpClient _udp;
    private readonly TcpListener _tcp;

    public FlsService(HashList hashes, int udpPort, int tcpPort)
    {
        _hashes = hashes;
        _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort));
        _tcp = new TcpListener(IPAddress.Loopback, tcpPort);
        _tcp.Start();
        Task.Run(ServeUdp);
        Task.Run(ServeTcp);
    }

    public int UdpRequests;
    public int TcpRequests;

    public int UdpPort => ((IPEndPoint)_udp.Client.LocalEndPoint).Port;
    public int TcpPort => ((IPEndPoint)_tcp.LocalEndpoint).Port;

    public string Answer(string request)
    {
        var lines = request.Split('\n').Select(l => l.Trim()).ToArray();
        if (lines.FirstOrDefault() != "0")
            return string.Empty;
        return string.Join("\n", lines.Skip(1).Where(h => h.Length > 0).Select(h => h + " " + Verdict(h)));
    }

    private int Verdict(string sha1)
    {
        if (!Regex.IsMatch(sha1, "^[0-9a-fA-F]{40}$"))
            return 4;
        if (!_hashes.TryGet(sha1, out var verdict))
            return 0;
        return verdict == ValkyrieVerdict.Clean ? 1 : verdict == ValkyrieVerdict.Undetected ? 3 : 2;
    }

    private async Task ServeUdp()
    {
        while (true)
        {
            UdpReceiveResult request;
            try
            {
                request = await _udp.ReceiveAsync();
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            Interlocked.Increment(ref UdpRequests);
            var answer = Encoding.UTF8.GetBytes(Answer(Encoding.UTF8.GetString(request.Buffer)));
            await _udp.SendAsync(answer, answer.Length, request.RemoteEndPoint);
        }
    }

    private async Task ServeTcp()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await _tcp.AcceptTcpClientAsync();
            }
            catch (Exception e) when (e is ObjectDisposedException || e is SocketException)
            {
                return;
            }
            using (client)
            using (var stream = client.GetStream())
            {
                Interlocked.Increment(ref TcpRequests);
                var request = await new StreamReader(stream, Encoding.UTF8).ReadToEndAsync();
                var answer = Encoding.UTF8.GetBytes(Answer(request));
                await stream.WriteAsync(answer, 0, answer.Length);
            }
        }
    }

    public void Dispose()
    {
        _udp.Dispose();
        _tcp.Stop();
    }
}
