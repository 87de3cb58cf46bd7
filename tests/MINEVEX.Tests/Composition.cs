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
            RegisterModules(CompositionHelper.Instance).Verify();
            return CompositionHelper.Instance;
        });

        public static ICompositionHelper RegisterModules(ICompositionHelper helper)
        {
            helper.RegisterModules(new[]
            {
                typeof(MINEVEX.Common.DependencyLocator),
                typeof(MINEVEX.DeploymentCore.DependencyLocator),
                typeof(MINEVEX.DAL.DependencyLocator.DependencyLocator),
                typeof(MINEVEX.Core.DependencyLocator.DependencyLocator),
            });
            // The machine key comes from the disk and the registry of Windows; elsewhere the
            // tests give one.
            if (!OperatingSystem.IsWindows())
            {
                helper.AllowOverridingRegistrations(true);
                helper.RegisterSingleton<IMachineKeyProvider>(() => new MachineKey());
            }
            return helper;
        }

        public static ICompositionHelper Instance => Composed.Value;

        private sealed class MachineKey : IMachineKeyProvider
        {
            public string GlobalMachineKey => "0123456789ABCDEF0123456789ABCDEF01234567";
        }

        /// <summary>
        /// A helper with a container of its own, for rules that must not touch the program's one.
        /// </summary>
        public static ICompositionHelper CreateIsolated()
        {
            return (ICompositionHelper)Activator.CreateInstance(typeof(CompositionHelper), nonPublic: true);
        }
    }
}
