/*
 * Registers this application's services with the composition container, mapping each interface to
 * the class resolved for it. Most are singletons, while the scan operation, counter and timer
 * types use plain Register instead. Overriding is then switched on so the last two registrations
 * replace any earlier ones for the same interfaces, which is why they must stay after that call.
 */
using MINEVEX.Common;
using MINEVEX.Core;
using MINEVEX.Core.CamLicense;
using MINEVEX.Core.CMC;
using MINEVEX.Core.Reports;
using MINEVEX.DAL;
using UFH.Application.Models;
using UFH.Application.Providers;
using UFH.Application.Services;
using ICultureInfoProvider = MINEVEX.Core.CMC.ICultureInfoProvider;


namespace UFH.Application.DependencyLocator
{
    public class DependencyLocator : IDependencyLocatorModule
    {
        public void RegisterDependencies(ICompositionHelper resolver)
        {
            //App
            resolver.RegisterSingleton<ICamLicenseProvider, CamLicenseProviderUFH>();

            resolver.RegisterSingleton<ITargetsDiscoveryService, TargetsDiscoveryService>();
            resolver.RegisterSingleton<IProxySettingsViewModel, ProxySettingsViewModel>();
            resolver.RegisterSingleton<IAptService, AptService>();

            resolver.RegisterSingleton<IStorageService, StorageService>();
            resolver.RegisterSingleton<IFileBrowserService, FileBrowserService>();
            resolver.RegisterSingleton<IDataService, DataService>();
            // These scan types go through Register rather than RegisterSingleton, unlike the
            // services around them.
            resolver.Register<IScanOperationsManager, ScanOperationsManager>();
            resolver.Register<IScanOperationCollection, ScanOperationCollection>();
            resolver.Register<IScanCounterCollection, ScanCounterCollection>();
            resolver.Register<IScanCounterFactory, ScanCounterFactory>();
            resolver.Register<IScanCounterManager, ScanCounterManager>();
            resolver.Register<IScanTimer, ScanTimer>();
            resolver.RegisterSingleton<ICmcClient, CmcClient>();
            resolver.RegisterSingleton<IStatisticsService, StatisticsService>();
            resolver.RegisterSingleton<ICmcWebApiProvider, CmcWebApiProvider>();
            resolver.RegisterSingleton<ISystemInfoProvider, SystemInfoProvider>();
            resolver.RegisterSingleton<ICultureInfoProvider, CultureInfoProvider>();
            // Enable overriding
            resolver.AllowOverridingRegistrations(true);


            // Override registered dependecies


            resolver.RegisterSingleton<IDistinctFileHelper, FatFileFilter>();
            // Together with the file filter registration above, this depends on the
            // AllowOverridingRegistrations call, so it must stay below it.
            resolver.RegisterSingleton<IReportBuilderFactory, ReportBuilderFactoryUfh>();
           

        }
    }
}
