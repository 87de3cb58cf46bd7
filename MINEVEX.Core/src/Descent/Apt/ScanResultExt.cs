/*
 * Extension helpers that group cloud verdicts and turn modules into report entries.
 * IsLookupInProgress is true for FailedToAnalyze or NoVerdict, and IsUnknown for Unknown or
 * FirstSeen. MapToBusiness builds one DetailedBadFile per module for a scanned target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Core.Reports;

namespace MINEVEX.Core.Descent.Apt
{
    public static class ScanResultExt
    {
        public static bool IsLookupInProgress(this CloudVerdict verdict)
        {
            return verdict == CloudVerdict.FailedToAnalyze || verdict == CloudVerdict.NoVerdict;
        }

        public static bool IsUnknown(this CloudVerdict verdict)
        {
            return verdict == CloudVerdict.Unknown || verdict == CloudVerdict.FirstSeen;
        }

        public static DetailedBadFile[] MapToBusiness(this IEnumerable<IModule> files, ScannedTarget scannedTarget)
        {
            if(files == null)
                return new DetailedBadFile[0];
            
            // Modules whose Sha1 begins with forty zero characters are left out; a null sequence
            // yields an empty array.
            var badFiles = files
                .Where(module => !module.Sha1.StartsWith("0000000000000000000000000000000000000000"))
                .Select(module => new DetailedBadFile(module, scannedTarget));

            return badFiles.ToArray();
        }
    }
}
