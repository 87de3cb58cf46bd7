/*
 * Name-value pair written as param_name and value; IsApplication makes RequestBuilder place it
 * among application values instead of event values.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace MINEVEX.Core.CMC
{
    public class Parameter : IParameter
    {
        [JsonProperty("param_name")]
        public string Name { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
        [IgnoreDataMember]
        public bool IsApplication { get; set; } = false;
    }
}
