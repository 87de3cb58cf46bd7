/*
 * Declares a disposable queue of hashes for FLS, with a cancel call, a port update and an event
 * for analyzed results.
 */
using System;
using System.Collections.Generic;
using MINEVEX.Core.FLS;

namespace MINEVEX.Core
{
    public interface IFlsManager : IDisposable
    {
        event EventHandler<FlsRequestEventArgs<IFlsResult>> FlsAnalyzed;

        void Enqueue(IEnumerable<string> hashes);

        void Cancel();

        void UpdateFlsPorts(int udpPort, int tcpPort);
    }
}
