/*
 * Declares one CMC event: its group identifier, its identifier and a list of parameter values.
 */
using System.Collections.Generic;

namespace MINEVEX.Core.CMC
{
    public interface IEventInfo
    {
        string EventGroupIdentifier { get; set; }
        string EventIdentifier { get; set; }
        List<IParameter> EventValues { get; set; }
    }
}
