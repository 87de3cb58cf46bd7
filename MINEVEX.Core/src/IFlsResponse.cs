/*
 * Declares a response split into analyzed results and hashes that failed.
 */
namespace MINEVEX.Core
{
    public interface IFlsResponse
    {
        IFlsResult[] GetAnalyzed();

        string[] GetFailedToAnalyzeHashes();
    }
}
