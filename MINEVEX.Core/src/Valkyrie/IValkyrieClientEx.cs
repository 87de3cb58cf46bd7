/*
 * Extends the client with a StartAnalyze overload that also takes the operation id, and a call
 * that finishes the user's scan in storage.
 */
using System;

namespace MINEVEX.Core.Valkyrie
{
    public interface IValkyrieClientEx : IValkyrieClient
    {
        void StartAnalyze(
            ICamRegistration camRegistration,
            string login,
            string password,
            int machineCount,
            System.Net.NetworkCredential proxyCredential,
            string productName,
            Guid operationUid);

        void TryFinishUsersScanOnStorage();
    }
}
