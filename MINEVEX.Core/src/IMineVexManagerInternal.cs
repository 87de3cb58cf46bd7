/*
 * Exposes internal manager state that report building reads: the Valkyrie and FLS lookup operation
 * ids, the most recent APT scan context, and Valkyrie analysis results keyed by string, alongside
 * the public manager contract and disposal.
 */
using System;
using System.Collections.Concurrent;
using MINEVEX.Common;
using MINEVEX.Core.Descent;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.Deployment;
using MINEVEX.Valkyrie;

namespace MINEVEX.Core
{
    internal interface IMineVexManagerInternal : IMineVexManager, IDisposable
    {
        Guid ValkyrieOperationUid { get; }
        Guid FlsLookupOperationUid { get; }
        IAptScanOperationContext LastAptScanOperationContext { get; }
        ConcurrentDictionary<string, FileResult> ValkyrieAnalysisResult { get; }
    }
}
