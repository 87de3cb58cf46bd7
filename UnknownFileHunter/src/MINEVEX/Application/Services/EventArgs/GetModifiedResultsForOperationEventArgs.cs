using System;
using UFH.Application.Models;
using MINEVEX.Application.Models.Apt;
using UFH.Application.Services;

namespace MINEVEX.Application.Services.EventArgs
{
    /// <summary>
    /// Describes one change set for a scan operation: only the computers and files that changed.
    /// </summary>
    public class GetModifiedResultsForOperationEventArgs : DomainEventArgs
    {
        /// <summary>
        /// The arrays are kept by reference, not copied. A caller that refills them after raising
        /// the event changes what handlers see.
        /// </summary>
        public GetModifiedResultsForOperationEventArgs(IScanResultItem[] computerResults, IFileVerdictContext[] files, bool operationCompleted)
        {
            OperationCompleted = operationCompleted;
            Computers = computerResults;
            Files = files;
        }

        /// <summary>
        /// Indicates whether the operation has completed.
        /// </summary>
        public bool OperationCompleted { get; }


        /// <summary>
        /// Contains computers on which have occurred changes.
        /// </summary>
        public IScanResultItem[] Computers { get; }


        /// <summary>
        /// Contains files on which have occurred changes.
        /// </summary>
        public IFileVerdictContext[] Files { get; }
    }
}
