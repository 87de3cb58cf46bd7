using System;

[assembly: UFH.Application.Attributes.EULAVersion("1.0")]

namespace UFH.Application.Attributes
{
    /// <summary>
    /// The version of the licence agreement (EULA.pdf) the program ships; a user accepts it again
    /// when it changes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class EULAVersionAttribute : Attribute
    {
        public EULAVersionAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}
