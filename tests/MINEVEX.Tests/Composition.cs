using System;
using MINEVEX.Common;

namespace MINEVEX.Tests
{
    /// <summary>
    /// Registers once per test run, in the order App.OnStartup uses, the modules that are in the
    /// build, and verifies the container.
    /// </summary>
    public static class Composition
    {
        private static readonly Lazy<ICompositionHelper> Composed = new Lazy<ICompositionHelper>(() =>
        {
            CompositionHelper.Instance.RegisterModules(new[]
            {
                typeof(MINEVEX.Common.DependencyLocator),
                typeof(MINEVEX.DeploymentCore.DependencyLocator),
                typeof(MINEVEX.DAL.DependencyLocator.DependencyLocator),
            });
            CompositionHelper.Instance.Verify();
            return CompositionHelper.Instance;
        });

        public static ICompositionHelper Instance => Composed.Value;

        /// <summary>
        /// A helper with a container of its own, for rules that must not touch the program's one.
        /// </summary>
        public static ICompositionHelper CreateIsolated()
        {
            return (ICompositionHelper)Activator.CreateInstance(typeof(CompositionHelper), nonPublic: true);
        }
    }
}
