using System;
using System.Collections.ObjectModel;
using MINEVEX.DAL.Storage.DTO;

namespace UFH.Application.Models
{
    /// <summary>
    /// A row of the results: a computer with its files under it, or a file. Its members are the
    /// columns the lists and the details window show.
    /// </summary>
    public interface IThreatInfoItem
    {
        bool IsComputer { get; }
        string Name { get; }
        string Path { get; }
        string Sha1 { get; }
        string Verdict { get; }
        ScanStatus Status { get; }
    }

    public class ThreatInfoItem : DomainObject, IThreatInfoItem
    {
        public bool IsComputer { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Sha1 { get; set; }
        public string Verdict { get; set; }
        public MINEVEX.Core.FinalVerdict FinalVerdict { get; set; }
        public ScanStatus Status { get; set; }
        public Guid TargetUid { get; set; }
        public ObservableCollection<IThreatInfoItem> Items { get; } = new ObservableCollection<IThreatInfoItem>();

        public override string ToString() => Name;
    }

    /// <summary>
    /// A scan kept in the database, as the list of previous scans shows it.
    /// </summary>
    public interface IScanOperation
    {
        Guid OperationUid { get; }
        DateTime Started { get; }
        string SourceDescription { get; }
        int ComputersScanned { get; }
        int FilesScanned { get; }
        int MaliciousCount { get; }
        int UnknownsCount { get; }
        string ValkyrieDetailsLink { get; }
    }

    public class ScanOperation : IScanOperation
    {
        public ScanOperation(IAptScanOperationDTO operation, string valkyrieDetailsLink)
        {
            OperationUid = operation.OperationUid;
            Started = operation.Started;
            SourceDescription = operation.DiscovererDescription;
            ComputersScanned = operation.ComputersScanned;
            FilesScanned = operation.FilesScanned;
            MaliciousCount = operation.MaliciousCount;
            UnknownsCount = operation.UnknownsCount;
            ValkyrieDetailsLink = valkyrieDetailsLink;
        }

        public Guid OperationUid { get; }
        public DateTime Started { get; }
        public string SourceDescription { get; }
        public int ComputersScanned { get; }
        public int FilesScanned { get; }
        public int MaliciousCount { get; }
        public int UnknownsCount { get; }
        public string ValkyrieDetailsLink { get; }
    }
}
