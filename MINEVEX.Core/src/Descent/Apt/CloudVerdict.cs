/*
 * Lists the verdicts a cloud lookup can give a file. XmlEnum names map the serialized text to
 * members, and they differ from the member names: "doesntexist" maps to FirstSeen.
 */
using System.Xml.Serialization;

namespace MINEVEX.Core.Descent.Apt
{
    public enum CloudVerdict
    {
        [XmlEnum("safe")]
        Safe,

        [XmlEnum("unknown")]
        Unknown,

        [XmlEnum("malware")]
        Malware,

        [XmlEnum("doesntexist")]
        FirstSeen,

        [XmlEnum("error")]
        FailedToAnalyze,

        [XmlEnum("servererror")]
        NoVerdict,

        /// <summary>
        /// The lookup of the file failed here.
        /// </summary>
        NotAnalyzed,

        [XmlEnum("sample")]
        Sample
    };
}
