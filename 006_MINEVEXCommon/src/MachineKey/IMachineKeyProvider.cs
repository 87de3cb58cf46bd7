namespace MINEVEX.Common.MachineKey
{
public interface IMachineKeyProvider
{
    string GlobalMachineKey { get; }
}
}
