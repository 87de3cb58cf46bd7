namespace MINEVEX.Common
{
public interface IMachineKeyProvider
{
    string GlobalMachineKey { get; }
}
}
