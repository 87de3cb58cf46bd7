using System.Reflection;
using System.Resources;

namespace MINEVEX.DeploymentCore.Messages
{
    /// <summary>
    /// A resource manager that also hands out its entries as ResourceText of a message source.
    /// </summary>
    public class ExtendedResourceManager : ResourceManager
    {
        public ExtendedResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }

        public ResourceText GetResourceText(string sourceName, string resourceId)
        {
            return new ResourceText(sourceName, resourceId, this);
        }
    }
}
