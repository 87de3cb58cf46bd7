/*
 * Holds the credentials for the security cam login in one shared instance, along with SecureString
 * conversion helpers. Instance creates the object lazily. SetCredentials fills it in, either with
 * a login and password or with a license ID, and sets CanApply to show whether usable input was
 * supplied. LoginHelper reads Login, Password and Namespace from the instance it is passed and
 * turns Password back into a string through ConvertToString. Reset discards the instance, and the
 * next read of Instance starts over empty.
 */
using System.Net;
using System.Security;

namespace MINEVEX.COT.Login
{
    public sealed class SecurityCamCredentials
    {
        /// <summary>
        /// Property for login flag
        /// </summary>
        public bool CanApply { get; private set; } = true;

        /// <summary>
        /// The constructor overrides the true initializer, so a new instance always starts with
        /// CanApply false.
        /// </summary>
        private SecurityCamCredentials()
        {
            Login = null;
            Password = string.Empty.ConvertToSecureString();
            Namespace = null;
            LicenseID = null;
            CanApply = false;
        }

        /// <summary>
        /// The lock object that makes sure only one thread constructs the first instance.
        /// </summary>
        private static readonly object _syncObject = new object();

        private static SecurityCamCredentials _instance;

        public static SecurityCamCredentials Instance
        {
            get
            {
                // The check outside the lock skips locking once an instance exists. The repeated
                // check inside the lock stops a second thread that waited on it from building
                // another instance.
                if (_instance == null)
                {
                    lock (_syncObject)
                    {
                        if (_instance == null)
                        {
                            _instance = new SecurityCamCredentials();
                        }
                    }
                }
                return _instance;
            }
        }

        public static SecurityCamCredentials SetCredentials(string login, string password, string licenseId)
        {
            // Fetching Instance first creates the object if needed, and the call below then
            // updates that same object.
            var res = Instance;
            SetSecurityCamCredentials(login, password, licenseId);
            return res;
        }

        private static void SetSecurityCamCredentials(string login, string password, string licenseID = null)
        {
            var instance = Instance;
            // Login and password together take precedence and clear a license ID stored before.
            // The license ID is stored only when either of them is blank.
            if (!(string.IsNullOrWhiteSpace(login) || string.IsNullOrWhiteSpace(password)))
            {
                instance.Login = login;
                instance.Password = password.ConvertToSecureString();
                instance.LicenseID = null;
                instance.CanApply = true;
            }
            else
            {
                // Example: after ("a", "p", null), a call with ("", "", "L1") keeps Login "a" and
                // the stored password, and sets LicenseID to "L1". If the license ID is blank too,
                // only CanApply changes.
                if (!(string.IsNullOrWhiteSpace(licenseID)))
                {
                    instance.LicenseID = licenseID;
                    instance.CanApply = true;
                }
                else
                {
                    instance.CanApply = false;
                }
            }
        }

        public string Login { get; private set; }

        public SecureString Password { get; private set; }

        public string Namespace { get; private set; }

        /// <summary>
        /// Publicly settable, unlike the other credentials, so callers can change it without
        /// SetCredentials.
        /// </summary>
        public string LicenseID { get; set; }

        /// <summary>
        /// The next call to Instance builds a fresh object, with empty credentials and CanApply
        /// false.
        /// </summary>
        public static void Reset()
        {
            _instance = null;
        }
    }

    public static class SecureStringExtender
    {
        /// <param name="secureString"></param>
        public static string ConvertToString(this SecureString secureString)
        {
            // Returns null for an empty secure string, so a round trip of "" gives null rather
            // than "".
            if (secureString.Length == 0)
                return null;

            // NetworkCredential.Password turns the secure string back into a plain string.
            var credential = new NetworkCredential(string.Empty, secureString);
            return credential.Password;
        }

        /// <param name="password"></param>
        public static SecureString ConvertToSecureString(this string password)
        {
            var securePassword = new SecureString();
            // For null or empty input the result stays empty and is not made read-only.
            if (!string.IsNullOrEmpty(password))
            {
                foreach (var c in password)
                {
                    securePassword.AppendChar(c);
                }
                // After this, the secure string can no longer be changed.
                securePassword.MakeReadOnly();
            }
            return securePassword;
        }

    }
}
