/*
 * Lays out one page-breaking section per device, grouped by IP address, with label/value panels
 * and a nested file subreport. At data binding the report rebinds its own DataSource to the parent
 * data object's member named by the DataSourceBinding parameter. It then reads the parent's
 * AptReportData to decide whether the organizational-unit row takes part in the alternating
 * shading, and sets the height of the vertical line shape to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using MINEVEX.Core.Reports;
using MINEVEX.Core.Helpers;

namespace MINEVEX.Core.TelerikReports.Template
{
    public partial class DeviceDetailsSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Kept in top-to-bottom layout order, which the alternating shading depends on.
        /// </summary>
        List<Panel> panels;

        public DeviceDetailsSubReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, because the panel fields are null until then.
            InitPanelsCollection();
        }

        void InitPanelsCollection()
        {
            panels = new List<Panel>
            {
                panel01IpAddress,
                panel02OperationSystem,
                panel03OrganizationUnit,
                panel04FilesScanned,
                panel05TotalFilesFound,
                panel06,
                panel07,
                panel08,
                panel09,
                panel010,
                panel011,
                panel012
            };
        }

        private void Devices_ItemDataBinding(object sender, EventArgs e)
        {
            string selectedDataSource = this.ReportParameters["DataSourceBinding"].Value.ToString();

            // Removes any earlier DataSource binding so that repeated binding passes keep a single
            // one; a parameter value of "X" yields "=ReportItem.Parent.DataObject.X".
            if (Bindings.Count > 0)
            {
                var dataSourceBinding = Bindings.FirstOrDefault(b => b.Path == "DataSource");
                if (dataSourceBinding != null)
                    Bindings.Remove(dataSourceBinding);
            }

            Bindings.Add(new Telerik.Reporting.Binding("DataSource", $"=ReportItem.Parent.DataObject.{selectedDataSource}"));

            var host = (Telerik.Reporting.Processing.Report)sender;
            AptReportData dataSource = (AptReportData)host.Parent.DataObject.RawData;

            RowsColorAlterating(dataSource);
        }

        private void RowsColorAlterating(AptReportData dataSource)
        {
            var columnBackgroundColor = System.Drawing.Color.FromArgb(251, 251, 251);

            bool isAD = dataSource.DevicesSourceDescription.Type == MINEVEX.DeploymentCore.Directory.ETargetsDiscovererType.eActiveDirectory;
            List<Panel> panelsToColorize = null;
            
            if (!isAD)
            {
                // Without Active Directory the organizational-unit row is left out of the count,
                // so panel04 becomes index 2 (shaded) instead of index 3 (white).
                panelsToColorize = panels.Where(p => p.Name != "panel03OrganizationUnit").ToList();
                shape5.Height = new Unit(7.5, UnitType.Cm);
            }
            else
            {
                panelsToColorize = panels;
                shape5.Height = new Unit(8d, UnitType.Cm);
            }
            
            for (int i = 0; i < panelsToColorize.Count; i++)
            {
                // Even indexes get the light grey and odd indexes get white, so index 0, the IP
                // address row, is always shaded.
                var remainder = i % 2;
                if (remainder == 0)
                {
                    panelsToColorize[i].Style.BackgroundColor = columnBackgroundColor;
                }
                else
                {
                    panelsToColorize[i].Style.BackgroundColor = System.Drawing.Color.White;
                }
            }
        }
    }
}
