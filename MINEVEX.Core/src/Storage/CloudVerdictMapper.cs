/*
 * Converts cloud verdicts between the storage enum in MINEVEX.DAL.Enums and the Descent.Apt enum,
 * mapping each member to the member of the same name. Both methods are extension methods on the
 * source enum. Any value without a case, such as an integer cast to the enum, throws
 * ArgumentOutOfRangeException instead of passing through.
 */
using System;
using MINEVEX.Core.Descent.Apt;

namespace MINEVEX.Core.Storage
{
  public static class CloudVerdictMapper
  {
    public static CloudVerdict ToBusiness(this MINEVEX.DAL.Enums.CloudVerdict cloudVerdict)
    {
      switch (cloudVerdict)
      {
        case MINEVEX.DAL.Enums.CloudVerdict.Safe:
          return CloudVerdict.Safe;
        case MINEVEX.DAL.Enums.CloudVerdict.Unknown:
          return CloudVerdict.Unknown;
        case MINEVEX.DAL.Enums.CloudVerdict.Malware:
          return CloudVerdict.Malware;
        case MINEVEX.DAL.Enums.CloudVerdict.FirstSeen:
          return CloudVerdict.FirstSeen;
        case MINEVEX.DAL.Enums.CloudVerdict.FailedToAnalyze:
          return CloudVerdict.FailedToAnalyze;
        case MINEVEX.DAL.Enums.CloudVerdict.NoVerdict:
          return CloudVerdict.NoVerdict;
        // A member added to either enum without a matching case here makes the conversion throw
        // for that member.
        default:
          throw new ArgumentOutOfRangeException(nameof(cloudVerdict));
      }
    }

    /// <summary>
    /// StorageSubSystem.UpdateVerdictForOperation uses this to turn each in-memory verdict into its
    /// stored form before grouping hashes by it.
    /// </summary>
    public static MINEVEX.DAL.Enums.CloudVerdict ToData(this CloudVerdict cloudVerdict)
    {
      switch (cloudVerdict)
      {
        case CloudVerdict.Safe:
          return MINEVEX.DAL.Enums.CloudVerdict.Safe;
        case CloudVerdict.Unknown:
          return MINEVEX.DAL.Enums.CloudVerdict.Unknown;
        case CloudVerdict.Malware:
          return MINEVEX.DAL.Enums.CloudVerdict.Malware;
        case CloudVerdict.FirstSeen:
          return MINEVEX.DAL.Enums.CloudVerdict.FirstSeen;
        case CloudVerdict.FailedToAnalyze:
          return MINEVEX.DAL.Enums.CloudVerdict.FailedToAnalyze;
        case CloudVerdict.NoVerdict:
          return MINEVEX.DAL.Enums.CloudVerdict.NoVerdict;
        default:
          throw new ArgumentOutOfRangeException(nameof(cloudVerdict));
      }
    }
  }
}
