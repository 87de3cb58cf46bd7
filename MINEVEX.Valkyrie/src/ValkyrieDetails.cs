/*
 * Describes a file to analyze by its path, host address, SHA-1, size and verdicts, and builds UNC
 * paths to reach it. The file also defines the cloud and Valkyrie verdict enums and an exception
 * for failed registration. File records are equal when their SHA-1 values match, so the same
 * content seen on two machines counts as one record.
 */
namespace MINEVEX.Valkyrie
{
    #region using

    using System;
    using System.Net;
    using Common;
    using System.Diagnostics;
    using global::Valkyrie.WebApiProvider.Contracts;

    #endregion using

    public class ValkyrieFileInfo
    {
        public ValkyrieFileInfo()
        {
            // A new record stays Pending until a verdict is known.
            this.PreviousValkyrieVerdict = ValkyrieVerdict.Pending;
        }

        /// <summary>
        /// Returns a path already in UNC form as is, and otherwise prefixes the host address; for
        /// example, Path C:\a.exe with Ip X gives \\X\C:\a.exe.
        /// </summary>
        public string GetFullPath()
        {
            if (this.Path.StartsWith(@"\\"))
            {
                return this.Path;
            }

            return string.Format(@"\\{0}\{1}", this.Ip, this.Path);
        }

        /// <summary>
        /// Unlike GetFullPath, this method swaps ':' for '$' to reach the administrative drive
        /// share and uses the resolved host name; for example, C:\a.exe on host H gives
        /// \\H\C$\a.exe.
        /// </summary>
        public string GetNetworkPath()
        {
            if (this.Path.StartsWith(@"\\"))
            {
                return this.Path.Replace(":", "$");
            }

            return string.Format(@"\\{0}\{1}", this.GetMachineName(), this.Path.Replace(":", "$"));
        }

        public override int GetHashCode()
        {
            return this.Sha1.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var x = obj as ValkyrieFileInfo;

            return x != null && x.Sha1 == this.Sha1;
        }

        /// <summary>
        /// Resolves the host name through DNS. On any failure it logs two warnings and falls back
        /// to the raw Ip, so callers always get a name.
        /// </summary>
        public string GetMachineName()
        {
            var machineName = string.Empty;

            try 
            {
                machineName = Dns.GetHostEntry(this.Ip).HostName;
            }
            catch (Exception ex) 
            {
                LogHelper.Trace(TraceEventType.Warning, TraceCategory.DataAccess, string.Format("{0} occurred during getting host name for {1}", ex.GetType(), Ip));
                LogHelper.Trace(TraceEventType.Warning, TraceCategory.DataAccess, ex.ToString());

                machineName = Ip;
            }

            return machineName;
        }

        public string Path { get; set; }

        public string Sha1 { get; set; }

        public string Ip { get; set; }

        public CloudVerdict FlsCloud { get; set; }

        public ValkyrieVerdict PreviousValkyrieVerdict { get; set; }

        public long Size { get; set; }

        public bool IsLocalComputer { get; set; }
    }

    public enum CloudVerdict
    {
        Safe = 0,
        Unknown,   
        Malware, 
        FirstSeen,
        /// <summary>
        /// These explicit values match the implicit sequence, in which Safe is 0 and FirstSeen is
        /// 3.
        /// </summary>
        FailedToAnalyze = 4,
        NoVerdict = 5
    };

    public enum ValkyrieVerdict
    {
        Clean = 0,
        [System.ComponentModel.Description("No Threat Found")]
        Undetected,
        [System.ComponentModel.Description("In Analysis")]
        FirstSeen,
        Malware,
        [System.ComponentModel.Description("Potentially Unwanted Application")]
        PotentiallyUnwantedApplication,
        [System.ComponentModel.Description("Not Analyzed")]
        NotAnalyzed,
        /// <summary>
        /// Shares its description with FirstSeen, so both values display as In Analysis.
        /// </summary>
        [System.ComponentModel.Description("In Analysis")]
        Pending,
        [System.ComponentModel.Description("Lookup in Progress")]
        PendingFls,
    };

    public class ValkyrieRegistrationFailedException : Exception
    {
        public RegisterWithResponse Response { get; private set; }

        public override string Message
        {
            // Uses the server's description only when a response exists and has a nonzero return
            // code. Otherwise it reports a connection failure.
            get { return Response != null && Response.ReturnCode != 0 ? Response.ResultDescription : "Could not connect to Valkyrie Server."; }
        }

        public ValkyrieRegistrationFailedException(RegisterWithResponse response)
        {
            Response = response;
        }
    }
}
