/*
 * Defines the XML shape of a per-computer Apt report and the helpers that present its entries.
 * AptReport is the root: it holds the Computer element plus arrays of modules, processes, drivers
 * and autoruns. Processes, drivers and autoruns point at modules by string id through
 * ModuleRefBase instead of repeating their details. Module carries file details and a cloud
 * verdict, and adds display-only properties that XmlIgnore keeps out of the serialized form: local
 * times, parsed attributes, size text, age text from FileAgeFormatter, and verdict groupings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using MINEVEX.Common;
using MINEVEX.Core.Properties;
using MINEVEX.DeploymentCore;

namespace MINEVEX.Core.Descent.Apt
{
    [XmlRoot("AptReport")]
    public class AptReport
    {
        [XmlElement("Computer")]
        public Computer Computer { get; set; }

        [XmlArray("Modules")]
        [XmlArrayItem("Module")]
        public Module[] Modules { get; set; }

        [XmlArray("Processes")]
        [XmlArrayItem("Process")]
        public Process[] Processes { get; set; }

        [XmlArray("Drivers")]
        [XmlArrayItem("Driver")]
        public Driver[] Drivers { get; set; }

        [XmlArray("Autoruns")]
        [XmlArrayItem("Autorun")]
        public Autorun[] Autoruns { get; set; }
    }

    public class FileAgeFormatter
    {
        /// <summary>
        /// These three arrays are parallel: index 0 is the year unit and index 1 the month unit,
        /// and GetAge walks them in that order, largest unit first. Referring to constants declared
        /// further down works because constants are compile-time values.
        /// </summary>
        private static readonly int[] intervalsInDays = {DaysInYear, DaysInMonth};
        private static readonly string[] oneCount = { OneYear, OneMonth };
        private static readonly string[] moreThanOneCount = { MoreThanOneYear, MoreThanOneMonth };

        private const int DaysInYear = 365;
        private const int DaysInMonth = 30;
        private const string OneDay = "Day";
        private const string OneMonth = "Month";
        private const string OneYear = "Year";
        private const string MoreThanOneDay = "Days";
        private const string MoreThanOneMonth = "Months";
        private const string MoreThanOneYear = "Years";
        private const string OneHour = "Hour";
        private const string MoreThanOneHour = "Hours";
        private const string SpaceCharacter = " ";

        /// <summary>
        /// Turns the time since fileCreation into text such as "5 Hours", "1 Year" or "1 Year 1
        /// Month 5 Days". The span is measured against UtcNow, so fileCreation is compared as a UTC
        /// time; a creation time in the future gives an empty string.
        /// </summary>
        public static string GetAge(DateTime fileCreation, bool shortDate = true)
        {
            string result = string.Empty;
            var span = DateTime.UtcNow - fileCreation;
            int daysCount = span.Days;

            if (span.TotalMilliseconds < 0)
                return string.Empty;// error case

            // Under one whole day the age is given in whole hours, e.g. 5.7 hours gives "5 Hours";
            // under one hour Formatter receives 0 and the result is empty.
            if (daysCount == 0)          
                return Formatter((int)span.TotalHours, OneHour, MoreThanOneHour);


            // Each pass takes whole units out of the remaining days, e.g. 400 days: 400/365 is 1
            // year leaving 35, then 35/30 is 1 month leaving 5. With 365-day years and 30-day
            // months the split is approximate.
            for (int i = 0; i < intervalsInDays.Length; i++)
            {
                int interval = intervalsInDays[i];
                int count = daysCount / interval;
                daysCount = daysCount % interval;

                if (count <= 0)                
                    continue;
                

                // A space follows the unit only when days remain, e.g. 365 days gives "1 Year"
                // with no trailing space, while 400 days gives "1 Year " at this point.
                result = result + Formatter(count, oneCount[i], moreThanOneCount[i]) + (daysCount > 0 ? SpaceCharacter : string.Empty);
              
                // With shortDate the first nonzero unit is the whole answer, so 400 days returns
                // "1 Year " with its trailing space; ages under 30 days fall through to the day
                // count below.
                if (shortDate)
                    return result;
            }
            // Leftover days come last; when none remain Formatter adds nothing, so 365 days with
            // shortDate false gives "1 Year".
            result = result + Formatter(daysCount, OneDay, MoreThanOneDay);
            return result;
        }

        /// <summary>
        /// Returns an empty string for 0, the plural word for more than one and the singular word
        /// for exactly one; a negative count reaches the ArgumentException.
        /// </summary>
        private static string Formatter(int count, string stringForOneCount, string stringForMoreThanOne)
        {

            if (count == 0)                
                return string.Empty;
            

            if (count > 1)
                return string.Format("{0} {1}", count, stringForMoreThanOne);

            if (count == 1)
                return string.Format("{0} {1}", count, stringForOneCount);

            throw new ArgumentException("Incorrect input data");
        }
    }

    [XmlType("Module")]
    public class Module : IModule, IFlsResult
    {
        [XmlAttribute("Id")]
        public string Id { get; set; }

        [XmlAttribute("Path")]
        public string Path { get; set; }

        [XmlAttribute("Cloud")]
        public CloudVerdict Cloud { get; set; }

        [XmlAttribute("CloudDate")]
        public DateTime CloudDate { get; set; }

        [XmlAttribute("Size")]
        public long Size { get; set; }

        [XmlAttribute("Attributes")]
        public string Attributes { get; set; }

        /// <summary>
        /// This is the raw serialized time. The XmlIgnore properties below expose it through
        /// ToLocalTime, while FileAge passes this raw value to GetAge, which compares it with
        /// UtcNow.
        /// </summary>
        [XmlAttribute("Created")]
        public DateTime CreatedInternal { get; set; }

        [XmlAttribute("Modified")]
        public DateTime ModifiedInternal { get; set; }

        [XmlAttribute("Accessed")]
        public DateTime AccessedInternal { get; set; }

        [XmlIgnore]
        public DateTime Created
        {
            get { return CreatedInternal.ToLocalTime(); }
        }

        [XmlIgnore]
        public DateTime Modified
        {
            get { return ModifiedInternal.ToLocalTime(); }
        }

        [XmlIgnore]
        public DateTime Accessed
        {
            get { return AccessedInternal.ToLocalTime(); }
        }

        [XmlAttribute("Sha1")]
        public string Sha1 { get; set; }

        [XmlAttribute("Signer")]
        public string Signer { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlAttribute("Copyright")]
        public string Copyright { get; set; }

        [XmlAttribute("Product")]
        public string Product { get; set; }


        [XmlIgnore]
        public FileAttributes FileAttributes
        {
            get
            {
                int value = 0;
                try
                {
                    // The Attributes text is read as hexadecimal, e.g. "20" gives 0x20,
                    // FileAttributes.Archive. A null value is read as "0", and text that fails to
                    // parse also leaves 0, so the property yields no flags instead of throwing.
                    value = Convert.ToInt32(this.Attributes??"0", 16);
                }
                catch (Exception)
                {
                    //ignored
                }

                return (FileAttributes)value;
            }
        }

        [XmlIgnore]
        public string FileSizeFormatted 
        {
            get
            {
                return SizeToString(Size);
            }
        }

        /// <summary>
        /// Prints kilobytes followed by the exact byte count. Sizes under 1024 bytes show 1 KB,
        /// e.g. 500 gives "1 KB (500 B)"; larger sizes truncate, e.g. 1536 gives "1 KB (1536 B)".
        /// </summary>
        private static string SizeToString(long size)
        {
            if (size < 1024)
                return string.Format("{0} KB ({1} B)", 1, size);

            return string.Format("{0} KB ({1} B)", (int)(size / 1024d), size);
        }

        [XmlIgnore]
        public string FileAge
        {
            get
            {
                return FileAgeFormatter.GetAge(CreatedInternal);
            }
        }

        /// <summary>
        /// IsBad is true for Malware plus the four verdicts that IsUnknownOrFailed accepts.
        /// </summary>
        [XmlIgnore]
        public bool IsBad
        {
            get
            {
                return this.Cloud == CloudVerdict.FirstSeen
                    || this.Cloud == CloudVerdict.Malware
                    || this.Cloud == CloudVerdict.Unknown
                    || this.Cloud == CloudVerdict.FailedToAnalyze
                    || this.Cloud == CloudVerdict.NoVerdict;
            }
        }

        [XmlIgnore]
        public bool IsUnknownOrFailed
        {
            get
            {
                return this.Cloud == CloudVerdict.FirstSeen
                    || this.Cloud == CloudVerdict.Unknown
                    || this.Cloud == CloudVerdict.FailedToAnalyze
                    || this.Cloud == CloudVerdict.NoVerdict;
            }
        }

        /// <summary>
        /// Modules are equal when their Sha1 values match ignoring case, so two entries for the
        /// same file at different paths compare equal; all other fields are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var fileInfo = obj as Module;
            if (fileInfo == null)
            {
                return false;
            }

            return Sha1.Equals(fileInfo.Sha1, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Case-insensitive, as Equals is.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Sha1);
        }
    }

    [XmlType("Process")]
    public class Process
    {
        [XmlAttribute("Pid")]
        public int Pid { get; set; }

        [XmlAttribute("ParentPid")]
        public int ParentPid { get; set; }

        [XmlAttribute("ModuleRefId")]
        public string ModuleId { get; set; }

        [XmlAttribute("User")]
        public string User { get; set; }

        [XmlAttribute("Created")]
        public string Created { get; set; }

        [XmlAttribute("Cmd")]
        public string CommandLine { get; set; }

        [XmlAttribute("CpuTime")]
        public string CpuTime { get; set; }

        /// <summary>
        /// Indicates the type of access token the process uses.If UAC is disabled or if the user is the built-in Administrator account or a service account, this value is $false.
        /// If the value is $true, the process is running with elevated privileges. If the value is FALSE,then the process is either running with full administrator rights(for administrator users with UAC disabled)
        /// or with standard user rights(the token is not elevated)
        /// </summary>
        [XmlAttribute("Elevated")]
        public bool Elevated { get; set; }

        /// <summary>
        /// Indicates whether UAC virtualization is enabled for the process.
        /// </summary>
        [XmlAttribute("UacVirtualization")]
        public bool UacVirtualization { get; set; }

        [XmlArray("Modules")]
        [XmlArrayItem("Module")]
        public ModuleRef[] ModuleReferences { get; set; }
    }

    [XmlType("ModuleRef")]
    public class ModuleRef : ModuleRefBase
    {
        
    }

    [XmlType("Driver")]
    public class Driver : ModuleRefBase
    {
        
    }

    [XmlType("Autorun")]
    public class Autorun : ModuleRefBase
    {
        [XmlAttribute("Scope")]
        public string Scope { get; set; }

        [XmlAttribute("Where")]
        public string Where { get; set; }
    }

    /// <summary>
    /// This is the shared base for report entries that point at a Module by string id.
    /// </summary>
    public abstract class ModuleRefBase
    {
        [XmlAttribute("ModuleRefId")]
        public string ModuleId { get; set; }
    }
}
