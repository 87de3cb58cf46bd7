using System;

using MINEVEX.Core.Descent.Apt;

namespace MINEVEX.Application.Models
{
    /// <summary>
    /// Represents an implementation of the bad file item.
    /// </summary>
    public class BadFileItem
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is unknown file.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is unknown file; otherwise, <c>false</c>.
        /// </value>
        public bool IsUnknown
        {
            // Both the Unknown and Sample verdicts count as unknown. Since IsMalware needs
            // Malware, a file is never both unknown and malware.
            get { return Cloud == CloudVerdict.Unknown || Cloud == CloudVerdict.Sample; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is malware file.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is malware file; otherwise, <c>false</c>.
        /// </value>
        public bool IsMalware
        {
            // Any verdict other than Unknown, Sample or Malware leaves both flags false.
            get { return Cloud == CloudVerdict.Malware; }
        }

        public string Name { get; set; }

        public long Size { get; set; }

        public string FileSizeFormatted
        {
            // The display text comes from Size alone, so it changes only when Size is replaced.
            get { return SizeToString(Size); }
        }

        public string SizeSorting
        {
            // Sort key: the unit letter first, then the value within that unit.
            get { return SizeToSorting(Size); }
        }

        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        /// <value>
        /// The attributes.
        /// </value>
        public string Attributes { get; set; }

        /// <summary>
        /// Gets or sets the created.
        /// </summary>
        /// <value>
        /// The created.
        /// </value>
        public DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the modified.
        /// </summary>
        /// <value>
        /// The modified.
        /// </value>
        public DateTime Modified { get; set; }

        /// <summary>
        /// Gets or sets the accessed.
        /// </summary>
        /// <value>
        /// The accessed.
        /// </value>
        public DateTime Accessed { get; set; }

        /// <summary>
        /// Gets or sets the Sha1.
        /// </summary>
        /// <value>
        /// The Sha1.
        /// </value>
        public string Sha1 { get; set; }

        /// <summary>
        /// Gets or sets the signer.
        /// </summary>
        /// <value>
        /// The signer.
        /// </value>
        public string Signer { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the copyright.
        /// </summary>
        /// <value>
        /// The copyright.
        /// </value>
        public string Copyright { get; set; }

        /// <summary>
        /// Gets or sets the product.
        /// </summary>
        /// <value>
        /// The product.
        /// </value>
        public string Product { get; set; }

        /// <summary>
        /// Drives both IsUnknown and IsMalware.
        /// </summary>
        public CloudVerdict Cloud { get; set; }

        /// <summary>
        /// Size to a string.
        /// </summary>
        /// <param name="len"></param>
        /// <returns></returns>
        static string SizeToString(long len)
        {
            string[] sizes = { "B", "KB", "MB", "GB" };
            const int order = 1024;
            var i = 0;
            // Each step divides by 1024 in integer arithmetic and stops at GB. For example, 1536
            // gives 1, shown as "1 KB". 5,000,000 gives 4882 and then 4, shown as "4 MB".
            while (len >= order && i + 1 < sizes.Length)
            {
                i++;
                len = len / order;
            }
            // len is a long, so "0.##" never prints decimals here.
            return $"{len:0.##} {sizes[i]}";
        }

        static string SizeToSorting(long len)
        {
            // The letters rank units so that the keys order by unit before value: A for bytes, D
            // for gigabytes.
            string[] sizes = { "A", "B", "C", "D" };
            const int order = 1024;
            var i = 0;
            while (len >= order && i + 1 < sizes.Length)
            {
                i++;
                len = len / order;
            }
            // The value within a unit, divided by 1000, with three decimals. For example, 900
            // gives "A0.900" and 1536 gives "B0.001".
            return $"{sizes[i]}{len / 1000.0:0.000}";
        }
    }
}
