/*
 * Produces a machine key and caches it on the provider instance. The key is first derived from the
 * first disk's properties read through WMI, with a storage query as a second source. That text is
 * hashed with SHA-1 into 40 hex characters. When no disk data is found, a hashed random GUID is
 * used instead and stored in the registry. HKLM is used where it can be opened for writing and
 * HKCU otherwise, so later runs read back the same value.
 */
namespace MINEVEX.Common.MachineKey
{
using System.Security.Cryptography;
using System.Text;
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Management;

public class MachineKeyProvider : IMachineKeyProvider
{
    #region Static Fields

    private static string REG_KEY_PELREVO = @"SOFTWARE\PELREVO";

    private static string REG_VALUE_GLOBAL_MACHINE_ID = @"GlobalMachineId";

    #endregion
    #region Constructors and Destructors

    public MachineKeyProvider()
    {
    }

    #endregion
    #region Public Methods

    private static string GenerateGlobalMachineId()
    {
        // Returns null when WMI throws and an empty string when no disk is found; both cases fall
        // through to the storage query.
        string hddInfoToHash = GetHddDataForHashingViaWMI();
        if (string.IsNullOrEmpty(hddInfoToHash))
        {
            //try one more time to see if maybe the issue was in WMI implementation
            hddInfoToHash = MachineKeyHelper.GetSerialNumberUsingStorageQuery(0); 
        }

        if (!string.IsNullOrEmpty(hddInfoToHash))
        {
            SHA1CryptoServiceProvider provider = new SHA1CryptoServiceProvider();
            byte[] inputBytes = Encoding.UTF8.GetBytes(hddInfoToHash);
            // SHA-1 gives 20 bytes, and BitConverter writes them as "AB-12-…". Removing the dashes
            // leaves 40 uppercase hex characters.
            var hashResult = BitConverter.ToString(provider.ComputeHash(inputBytes));
            return hashResult.Replace("-", String.Empty);
        }
        else
        {
            // Reached only when neither disk source gave any text.
            return GetGeneratedFromGuid();
        }
    }

    private static string GetGeneratedFromGuid()
    {
        // Opened for writing, so a missing key or missing write access (which throws) gives null
        // and the ID moves to HKCU, one per user.
        RegistryKey machineKey;
        try
        {
            machineKey = Registry.LocalMachine.OpenSubKey(REG_KEY_PELREVO, true);
        }
        catch (System.Security.SecurityException)
        {
            machineKey = null;
        }
        // Disposes the HKLM key when it was opened; when it was not, the branch below uses HKCU
        // instead.
        using (RegistryKey localKey = machineKey)
        {
            if (localKey == null)
            {
                //Default to CurrentUser's key if we do not have enough privileges to create subkey in LocalMachine's tree.
                using (RegistryKey currentUserKey = Registry.CurrentUser.CreateSubKey(REG_KEY_PELREVO))
                {
                    // CreateSubKey opens the key or creates it. If it returns null, the new ID is
                    // not stored and a fresh one is created on each call.
                    object existing = currentUserKey?.GetValue(REG_VALUE_GLOBAL_MACHINE_ID);
                    return existing == null ? CreateNewGlobalMachineId(currentUserKey) : existing.ToString();
                }
            }
            else
            {
                object obj = localKey.GetValue(REG_VALUE_GLOBAL_MACHINE_ID);
                // A stored value is reused, so the ID stays the same across runs once it has been
                // written.
                return obj == null ? CreateNewGlobalMachineId(localKey) : obj.ToString();
            }
        }
    }

    ///Only generates new guid and it's hash
    static string CreateNewGlobalMachineId(RegistryKey key)
    {
        var guid = Guid.NewGuid();
        SHA1CryptoServiceProvider provider = new SHA1CryptoServiceProvider();
        // The GUID text is uppercased before hashing. The result has the same 40-hex-character
        // format as the disk-based key.
        byte[] inputBytes = Encoding.UTF8.GetBytes(guid.ToString().ToUpper());
        string generatedFromGuid = BitConverter.ToString(provider.ComputeHash(inputBytes)).Replace("-", String.Empty);
        if (key != null) key.SetValue(REG_VALUE_GLOBAL_MACHINE_ID, generatedFromGuid, RegistryValueKind.String);
        return generatedFromGuid;
    }

    static string GetHddDataForHashingViaWMI()
    {
        try
        {
            // The local machine's root\CIMV2 namespace, which holds Win32_DiskDrive.
            var scope = "\\\\127.0.0.1\\root\\CIMV2";
            List<HddInfo> hdds = new List<HddInfo>();

            var query = new System.Management.SelectQuery("Win32_DiskDrive");

            ConnectionOptions options = WmiHelper.GetConnectionOptionsForWmi(null, null);
            var conn = new ManagementScope(scope, options);
            conn.Connect();

            using (var searcher = new System.Management.ManagementObjectSearcher(conn, query))
            {
                // The query waits up to two minutes before failing; the failure is then caught
                // below and gives null.
                searcher.Options.Timeout = TimeSpan.FromMinutes(2);

                var physicalHDDs = searcher.Get();

                foreach (var physicalHDD in physicalHDDs)
                {
                    string deviceID = WmiHelper.GetProperty(physicalHDD, "DeviceId");
                    string model = WmiHelper.GetProperty(physicalHDD, "Model");
                    string signature = WmiHelper.GetProperty(physicalHDD, "Signature");
                    string tracks = WmiHelper.GetProperty(physicalHDD, "TotalTracks");
                    string serialnumber = WmiHelper.GetProperty(physicalHDD, "SerialNumber");

                    HddInfo hddInfo = new HddInfo(model, deviceID, serialnumber, signature, tracks);
                    hdds.Add(hddInfo);
                }
            }

            string computerInfo = String.Empty;

            // Only the first disk in DeviceId order is used, because the loop breaks after one
            // pass. The string sort puts PHYSICALDRIVE0 before PHYSICALDRIVE1.
            var sortedHDDs = hdds.OrderBy(h => h.DeviceId);
            foreach (var sortedHDD in sortedHDDs)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(sortedHDD.Model);
                builder.Append(sortedHDD.Signature);
                builder.Append(sortedHDD.TotalTracks);
                builder.Append(sortedHDD.SerialNumber);
                // All spaces are removed, so values that differ only in spacing produce the same
                // hash.
                builder.Replace(" ", "");

                computerInfo = builder.ToString();
                break;
            }
            return computerInfo;
        }
        catch (System.Exception exc)
        {
            // The error goes to the console, and null makes the caller try the other sources.
            Console.WriteLine(exc);
            return null;
        }
    }

    #endregion
    #region Public Properties

    public string GlobalMachineKey
    {
        // Computed on the first read and cached. GenerateGlobalMachineId never returns null, so
        // later reads return the same string.
        get { return this._globalMachineKey ?? (this._globalMachineKey = GenerateGlobalMachineId()); }
    }

    #endregion
    #region IMachineKeyProvider Members

    #endregion
    #region Fields

    private string _globalMachineKey;

    #endregion
}
}
