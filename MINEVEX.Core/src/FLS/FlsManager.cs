using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using MINEVEX.Common;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.FLS;

namespace MINEVEX.Core
{
    /// <summary>
    /// Looks queued hashes up in batches, one batch at a time, and reports each batch through
    /// FlsAnalyzed; hashes whose lookup failed come back NotAnalyzed. Cancel drops the queue and
    /// the answer of the batch in flight.
    /// </summary>
    public class FlsManager : IFlsManager
    {
        private const int BatchSize = 30;

        private readonly IFlsApiProvider _provider;
        private readonly Queue<string> _queue = new Queue<string>();
        private readonly object _sync = new object();
        private bool _running;
        private int _generation;

        public FlsManager(IFlsApiProvider provider)
        {
            _provider = provider;
        }

        public event EventHandler<FlsRequestEventArgs<IFlsResult>> FlsAnalyzed;

        public void Enqueue(IEnumerable<string> hashes)
        {
            lock (_sync)
            {
                foreach (var hash in hashes)
                {
                    _queue.Enqueue(hash);
                }
                if (_running || _queue.Count == 0)
                {
                    return;
                }
                _running = true;
            }
            Task.Run(Process);
        }

        public void Cancel()
        {
            lock (_sync)
            {
                _queue.Clear();
                _generation++;
            }
        }

        public void UpdateFlsPorts(int udpPort, int tcpPort)
        {
            _provider.UpdateFlsPorts(udpPort, tcpPort);
        }

        public void Dispose()
        {
            Cancel();
        }

        private void Process()
        {
            while (true)
            {
                string[] batch;
                int generation;
                lock (_sync)
                {
                    if (_queue.Count == 0)
                    {
                        _running = false;
                        return;
                    }
                    batch = Enumerable.Range(0, Math.Min(BatchSize, _queue.Count)).Select(i => _queue.Dequeue()).ToArray();
                    generation = _generation;
                }

                IFlsResult[] results;
                Exception error = null;
                try
                {
                    var response = _provider.RequestType0(batch);
                    results = response.GetAnalyzed().Concat(response.GetFailedToAnalyzeHashes().Select(NotAnalyzed)).ToArray();
                }
                catch (Exception e)
                {
                    LogHelper.Trace(TraceEventType.Warning, TraceCategory.Scan, "FLS lookup failed: {0}", e.Message);
                    results = batch.Select(NotAnalyzed).ToArray();
                    error = e;
                }

                lock (_sync)
                {
                    if (generation != _generation)
                    {
                        continue;
                    }
                }
                FlsAnalyzed?.Invoke(this, new FlsRequestEventArgs<IFlsResult>(results, error));
            }
        }

        private static IFlsResult NotAnalyzed(string hash) => new FlsResult(hash, CloudVerdict.NotAnalyzed);
    }
}
