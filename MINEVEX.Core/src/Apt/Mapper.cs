/*
 * Converts scan-side data into DAL records and enum values. MapModule copies a module's file
 * details field by field into a new DAL Module tied to an operation result and a verdict source.
 * ToDal translates the directory discoverer type into the DAL enum of the same name.
 */
using System;
using System.IO;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Enums;
using MINEVEX.Core.Storage;
using Module = MINEVEX.DAL.Entities.Module;

namespace MINEVEX.Core.Apt
{
    public static class Mapper
    {
        public static Module MapModule(IModule file, int operationResultId, VerdictSource verdictSource)
        {
            var module = new Module();
            module.Accessed = file.AccessedInternal;
            module.Attributes = file.Attributes;
            module.CloudDate = file.CloudDate;
            // Keeps only the final path segment, for example "C:\Temp\app.exe" gives "app.exe",
            // while Path keeps the full value.
            module.Name = Path.GetFileName(file.Path);
            // The cloud verdict goes through CloudVerdictMapper rather than being copied directly.
            module.CloudVerdict = CloudVerdictMapper.ToData(file.Cloud);
            module.Copyright = file.Copyright;
            module.Created = file.CreatedInternal;
            module.Description = file.Description;
            module.FileAge = file.FileAge;
            module.FileAttributes = file.FileAttributes;
            module.FileSizeFormatted = file.FileSizeFormatted;
            module.Modified = file.ModifiedInternal;
            module.Path = file.Path;
            module.Product = file.Product;
            // Links the new record to the operation result whose id the caller passes in.
            module.OperationResultId = operationResultId;
            module.Sha1 = file.Sha1;
            module.Signer = file.Signer;
            module.Size = file.Size;
            module.VerdictSource = verdictSource;
            module.Version = file.Version;
            return module;
        }

        /// <summary>
        /// Extension method that maps each of the five known members to the DAL member with the
        /// same name.
        /// </summary>
        public static ETargetsDiscovererType ToDal(this MINEVEX.DeploymentCore.Directory.ETargetsDiscovererType source)
        {
            switch (source)
            {
                case DeploymentCore.Directory.ETargetsDiscovererType.NetworkAddresses: return ETargetsDiscovererType.NetworkAddresses;
                case DeploymentCore.Directory.ETargetsDiscovererType.Workgroup: return ETargetsDiscovererType.Workgroup;
                case DeploymentCore.Directory.ETargetsDiscovererType.ActiveDirectory: return ETargetsDiscovererType.ActiveDirectory;
                case DeploymentCore.Directory.ETargetsDiscovererType.LocalComputer: return ETargetsDiscovererType.LocalComputer;
                case DeploymentCore.Directory.ETargetsDiscovererType.AutoDiscovery: return ETargetsDiscovererType.AutoDiscovery;
                default:
                    // Any other value throws, with the enum's type name given as the parameter
                    // name.
                    throw new ArgumentOutOfRangeException(nameof(ETargetsDiscovererType));
            }
        }
    }
}
