/*
 * Delegate for handlers of a finished analysis, taking AnalyzeCompletedEventArgs.
 */
namespace MINEVEX.Core.Valkyrie
{
    public delegate void AnalyzeCompletedEventHandler(object sender, AnalyzeCompletedEventArgs e);
}
