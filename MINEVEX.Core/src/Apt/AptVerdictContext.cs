/*
 * Holds a file's cloud verdict keyed by its SHA-1 and records in UTC when the verdict last
 * changed. Equality and hashing use the hash string alone, compared case-insensitively, so
 * instances with different verdicts for the same file count as equal.
 */
using System;
using MINEVEX.Core.Descent.Apt;

namespace MINEVEX.Core.Apt
{
    public class AptVerdictContext: IAptVerdictContext
    {
        private CloudVerdict _cloud;

        public string Sha1 { get; }

        public CloudVerdict Cloud
        {
            get
            {
                return _cloud;
            }
            set
            {
                // The time moves only on a real change. Assigning the same verdict again keeps the
                // earlier ModifiedDateTime.
                if (_cloud != value)
                {
                    _cloud = value;
                    ModifiedDateTime = DateTime.UtcNow;
                }
            }
        }
        public DateTime ModifiedDateTime { get; private set; }

        public AptVerdictContext(string sha1, CloudVerdict flsVerdict)
        {
            Sha1 = sha1;
            Cloud = flsVerdict;
            ModifiedDateTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Used by Clone. The chained constructor stamps the current time first, and this body then
        /// puts back the copied time.
        /// </summary>
        private AptVerdictContext(string sha1, CloudVerdict flsVerdict, DateTime modified) : this(sha1, flsVerdict)
        {
            ModifiedDateTime = modified;
        }

        public IAptVerdictContext Clone()
        {
            return new AptVerdictContext(Sha1, Cloud, ModifiedDateTime);
        }

        public override int GetHashCode()
        {
            // Matches Equals: "ABC1" and "abc1" give the same hash, and the verdict is ignored.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Sha1);
        }

        public override bool Equals(object obj)
        {
            var aptVerdictContext = obj as AptVerdictContext;
            // Any object that is not an AptVerdictContext is unequal.
            return aptVerdictContext != null && aptVerdictContext.Sha1.Equals(Sha1, StringComparison.OrdinalIgnoreCase);
        }
    }
}
