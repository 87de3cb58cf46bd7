/*
 * Persists APT scan operations and their per-computer results, cloud verdicts for scanned files,
 * Valkyrie scan records and file results, and the notification email list. Every method opens its
 * own context from the lazily created entity storage, works on it, saves and disposes it, so the
 * storage is the only state shared between calls. SaveOperationContext must run first for an
 * operation: it creates the operation row and one result row per target. SaveScanResults later
 * finds one of those rows and fills it in, and UpdateScanResults stamps the finish time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MINEVEX.Core.Apt;
using MINEVEX.Core.Descent;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.Core.Extensions;
using MINEVEX.Core.Valkyrie;
using MINEVEX.DAL.Entities;
using MINEVEX.DAL.Enums;
using MINEVEX.DAL.Storage;
using CloudVerdict = MINEVEX.Core.Descent.Apt.CloudVerdict;
using AptScanResult = MINEVEX.DAL.Entities.AptScanResult;
using ValkyrieFileInfo = MINEVEX.DAL.Entities.ValkyrieFileInfo;

namespace MINEVEX.Core.Storage
{
  public class StorageSubSystem : IStorageSubSystem, IValkyrieStorageSubSystem
  {
    /// <summary>
    /// Resolved on first use of Value; each method asks it for a fresh Context.
    /// </summary>
    private readonly Lazy<IEntityStorage> _entityStorage;

    public StorageSubSystem(Lazy<IEntityStorage> entityStorage)
    {
      _entityStorage = entityStorage;
    }

    public void SaveOperationContext(IAptScanOperationContext scanOperationContext)
    {
      var aptScanOperationResult = new AptScanOperationResult
      {
        OperationUid = scanOperationContext.OperationUid,
        Started = scanOperationContext.Started,
        SourceDescription = scanOperationContext?.DevicesSourceDescription?.Description,
        Source = scanOperationContext?.DevicesSourceDescription.Type.ToDal(),
        ScanMethod = scanOperationContext.ScanMethod.ToData()
      };


      // One result row per scan result. A result that is canceled is stored with Succeeded false
      // even if its own Succeeded flag is true. A result with no Computer stores null text fields
      // and false for IsOnline and IsLocal.
      foreach (var scanResult in scanOperationContext.ScanResults)
      {
        aptScanOperationResult.AptScanResults.Add(new AptScanResult()
        {
          IpAddress = scanResult.Computer?.IPAddress,
          ComputerName = scanResult.Computer?.Name,
          OrganizationUnit = scanResult.Computer?.OrganizationUnit,
          OsName = scanResult.AptReport?.Computer?.Os.ToString(),
          LdapPath = scanResult.Computer?.LdapPath,
          IsOnline = scanResult.Computer?.IsOnline ?? false,
          IsLocal = scanResult.Computer?.IsLocalComputer ?? false,
          TargetUid = scanResult.TargetUid,
          Succeeded = !scanResult.IsCanceled && scanResult.Succeeded,
          Canceled = scanResult.IsCanceled,
          StatusMessage = scanResult.ShortStatusMessage.ToString(),
          TotalCount = scanResult.TotalFilesCount
        });
      }

      // The operation and its child result rows are written with a single SaveChanges call.
      using (var context = _entityStorage.Value.Context)
      {
        context.AptScanOperationResultRepository.Add(aptScanOperationResult);
        context.SaveChanges();
      }
    }

    /// <summary>
    /// Only the finish time is updated; an unknown operation uid is skipped and SaveChanges still
    /// runs with nothing to write.
    /// </summary>
    public void UpdateScanResults(IAptScanOperationContext scanOperationContext)
    {
      using (var context = _entityStorage.Value.Context)
      {
        var operationResult = context.AptScanOperationResultRepository.GetByOperationUid(scanOperationContext.OperationUid);
        if (operationResult != null)
          operationResult.Finished = scanOperationContext.CompletedTime;

        context.SaveChanges();
      }
    }

    /// <summary>
    /// Needs the row created by SaveOperationContext for this computer uid and operation, and a
    /// non-null Computer, since both are used without checks.
    /// </summary>
    public void SaveScanResults(Guid operationUid, IAptScanResult scanResult)
    {
      using(var context = _entityStorage.Value.Context)
      {
        var result = context.AptScanResultRepository.GetByTargetUidAndOperationUid(scanResult.Computer.Uid, operationUid);
        // Example: IsCanceled true and Succeeded true store Succeeded false and Canceled true, the
        // same rule SaveOperationContext uses.
        result.Succeeded = !scanResult.IsCanceled && scanResult.Succeeded;
        result.StatusMessage = scanResult.ShortStatusMessage.ToString();
        result.OrganizationUnit = scanResult.Computer.OrganizationUnit;
        result.OsName = scanResult.AptReport?.Computer.Os.ToString();
        result.TargetUid = scanResult.TargetUid;
        result.IpAddress = scanResult.Computer?.IPAddress;
        result.ComputerName = scanResult.Computer?.Name;
        result.IsOnline = scanResult.Computer?.IsOnline ?? false;
        result.IsLocal = scanResult.Computer?.IsLocalComputer ?? false;
        result.Canceled = scanResult.IsCanceled;
        result.LdapPath = scanResult.Computer?.LdapPath;
        result.TotalCount = scanResult.TotalFilesCount;

        foreach(var file in scanResult.Files)
        {
          // Every file is stored, tagged as a Cloud-sourced verdict; one whose lookup failed gets
          // the program's own lookup verdict later.
          result.Modules.Add(file.MapModule(result.OperationResultId, VerdictSource.Cloud));
        }

        context.SaveChanges();
      }
    }

    /// <summary>
    /// Groups the dictionary keys by stored verdict so the repository gets one group per verdict.
    /// Example: {a: Safe, b: Malware, c: Safe} becomes Safe: [a, c] and Malware: [b]. An empty
    /// dictionary passes an empty array. An unmapped verdict throws before any context is opened.
    /// </summary>
    public void UpdateVerdictForOperation(Guid operationUid, Dictionary<string, CloudVerdict> resultsWithoutErrors, VerdictSource verdictSource)
    {
      var groupVerdicts = resultsWithoutErrors
          .GroupBy(kvp => kvp.Value.ToData(), kvp => kvp.Key)
          .ToArray();

      using (var context = _entityStorage.Value.Context)
      {
        // No SaveChanges follows here; the repository call alone applies the update.
        context.ModulesRepository.UpdateVerdictByHashAndOperationUid(operationUid, groupVerdicts, verdictSource);
      }
    }

    /// <summary>
    /// Links a new Valkyrie scan record, started at the current UTC time, to the operation row
    /// found by operationUid. It returns that record's AptScanOperationResultId, read after the
    /// context is disposed.
    /// </summary>
    public int SaveValkyrieScan(Guid operationUid, string apiKey, string scanId)
    {
      ValkyrieScanInfo valkyrieScanInfo;
      using(var context = _entityStorage.Value.Context)
      {
        var aptScanOperationResult = context.AptScanOperationResultRepository.GetByOperationUid(operationUid);
        valkyrieScanInfo = new ValkyrieScanInfo
        {
          ApiKey = apiKey,
          ScanId = scanId,
          AptScanOperationResult = aptScanOperationResult,
          Started = DateTime.UtcNow
        };
        context.ValkyrieScansRepository.Add(valkyrieScanInfo);
        context.SaveChanges();
      }

      return valkyrieScanInfo.AptScanOperationResultId;

    }

    /// <summary>
    /// Each timestamp is set only if it is still empty, so repeated calls keep the first times, and
    /// isCancelled is recorded only together with the first Finished. Example:
    /// TryFinishComputersValkyrieScan at T1 and then this method at T2 keeps
    /// FinishedWithoutErrorHandling at T1 and sets Finished to T2.
    /// </summary>
    public void TryFinishValkyrieScan(int scanId, bool isCancelled)
    {
      using (var context = _entityStorage.Value.Context)
      {
        var valkyrieScanInfo = context.ValkyrieScansRepository.ExecuteFind(scanId);
        if (!valkyrieScanInfo.FinishedWithoutErrorHandling.HasValue)
          valkyrieScanInfo.FinishedWithoutErrorHandling = DateTime.UtcNow;
        if (!valkyrieScanInfo.Finished.HasValue)
        {
          valkyrieScanInfo.Finished = DateTime.UtcNow;
          valkyrieScanInfo.IsCancelled = isCancelled;
        }

        context.SaveChanges();
      }
    }

    /// <summary>
    /// Sets only FinishedWithoutErrorHandling, leaving Finished and IsCancelled to
    /// TryFinishValkyrieScan.
    /// </summary>
    public void TryFinishComputersValkyrieScan(int scanId)
    {
      using (var context = _entityStorage.Value.Context)
      {
        var valkyrieScanInfo = context.ValkyrieScansRepository.ExecuteFind(scanId);
        if (!valkyrieScanInfo.FinishedWithoutErrorHandling.HasValue)
          valkyrieScanInfo.FinishedWithoutErrorHandling = DateTime.UtcNow;

        context.SaveChanges();
      }
    }

    public void FailValkyrieScan(int scanId, bool isCancelled)
    {
    }

    /// <summary>
    /// Builds one row per analysis result and inserts them all with AddMany and a single save.
    /// </summary>
    public void SaveValkyrieResults(int scanId, IValkyrieAnalysisResult[] valkyrieResults)
    {
      var files = new List<ValkyrieFileInfo>(valkyrieResults.Length);
      foreach(var valkyrieResult in valkyrieResults)
      {
        files.Add(new ValkyrieFileInfo
        {
          ValkyrieScanInfoId = scanId,
          Sha1 = valkyrieResult.Sha1,
          IsWhiteListed = valkyrieResult.IsWhiteListed,
          Verdict = (MINEVEX.DAL.Entities.ValkyrieVerdict)valkyrieResult.Verdict,
          MalwareProbability = valkyrieResult.MalwareProbability,
          OperationStatus = valkyrieResult.OperationStatus,
          SkipReason = valkyrieResult.SkipReason,
          IsSubmitted = valkyrieResult.IsSubmitted,
          AnalyzeId = valkyrieResult.AnalyzeId
        });
      }

      using (var context = _entityStorage.Value.Context)
      {
        context.ValkyrieFilesRepository.AddMany(files);
        context.SaveChanges();
      }
    }

    /// <summary>
    /// Uses the same mapping as SaveValkyrieResults, but passes each row through AddOrUpdate one at
    /// a time; a single SaveChanges then commits them all.
    /// </summary>
    public void SaveOrUpdateValkyrieResult(int scanId, IValkyrieAnalysisResult[] valkyrieResults)
    {
      var files = new List<ValkyrieFileInfo>(valkyrieResults.Length);
      foreach (var valkyrieResult in valkyrieResults)
      {
        files.Add(new ValkyrieFileInfo
        {
          ValkyrieScanInfoId = scanId,
          Sha1 = valkyrieResult.Sha1,
          IsWhiteListed = valkyrieResult.IsWhiteListed,
          Verdict = (MINEVEX.DAL.Entities.ValkyrieVerdict)valkyrieResult.Verdict,
          MalwareProbability = valkyrieResult.MalwareProbability,
          OperationStatus = valkyrieResult.OperationStatus,
          SkipReason = valkyrieResult.SkipReason,
          IsSubmitted = valkyrieResult.IsSubmitted,
          AnalyzeId = valkyrieResult.AnalyzeId
        });
      }

      using (var context = _entityStorage.Value.Context)
      {
        foreach (var file in files)
          context.ValkyrieFilesRepository.AddOrUpdate(file);

        context.SaveChanges();
      }
    }

    /// <summary>
    /// Replaces the whole stored list: it removes every email and then adds each new address. An
    /// empty array leaves the list empty. Duplicates are not filtered here. Because every remove
    /// and add is saved on its own, a failure partway leaves the steps already done committed.
    /// </summary>
    public void UpdateEmails(string[] newEmails)
    {
      using(var context = _entityStorage.Value.Context)
      {
        // ToList loads the rows first, so the loop does not enumerate a query while rows are being
        // removed.
        var emails = context.EmailRepository.EntityQuery.ToList();
        foreach(var email in emails)
        {
          context.EmailRepository.Remove(email);
          context.SaveChanges();
        }

        foreach(var email in newEmails)
        {
          context.EmailRepository.Add(new Email()
          {
            Address = email
          });
          context.SaveChanges();
        }
      }
    }
  }
}
