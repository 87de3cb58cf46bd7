namespace MINEVEX.DAL.Enums
{
    /// <summary>
    /// Who produced a module's verdict; persisted as int.
    /// </summary>
    public enum VerdictSource
    {
        RemoteAgent = 0,
        Apt = 1,
        Cloud = 2,
        RemoteScanner = RemoteAgent,
        LocalScanner = Apt
    }
}
