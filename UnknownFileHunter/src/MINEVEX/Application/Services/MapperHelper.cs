/*
 * Extension methods that turn core analysis results into client ValkyrieFile objects by passing
 * each FileResult to the ValkyrieFile constructor. The event-args overloads copy error,
 * cancellation, user state, percent, file counts and the update flag unchanged. They rebuild the
 * results as new ValkyrieFile arrays.
 */
using MINEVEX.Application.Models.Valkyrie;
using MINEVEX.Core;
using MINEVEX.Valkyrie;
using System.Linq;

namespace MINEVEX.Application.Services
{
    public static class MapperHelper
    {
        public static ValkyrieFile ToClient(this FileResult result)
        {
            return new ValkyrieFile(result);
        }

        public static AnalyzeCompletedEventArgs<ValkyrieFile> ToClient(this AnalyzeCompletedEventArgs<FileResult> result)
        {
            return new AnalyzeCompletedEventArgs<ValkyrieFile>(result.Result.Select(c => new ValkyrieFile(c)).ToArray(), result.Error, result.Cancelled, result.UserState);
        }

        public static ValkyrieAnalyzeProgressChangedEventArgs<ValkyrieFile> ToClient(this ValkyrieAnalyzeProgressChangedEventArgs<FileResult> result)
        {
            return new ValkyrieAnalyzeProgressChangedEventArgs<ValkyrieFile>(result.Percent, new ProgressInfo<ValkyrieFile>(result.ProgressInfo.TotalFileCount, result.ProgressInfo.ProcessedFileCount, result.ProgressInfo.Results.Select(r => new ValkyrieFile(r)).ToArray()), result.IsUpdate);
        }
    }
}
