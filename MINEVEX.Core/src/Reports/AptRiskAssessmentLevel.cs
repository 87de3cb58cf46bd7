/*
 * Risk levels rising from Ok to High, with Unknown last at 4.
 */
namespace MINEVEX.Core.Reports
{
    public enum AptRiskAssessmentLevel : int
    {
        Ok,
        Low,
        Medium,
        High,
        Unknown
    }
}
