/*
 * Adds Valkyrie-stage data to an Apt report: FileResult entries keyed by string, the Valkyrie
 * operation id, and Valkyrie variants of the ratings, top-ten devices and succeeded targets.
 */
using System;
using System.Collections.Generic;
using MINEVEX.Core.Descent.Apt;
using Valkyrie.WebApiProvider.Contracts;


namespace MINEVEX.Core.Reports
{
    public interface IAptReportDataValkyrie
    {
        Dictionary<string, FileResult> ValkyrieAnalysisResult { get; set; }

        ItemRatingInfo[] FileRatingValkyrie { get; }

        ItemRatingInfo[] DevicesRatingValkyrie { get; }

        VulnerableDeviceInfoEx[] Top10VulnerableDevicesValkyrie { get; }

        ScanResultValkyrie[] SucceededTargetsWithValkyrie { get; }

        Guid ValkyrieOperationUid { get; set; }
    }
}
