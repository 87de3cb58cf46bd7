/*
 * Registers Valkyrie's services with the composition helper, so that IValkyrieClient resolves to
 * one shared ValkyrieClient instance.
 */
namespace MINEVEX.Valkyrie.DependencyLocator
{
    #region using

    using MINEVEX.Common;

    #endregion using

    /// <summary>
    ///     Describes a dependency locator for Valkyrie.
    /// </summary>
    public class DependencyLocator : IDependencyLocatorModule
    {
        #region IDependencyLocatorModule Members

        /// <summary>
        /// Called with the helper during composition, and adds a single singleton mapping.
        /// </summary>
        public void RegisterDependencies(ICompositionHelper resolver)
        {
            // Integration services
            resolver.RegisterSingleton<IValkyrieClient, ValkyrieClient>();
        }

        #endregion
    }
}
