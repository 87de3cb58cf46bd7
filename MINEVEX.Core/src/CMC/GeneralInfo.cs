/*
 * Top-level JSON payload that CmcWebApiProvider posts: application, machine and product
 * identifiers, application-wide values, and a list of events. The constructor creates both lists
 * empty, so RequestBuilder can add its single event straight into EventsInfo.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MINEVEX.Core.CMC
{
    public class GeneralInfo : IGeneralInfo
    {
        public GeneralInfo(string applicationIdentifier, string machineCode, string globalMachineCode, string productIdentifier)
        {
            ApplicationIdentifier = applicationIdentifier;
            MachineCode = machineCode;
            GlobalMachineCode = globalMachineCode;
            ProductIdentifier = productIdentifier;
            EventsInfo = new List<IEventInfo>();
            Values = new List<IParameter>();
        }

        [JsonProperty("application_identifier")]
        public string ApplicationIdentifier { get; set; }
        [JsonProperty("machine_code")]
        public string MachineCode { get; set; }  
        [JsonProperty("global_machine_code")]
        public string GlobalMachineCode { get; set; }
        [JsonProperty("product_identifier")]
        public string ProductIdentifier { get; set; }
        /// <summary>
        /// RequestBuilder fills this only with parameters whose IsApplication flag is true.
        /// </summary>
        [JsonProperty("application_values_array")]
        public List<IParameter> Values { get; set; }  
        /// <summary>
        /// RequestBuilder adds exactly one event here per payload.
        /// </summary>
        [JsonProperty("events")]
        public List<IEventInfo> EventsInfo { get; set; }
    }
}
