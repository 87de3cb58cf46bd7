using System;
using MINEVEX.Common;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// Asynchronous only; a callback is optional and defaults to null.
    /// </summary>
    public interface IWorkgroupObserver : IService
    {
        IAsyncResult BeginSearch ( string path, Action<IComputer[]> foundComputersAction, AsyncCallback callback = null );

        void EndSearch ( IAsyncResult result );
    }
}
