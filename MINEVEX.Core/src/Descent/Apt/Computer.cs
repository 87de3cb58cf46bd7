/*
 * Defines the XML types for the computer section of an Apt report. Computer holds the name, SID,
 * an OperatingSystem element and a Connections array. Each Connection gives one network
 * connection's name, type and IPv4 and IPv6 addresses as plain strings.
 */
using System.Xml.Serialization;
using MINEVEX.DeploymentCore;
using MINEVEX.DeploymentCore.Directory;

namespace MINEVEX.Core.Descent.Apt
{
    [XmlType("Computer")]
    public class Computer
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("SID")]
        public string Sid { get; set; }

        [XmlElement("OperatingSystem")]
        public OperatingSystem Os { get; set; }

        [XmlArray("Connections")]
        [XmlArrayItem("Connection")]
        public Connection[] Connections { get; set; }
    }

    [XmlType("Connection")]
    public class Connection
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("IPv4")]
        public string IPv4 { get; set; }

        [XmlAttribute("IPv6")]
        public string IPv6 { get; set; }        
    }   
}
