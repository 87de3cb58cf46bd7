using System.Xml.Serialization;

namespace MINEVEX.Core.Descent.Apt
{
    /// <summary>
    /// Describes OS architecture.
    /// </summary>
    public enum OsPlatform
    {
        /// <summary>
        /// The numeric values equal the bit width and match the XML tokens, so casts give 64 or 32.
        /// </summary>
        [XmlEnum("64")]
        X64 = 64,

        [XmlEnum("32")]
        X86 = 32,
    }
}
