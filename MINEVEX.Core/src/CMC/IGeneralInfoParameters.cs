/*
 * Declares read-only access to the four identifiers that IGeneralInfo also carries.
 */
namespace MINEVEX.Core.CMC
{
    public interface IGeneralInfoParameters
    {
        string ApplicationIdentifier {get;}
        string MachineCode { get; }
        string GlobalMachineCode { get; }
        string ProductIdentifier { get; }
    }
}
