/*
 * Registers the core module's services with the composition helper, each as a singleton, so every
 * resolution of one of these interfaces through that helper is served by the registered
 * implementation class. Apart from one three-argument call, each registration pairs one interface
 * with one implementation. The storage registration maps two interfaces to the single
 * StorageSubSystem class.
 */
using MINEVEX.Common;
using MINEVEX.Core.Apt;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Reports;
using MINEVEX.Core.Storage;
using MINEVEX.Core.Valkyrie;
using MINEVEX.DeploymentCore.Descent;
using Valkyrie.WebApiProvider;

namespace MINEVEX.Core.DependencyLocator
{
  // ReSharper disable once InconsistentNaming
  public class DependencyLocator : IDependencyLocatorModule
    {
        /// <summary>
        /// Called with the application's composition helper; it only registers types, and nothing
        /// here creates or resolves an instance.
        /// </summary>
        public void RegisterDependencies(ICompositionHelper resolver)
        {
            resolver.RegisterSingleton<IAptScannerFactory, AptScannerFactory>();
            resolver.RegisterSingleton<IDescentScannerFactory, AptDescentScannerFactory>();
            // The fully qualified names keep this registration apart from the IAptFactory reached
            // through the MINEVEX.Core.Apt import.
            resolver.RegisterSingleton<MINEVEX.Core.Descent.Apt.IAptFactory, MINEVEX.Core.Descent.Apt.AptFactory>();
            resolver.RegisterSingleton<IMineVexManager, MineVexManager>();

            resolver.RegisterSingleton<IRemoteFactory, DeploymentCore.Descent.RemoteFactory>();

            resolver.RegisterSingleton<IFlsManager, FlsManager>();
            resolver.RegisterSingleton<IFlsApiProvider, FlsApiProvider>();

            resolver.RegisterSingleton<IValkyrieClientEx, ValkyrieClientWithStorage>();

            resolver.RegisterSingleton<IComputerDescentResultFactory, Descent.Apt.AptComputerDescentResultFactory>();
            resolver.RegisterSingleton<IDistinctFileHelper, DistinctFileHelper>();

            // The three-argument overload lets both the general storage interface and the Valkyrie
            // storage interface be satisfied by StorageSubSystem.
            resolver.RegisterSingleton<IStorageSubSystem, IValkyrieStorageSubSystem, StorageSubSystem>();

            resolver.RegisterSingleton<IReportBuilder, ReportBuilder>();
            resolver.RegisterSingleton<IFinalVerdictCalculator, FinalVerdictCalculator>();

            resolver.RegisterSingleton<IReportBuilderFactory, ReportBuilderFactory>();
            resolver.RegisterSingleton<IReportNamesCache, ReportNamesCache>();

            resolver.RegisterSingleton<IValkyrieWebApiProvider, ValkyrieWebApiProvider>();
            // The namespace-qualified interface keeps this registration apart from
            // IValkyrieClientEx, registered to a different class above.
            resolver.RegisterSingleton<Valkyrie.IValkyrieClient, ValkyrieClient>();
        }
    }
}
