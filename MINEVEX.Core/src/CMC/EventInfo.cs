/*
 * One event inside a GeneralInfo payload, written by Json.NET under snake_case keys; the
 * constructor starts with an empty value list, so items can be added without a null check.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MINEVEX.Core.CMC
{
    public class EventInfo : IEventInfo
    {
        public EventInfo()
        {
            EventValues = new List<IParameter>();
        }

        [JsonProperty("event_group_identifier")]
        public string EventGroupIdentifier { get; set; }

        [JsonProperty("event_identifier")]
        public string EventIdentifier { get; set; }

        [JsonProperty("values_array")]
        public List<IParameter> EventValues { get; set; }
    }
}
