/*
 * Declares a WMI scan operation whose results are held in a concurrent dictionary keyed by Guid.
 */
using System;
using System.Collections.Concurrent;
using MINEVEX.Common;
using MINEVEX.Core.Descent.Wmi;
using MINEVEX.DeploymentCore.Descent;

namespace MINEVEX.Core.Descent
{
    public interface IWmiScanOperationContext : IDescentQueryResult, IChangeTrackingListener, IDescentResult
    {
        ConcurrentDictionary<Guid, WmiScanResult> ScanResults { get; }
    }
}
