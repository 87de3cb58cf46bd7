/*
 * Declares the general info sent to CMC: application, machine, global machine and product
 * identifiers, a list of parameters, and the list of events.
 */
using System.Collections.Generic;

namespace MINEVEX.Core.CMC
{
    public interface IGeneralInfo
    {
        string ApplicationIdentifier { get; set; }
        string MachineCode { get; set; }
        string GlobalMachineCode { get; set; }
        string ProductIdentifier { get; set; }
        List<IParameter> Values { get; set; }
        List<IEventInfo> EventsInfo { get; set; }
    }
}
