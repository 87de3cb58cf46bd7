/*
 * Renders a Telerik report with its data object to a byte array.
 */
using Telerik.Reporting;

namespace MINEVEX.Core.TelerikReports
{
    public interface IRenderStrategy
    {
        byte[] Render(Report report, object data);
    }
}
