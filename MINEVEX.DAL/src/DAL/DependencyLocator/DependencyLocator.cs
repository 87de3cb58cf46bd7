using MINEVEX.Common;
using MINEVEX.DAL.Storage;

namespace MINEVEX.DAL.DependencyLocator
{
    public class DependencyLocator : IDependencyLocatorModule
    {
        public void RegisterDependencies(ICompositionHelper resolver)
        {
            // One lazily created storage instance is shared by every consumer.
            resolver.RegisterSingletonLazy<IEntityStorage, EntityStorage>();
        }
    }
}
