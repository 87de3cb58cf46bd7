/*
 * Reports client events: it overrides the application-launched event parameters, and for two kinds
 * of upload request it turns file counts into named additional parameters and hands them, with
 * fixed event identifiers, to the inherited SendData. The constructor only forwards its four
 * providers to CmcClient, and this class keeps no state of its own.
 */
#region Using

using System.Collections.Generic;
using MINEVEX.Common;


#endregion

namespace MINEVEX.Core.CMC.UFH
{
    public class CmcClientUfh : CmcClient, ICmcClientUfh
    {
        public CmcClientUfh(ICmcWebApiProvider icmcWebApiProvider, IMachineKeyProvider machineKeyProvider,
            ISystemInfoProvider systemInfoProvider, ICultureInfoProvider cultureInfoProvider) : base(icmcWebApiProvider,
            machineKeyProvider, systemInfoProvider, cultureInfoProvider)
        {
        }
        /// <summary>
        /// Replaces the base launch event with a fixed value, event and group identifier and
        /// attaches no additional parameters.
        /// </summary>
        protected override EventParams GetApplicationLaunchedParams()
        {
            var eventParams = new EventParams
            {
                EventParamValue = "eh_pu",
                EventId = "ei_da",
                EventGroupId = "eg_da"
            };

            return eventParams;
        }
        public void ValkyrieUnkownFileUpload(IValkyrieUnkownFileUploadWithTrigger request)
        {
            // The counts are sent as text, and the trigger is sent as the integer value of its
            // enum, so a member with value 2 becomes "2".
            var addParam = new List<IParameter>
            {
                new Parameter
                {
                    // IsApplication is false on every parameter built in both upload methods.
                    IsApplication = false,
                    Name = "vu_tfc",
                    Value = request.TotalFilesCount.ToString()
                },

                new Parameter
                {
                    IsApplication = false,
                    Name = "vu_mfc",
                    Value = request.MalwareFilesCount.ToString()
                },

                new Parameter
                {
                    IsApplication = false,
                    Name = "vu_trg",
                    Value = ((int)request.UploadTrigger).ToString()
                }
                            };
            var eventParams = new EventParams
            {
                AdditionalParameters = addParam,
                EventGroupId = "eg_da",
                EventParamValue = "eh_ufh_vu",
                EventId = "ei_rp_vu"
            };

            // The request and the built parameters go together to the inherited SendData.
            SendData(request, eventParams);
        }

        /// <summary>
        /// Follows the upload event's shape but has no trigger, uses "vuu_" parameter names and its
        /// own event identifiers, so the two events stay distinguishable.
        /// </summary>
        public void ValkyrieUnkownFileUploadUpdated(IValkyrieUnkownFileUpload request)
        {
            var addParam = new List<IParameter>
            {
                new Parameter
                {
                    IsApplication = false,
                    Name = "vuu_tfc",
                    Value = request.TotalFilesCount.ToString()
                },

                new Parameter
                {
                    IsApplication = false,
                    Name = "vuu_mfc",
                    Value = request.MalwareFilesCount.ToString()
                }
            };
            var eventParams = new EventParams
            {
                AdditionalParameters = addParam,
                EventGroupId = "eg_da",
                EventParamValue = "eh_ufh_vuu",
                EventId = "ei_rp_vuu"
            };

            SendData(request, eventParams);
        }
    }
}
