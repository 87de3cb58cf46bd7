using System;

namespace MINEVEX.DeploymentCore.Descent
{
    /// <summary>
    /// Found computers are handed to foundComputersAction instead of returned. EndSearch takes the
    /// IAsyncResult that BeginSearch returned.
    /// </summary>
    public interface IActiveDirectorySearcher
    {
        void Search ( string path, Action<IComputer[]> foundComputersAction );

        IAsyncResult BeginSearch ( string path, Action<IComputer[]> foundComputersAction, AsyncCallback callback );

        void EndSearch ( IAsyncResult result );
    }
}
