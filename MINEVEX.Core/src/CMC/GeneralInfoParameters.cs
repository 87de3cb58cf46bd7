/*
 * Holds the four identifiers that RequestBuilder copies into every GeneralInfo it builds.
 */
namespace MINEVEX.Core.CMC
{
    public class GeneralInfoParameters : IGeneralInfoParameters
    {
        public string ApplicationIdentifier { get; set; }
        public string MachineCode { get; set; }
        public string GlobalMachineCode { get; set; }
        public string ProductIdentifier { get; set; }
    }
}
