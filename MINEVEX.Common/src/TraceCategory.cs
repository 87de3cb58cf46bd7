namespace MINEVEX.Common
{
public enum TraceCategory
{
    General,
    Application,
    DataAccess,
    Deployment,
    Descent,
    ReportBuilder,
    Scan,
    Status,
    Valkyrie
}
}
