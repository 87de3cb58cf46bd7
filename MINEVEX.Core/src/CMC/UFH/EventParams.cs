/*
 * Groups the event identifiers, the hashing value and extra parameters, matching
 * RequestParameters' event members and GenerateRequest's additionalParameters.
 */
using System.Collections.Generic;

namespace MINEVEX.Core.CMC.UFH
{
    public class EventParams
    {
        public string EventParamValue { get; set; }
        public string EventId { get; set; }
        public string EventGroupId { get; set; }
        public List<IParameter> AdditionalParameters { get; set; }
    }
}
