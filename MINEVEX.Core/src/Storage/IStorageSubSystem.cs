/*
 * Persists Apt scan data. It saves or updates an operation context and saves one computer's result
 * under an operation id. It also updates an operation's stored verdicts from verdicts keyed by
 * string, tagged with their source. The alias fixes CloudVerdict to the Apt enum.
 */
using System;
using System.Collections.Generic;
using MINEVEX.Core.Descent;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DAL.Enums;
using CloudVerdict = MINEVEX.Core.Descent.Apt.CloudVerdict;

namespace MINEVEX.Core.Storage
{
    public interface IStorageSubSystem
    {
        void SaveOperationContext(IAptScanOperationContext aptScanner);

        void UpdateScanResults(IAptScanOperationContext scanOperationContext);

        void SaveScanResults(Guid operationUid, IAptScanResult scanResult);

        void UpdateVerdictForOperation(
            Guid operationUid, 
            Dictionary<string, CloudVerdict> resultsWithoutErrors, 
            VerdictSource verdictSource);
    }
}
