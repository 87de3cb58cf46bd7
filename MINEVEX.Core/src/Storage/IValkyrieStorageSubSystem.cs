/*
 * Persists Valkyrie scans. SaveValkyrieScan stores an operation's api key and scan id and returns
 * an int. The other methods take an int scanId to save or update results, finish, fail or cancel
 * the scan, plus UpdateEmails for addresses.
 */
using System;
using MINEVEX.Core.Valkyrie;

namespace MINEVEX.Core.Storage
{
    public interface IValkyrieStorageSubSystem
    {
        /// <summary>Saves running valkyrie operation ApyKey to database.</summary>
        int SaveValkyrieScan(Guid operationUid, string apiKey, string scanId);
        void SaveValkyrieResults(int scanId, IValkyrieAnalysisResult[] valkyrieResults);
        void TryFinishValkyrieScan(int scanId, bool isCancelled);
        void TryFinishComputersValkyrieScan(int scanId);
        void FailValkyrieScan(int scanId, bool isCancelled);
        void SaveOrUpdateValkyrieResult(int scanId, IValkyrieAnalysisResult[] valkyrieResults);
        void UpdateEmails(string[] emails);
    }
}
