using System;
using System.ComponentModel;

namespace MINEVEX.Core.Valkyrie
{
    public class AnalyzeCompletedEventArgs : AsyncCompletedEventArgs
    {
        public AnalyzeCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
        }
    }

    /// <summary>
    /// The cloud scan has started under this key and scan id.
    /// </summary>
    public class ValkyrieAnalyzeStartedEventArgs : EventArgs
    {
        public ValkyrieAnalyzeStartedEventArgs(string apiKey, string scanId)
        {
            ApiKey = apiKey;
            ScanId = scanId;
        }

        public string ApiKey { get; }
        public string ScanId { get; }
    }

    public class ValkyrieAnalyseOperationContext
    {
        public string AnalysisId { get; set; }
        public string HashSha1 { get; set; }
        public IValkyrieFileInfo ValkyrieFileInfo { get; set; }
    }

    /// <summary>
    /// The account given to read the files with is not valid.
    /// </summary>
    public class InvalidUserNameException : Exception
    {
        public InvalidUserNameException(string message) : base(message)
        {
        }
    }

    public class CamRegistration : ICamRegistration
    {
        public CamRegistration(string licenseId, string userName, string password)
        {
            LicenseId = licenseId;
            UserName = userName;
            Password = password;
        }

        public string LicenseId { get; }
        public string UserName { get; }
        public string Password { get; }

        /// <summary>
        /// True only when the licence ID, user name and password are all blank.
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(LicenseId) && string.IsNullOrWhiteSpace(UserName) && string.IsNullOrWhiteSpace(Password);
    }
}
