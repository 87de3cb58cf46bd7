/*
 * Declares an FLS request for an array of hashes and an update of the UDP and TCP ports.
 */
namespace MINEVEX.Core
{
    public interface IFlsApiProvider
    {
        IFlsResponse RequestType0(string[] hash);
        void UpdateFlsPorts(int udpPort, int tcpPort);
    }
}
