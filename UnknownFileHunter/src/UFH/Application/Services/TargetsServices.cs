using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MINEVEX.DeploymentCore.Directory;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.SearchCriteria.EndpointAddress;
using UFH.Application.Models;

namespace UFH.Application.Services
{
    /// <summary>
    /// Values that one view model leaves for another, by name.
    /// </summary>
    public interface IStorageService
    {
        void SetValue(string key, object value);
        T GetValue<T>(string key);
    }

    public class StorageService : IStorageService
    {
        private readonly ConcurrentDictionary<string, object> _values = new ConcurrentDictionary<string, object>();

        public void SetValue(string key, object value)
        {
            _values[key] = value;
        }

        public T GetValue<T>(string key)
        {
            return _values.TryGetValue(key, out var value) && value is T typed ? typed : default(T);
        }
    }

    /// <summary>
    /// Finds the computers to scan: the whole network (every workgroup), the entries one level
    /// under a directory entry, and the computers of addresses the user typed.
    /// </summary>
    public interface ITargetsDiscoveryService
    {
        Task<DeploymentTargetsCollection> DiscoverNetworkAsync();
        Task<DirectoryItem[]> GetDirectoryItemsAsync(DirectoryItem parent);
        Task<DeploymentTargetsCollection> DiscoverAddressesAsync(string addresses);
        Task<DeploymentTargetsCollection> ResolveAsync(DirectoryItem[] computers);
    }

    public class TargetsDiscoveryService : ITargetsDiscoveryService
    {
        private readonly ITargetsManager _targetsManager;

        public TargetsDiscoveryService(ITargetsManager targetsManager)
        {
            _targetsManager = targetsManager;
        }

        public async Task<DeploymentTargetsCollection> DiscoverNetworkAsync()
        {
            var targets = new DeploymentTargetsCollection();
            foreach (var workgroup in await _targetsManager.GetWorkgroupDiscoverer(null).EnumerateWorkgroups())
            {
                var discovered = await _targetsManager.GetWorkgroupDiscoverer(workgroup).DiscoverAwaitable();
                if (discovered.Error != null)
                    throw discovered.Error;
                targets.AddRange(discovered.Targets);
            }
            return targets;
        }

        public async Task<DirectoryItem[]> GetDirectoryItemsAsync(DirectoryItem parent)
        {
            var discovered = await _targetsManager.GetDomainDiscoverer(parent.LdapPath, false, null, null, null).DiscoverAwaitable();
            if (discovered.Error != null)
                throw discovered.Error;
            return discovered.Targets.Select(t => new DirectoryItem
            {
                Name = t.Name,
                DnsName = t.DnsName,
                LdapPath = t.LdapPath,
                TargetUid = t.Uid,
                IsSelected = parent.IsSelected == true,
                Type = t.EntryType == DomainEntryType.Computer ? DirectoryItemType.Computer : DirectoryItemType.OrgUnit
            }).ToArray();
        }

        public async Task<DeploymentTargetsCollection> DiscoverAddressesAsync(string addresses)
        {
            var discovered = await _targetsManager.GetIpAddressDiscoverer(ParseAddresses(addresses)).DiscoverAwaitable();
            if (discovered.Error != null)
                throw discovered.Error;
            return discovered.Targets;
        }

        /// <summary>
        /// The computers checked in the domain tree, and every computer under a checked unit, once
        /// each, with their addresses and whether they answer.
        /// </summary>
        public async Task<DeploymentTargetsCollection> ResolveAsync(DirectoryItem[] computers)
        {
            var targets = new DeploymentTargetsCollection(computers.Where(c => c.Type == DirectoryItemType.Computer).Select(c => new DeploymentTarget { Uid = c.TargetUid, Name = c.Name, DnsName = c.DnsName, LdapPath = c.LdapPath, EntryType = DomainEntryType.Computer }));
            foreach (var unit in computers.Where(c => c.Type != DirectoryItemType.Computer))
            {
                var discovered = await _targetsManager.GetDomainDiscoverer(unit.LdapPath, true, null, null, null).DiscoverAwaitable();
                if (discovered.Error != null)
                    throw discovered.Error;
                targets.AddRange(discovered.Targets.Where(t => targets.All(c => c.LdapPath != t.LdapPath)).ToArray());
            }
            var resolved = await _targetsManager.GetDomainTargetsResolver(targets, null, null).ResolveAsync();
            if (resolved.Error != null)
                throw resolved.Error;
            return resolved.Targets;
        }

        /// <summary>
        /// One address a line (or separated by commas): "a-b" of two addresses is a range, "a/mask"
        /// a subnet, an IP address itself, anything else (such as "DESKTOP-AB12") a DNS name.
        /// </summary>
        public static EndpointAddressCollection ParseAddresses(string addresses)
        {
            var collection = new EndpointAddressCollection();
            foreach (var entry in (addresses ?? string.Empty).Split(new[] { '\r', '\n', ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a.Length > 0))
            {
                var parts = entry.Split('-', '/');
                if (parts.Length == 2 && entry.Contains('-') && parts.All(p => IPAddress.TryParse(p.Trim(), out _)))
                    collection.Add(new IPRangeAddress { StartAddress = parts[0].Trim(), EndAddress = parts[1].Trim() });
                else if (parts.Length == 2 && entry.Contains('/'))
                    collection.Add(new SubnetAddress { IPAddress = parts[0].Trim(), SubnetMask = parts[1].Trim() });
                else if (IPAddress.TryParse(entry, out _))
                    collection.Add(new SingleIPAddress { IPAddress = entry });
                else
                    collection.Add(new DnsNameAddress { DnsName = entry });
            }
            return collection;
        }
    }

    /// <summary>
    /// The proxy credentials the cloud analysis goes through; none when no login is given.
    /// </summary>
    public interface IProxySettingsViewModel
    {
        string ProxyLogin { get; set; }
        string ProxyPassword { get; set; }
        NetworkCredential Credential { get; }
    }

    public class ProxySettingsViewModel : ViewModel, IProxySettingsViewModel
    {
        public string ProxyLogin { get; set; }
        public string ProxyPassword { get; set; }
        public NetworkCredential Credential => string.IsNullOrEmpty(ProxyLogin) ? null : new NetworkCredential(ProxyLogin, ProxyPassword);
    }
}
