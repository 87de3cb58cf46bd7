/*
 * Converts web API verdict values into the business ValkyrieVerdict enum through an extension
 * method, so callers can write verdict.ToBusiness().
 */
using System;
using ApiVerdict = Valkyrie.WebApiProvider.Enums.ValkyrieVerdict;

namespace MINEVEX.Valkyrie
{
    /// <summary>
    /// Holds util method for mapping contract classes to business classes.
    /// </summary>
    public static class MapperHelper
    {
        /// <summary>
        /// Maps each of the five API verdicts to the business value of the same name, so the
        /// business states Pending, NotAnalyzed and PendingFls never come from here.
        /// </summary>
        public static ValkyrieVerdict ToBusiness(this ApiVerdict verdict)
        {
            switch (verdict)
            {
                case ApiVerdict.Clean:
                    return ValkyrieVerdict.Clean;
                case ApiVerdict.Undetected:
                    return ValkyrieVerdict.Undetected;
                case ApiVerdict.Malware:
                    return ValkyrieVerdict.Malware;
                case ApiVerdict.FirstSeen:
                    return ValkyrieVerdict.FirstSeen;
                case ApiVerdict.PotentiallyUnwantedApplication:
                    return ValkyrieVerdict.PotentiallyUnwantedApplication;
                // Any API value without a case here, such as an undefined integer cast to the
                // enum, raises ArgumentException.
                default:
                    throw new ArgumentException("Unsupported Valkyrie verdict");
            }
        }
    }
}
