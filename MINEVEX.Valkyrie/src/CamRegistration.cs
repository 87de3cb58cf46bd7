/*
 * Holds a license id, user name and password that are fixed at construction, and reports whether
 * all three are blank.
 */
using System;

namespace MINEVEX.Valkyrie
{
    public class CamRegistration
    {
        public CamRegistration(string licenseId, string userName, string password)
        {
            LicenseId = licenseId;
            UserName = userName;
            Password = password;
        }

        public string LicenseId { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }

        /// <summary>
        /// True only if every value is null, empty or whitespace; any single filled value makes it
        /// false.
        /// </summary>
        public bool IsEmpty
        {
            get { return String.IsNullOrWhiteSpace(LicenseId) && String.IsNullOrWhiteSpace(UserName) && String.IsNullOrWhiteSpace(Password); }
        }
    }
}
