/*
 * Turns a request object into a GeneralInfo payload holding one event. Public properties of the
 * request are read by reflection, renamed to short wire keys through a fixed table, and merged
 * with session, analysis and account identifiers. Caller-supplied parameters are then split by
 * their IsApplication flag between the payload's application values and the event's values.
 */
using System.Collections.Generic;
using System.Linq;

namespace MINEVEX.Core.CMC
{
    public class RequestBuilder
    {
        private readonly IGeneralInfoParameters _generalInfoParameters;

        /// <summary>
        /// Each entry's Name is a C# property name and its Value is the wire key, the reverse of
        /// how Parameter is serialized. "pc_cc", "u_fc" and "mlc_fc" each appear twice, so a
        /// request type with both properties of such a pair would make Dictionary.Add throw on the
        /// duplicate key.
        /// </summary>
        private readonly List<Parameter> _requestFields = new List<Parameter>
        {
            new Parameter {Value = "acid", Name = "AcId" },
            new Parameter {Value = "ds", Name = "DiscoveryStatus"},
            new Parameter {Value = "pc_cc", Name = "CountOfPotentiallyScanableDiscoveredComputers"},
            new Parameter {Value = "ea", Name = "EmailAction"},
            new Parameter {Value = "sc_trg_tp", Name = "ScanTriggerType"},
            new Parameter {Value = "sc_tg", Name = "ScanTarget"},
            new Parameter {Value = "sc_tp", Name = "ScanType" },
            new Parameter {Value = "pc_cc", Name = "TotalCountOfDiscoveredComputers"},
            new Parameter {Value = "pc_sc", Name = "CountOfScannedComputers"},
            new Parameter {Value = "u_fc", Name = "CountOfNewUnknownFilesAfterTheScanWasFinished"},
            new Parameter {Value = "mlc_fc", Name = "CountOfNewMaliciousFilesAfterTheScanWasFinished"},
            new Parameter {Value = "sc_st", Name = "ScanStatus"},
            new Parameter {Value = "pc_sc_s", Name = "CountOfSuccessScans"},
            new Parameter {Value = "pc_sc_f", Name = "CountOfFailedScans"},
            new Parameter {Value = "u_fc", Name = "CountOfUnknownFiles"},
            new Parameter {Value = "mlc_fc", Name = "CountOfMaliciousFiles"},
            new Parameter {Value = "rp_kd", Name = "ReportKind"},
            new Parameter {Value = "act", Name = "ReportAction"}
        };

        public RequestBuilder(IGeneralInfoParameters generalInfoParameters)
        {
            _generalInfoParameters = generalInfoParameters;
        }

        /// <summary>
        /// Uses the first entry whose Name matches exactly, case included; an empty string means
        /// "no mapping", and the caller skips such properties.
        /// </summary>
        private string GetRequestFieldValue(string fieldName)
        {
            var result = string.Empty;
            var tempResult = _requestFields.FirstOrDefault(c => c.Name == fieldName);
            if (tempResult != null)
                result = tempResult.Value;
            return result;
        }

        private Dictionary<string, string> GetCmcRequestFieldsAndValues(IRequest request)
        {
            var result = new Dictionary<string, string>();
            // Reflection uses the runtime type, so properties a derived request adds are picked up
            // too if they are in the table.
            var properties = request.GetType().GetProperties();
            foreach (var property in properties)
            {
                var value = property.GetValue(request);
                // An enum is unboxed to int so its number, not its member name, is sent; a member
                // with value 3 becomes "3".
                if(property.PropertyType.IsEnum)
                    value = (int) value;
                var cmcFieldName = GetRequestFieldValue(property.Name);
                // Unmapped properties and null values are both left out of the event.
                if (cmcFieldName != string.Empty && value != null)
                    result.Add(cmcFieldName, value != null ? value.ToString() : null);
            }
            return result;
        }

        /// <summary>
        /// Returns null for a null request; requestParameters and additionalParameters are
        /// dereferenced, so both must be non-null.
        /// </summary>
        public GeneralInfo GenerateRequest(IRequestParameters requestParameters,List<IParameter> additionalParameters, IRequest request)
        {
            if (request == null)
                return null;

            var fieldsAndValues = GetCmcRequestFieldsAndValues(request);

            // The indexer overwrites rather than adds, so a non-null AccountIdentifier replaces an
            // "acid" value taken from an AcId property without throwing.
            if (requestParameters.AccountIdentifier != null)
                fieldsAndValues["acid"] = requestParameters.AccountIdentifier;

            if (requestParameters.SessionIdentifier != null) 
                fieldsAndValues["sid"] = requestParameters.SessionIdentifier;
            
            if (requestParameters.AnalyzeIdentifier != null)
                fieldsAndValues["aid"] = requestParameters.AnalyzeIdentifier;

            var generalInfo = new GeneralInfo(_generalInfoParameters.ApplicationIdentifier,
                _generalInfoParameters.MachineCode, _generalInfoParameters.GlobalMachineCode,
                _generalInfoParameters.ProductIdentifier);

            var parameters = new List<IParameter>();

            // Application parameters go only into the payload values; the rest are appended to the
            // event below.
            var applicationParameters = additionalParameters.Where(c => c.IsApplication);

            parameters.AddRange(applicationParameters);

            generalInfo.Values = parameters;

            var eventInfo = new EventInfo
            {
                EventGroupIdentifier = requestParameters.EventGroupId,
                EventIdentifier = requestParameters.EventId
            };

            var eventParams =new List<IParameter>();

            // "ev_for_hashing" is always the first event value, even when EventParamValue is null.
            var evForHashingParam = new Parameter
            {
                Name = "ev_for_hashing",
                Value = requestParameters.EventParamValue
            };
            eventParams.Add(evForHashingParam);

            foreach (var pair in fieldsAndValues)
            {
                eventParams.Add(new Parameter()
                {
                    Name = pair.Key,
                    Value = pair.Value
                });
            }

            // Event values end up in this order: ev_for_hashing, then the mapped request fields in
            // dictionary order, then the non-application extra parameters.
            var eventAppParameters = additionalParameters.Where(c => !c.IsApplication);

            eventParams.AddRange(eventAppParameters);

            eventInfo.EventValues = eventParams;
            generalInfo.EventsInfo.Add(eventInfo);

            return generalInfo;
        }
    }
}
