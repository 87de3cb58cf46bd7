/*
 * Builds a Telerik per-device report from one AptReportData object: a header with two embedded
 * images and the render time, a stacked bar chart of the top vulnerable devices, a label/value
 * summary of scan counts, and a subreport of device details. InitializeComponent creates every
 * item, binds the text boxes to AptReportData fields and subscribes the report-level and
 * graph-level binding handlers. At binding time the report handler hides a spacer when there are
 * no bad files, and the graph handler tunes both chart axes from the same data. Expression
 * bindings hide the chart panel and the spacer below it when Top10VulnerableDevices is empty.
 */
using MINEVEX.Common;
using MINEVEX.Common.Domain.Entities;
using MINEVEX.Core.Reports;
using MINEVEX.Core.TelerikReports.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace MINEVEX.Core.TelerikReports
{
    /// <summary>
    /// Detailed Report generator for FAT
    /// </summary>
    public class DetailedDeviceReportFAT : Telerik.Reporting.Report
    {
        /// <summary>
        /// The layout, bindings and event wiring all come from InitializeComponent; the data is
        /// supplied later through DataSource.
        /// </summary>
        public DetailedDeviceReportFAT()
        {
            // Each instance gets its own item objects here, so the axis and visibility changes
            // made by the handlers stay within that instance.
            InitializeComponent();
        }

        /// <summary>
        /// Runs once per report instance before binding, so visibility set here applies to the
        /// whole rendered report.
        /// </summary>
        private void DetailedDeviceReportFAT_ItemDataBinding(object sender, EventArgs e)
        {
            // The sender is used rather than this, because this.DataSource is the ObjectDataSource
            // assigned in InitializeComponent, while the processing report carries the bound data
            // object.
            Telerik.Reporting.Processing.Report report =
                (Telerik.Reporting.Processing.Report) sender;

            // The cast assumes DataSource is an AptReportData, which matches dsDetailsPerDevices
            // set in InitializeComponent; any other type throws InvalidCastException.
            AptReportData reportData = 
                (AptReportData)report.DataSource;

            var allBadFilesCount = reportData.AllBadFilesSorted.Length;
            // The spacer before the per-device detail subreport shows only when at least one bad
            // file exists. With an empty array it is hidden and, through CanShrink, takes no
            // space.
            panelSpaceBeforeDetailsPerProgram.Visible = allBadFilesCount > 0;
        }

        /// <summary>
        /// Subscribed in InitializeComponent, so removing it also requires removing that
        /// subscription.
        /// </summary>
        private void DetailedDevicesReportFAT_ItemDataBound(object sender, EventArgs e)
        {}

        /// <summary>
        /// Reads the whole AptReportData behind graph1, not a single row, and adjusts graphAxis1
        /// (the numeric axis, set as XAxis, along which bars grow) and graphAxis2 (the category
        /// axis, set as YAxis) before the series are built.
        /// </summary>
        private void graph1_ItemDataBinding(object sender, EventArgs e)
        {
            Telerik.Reporting.Processing.DataItem dataItem =
                (Telerik.Reporting.Processing.DataItem)sender;
            
            AptReportData data =
                (AptReportData)((Telerik.Reporting.Processing.ProcessingElement)dataItem).DataObject.RawData;

            // Max throws InvalidOperationException on an empty sequence, so this handler relies on
            // graph1 binding only when Top10VulnerableDevices has items; panelCharts is hidden
            // when Length is 0, but the handler has no guard of its own.
            int maxBadFilesCount = data.Top10VulnerableDevices.Max(t => t.BadFilesCount);
            // When the largest count is 0, 1 or 2, the numeric axis is forced to one label and one
            // grid line per whole file from 0, so it shows no fractional ticks such as 0.5.
            if (maxBadFilesCount < 3)
            {
                ((NumericalScale)graphAxis1.Scale).LabelStep = 1.0;
                ((NumericalScale)graphAxis1.Scale).MajorStep = 1.0;
                ((NumericalScale)graphAxis1.Scale).Minimum = 0;
            }

            // A device may appear in several rows, one per BadFileType, and the rows stack into
            // one bar. For example, rows (A, x), (A, y), (B, x) give 2 distinct Uids, so 2
            // categories.
            int nrOfCompInDataSource = data.Top10VulnerableDevices.Select(t => t.Uid).Distinct().Count();
            // The category axis spacing follows the number of bars, not the number of rows; 8 is
            // passed alongside the count to ChartHelper.CalculateSpacingSlotCount.
            graphAxis2.Scale.SpacingSlotCount = ChartHelper.CalculateSpacingSlotCount(nrOfCompInDataSource, 8);
        }

        /// <summary>
        /// Items in the detail section are stacked by absolute position: panelCharts from 0 to
        /// about 11.3 cm, its spacer to about 13.9 cm, the summary panel5 to about 24.7 cm, the
        /// bad-file spacer to about 34 cm, and then subReport1 at 13.54 in, which is about 34.4 cm.
        /// Moving one of them means shifting the others to keep that order. BeginInit and EndInit
        /// bracket the whole setup.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailedDeviceReportFAT));
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule3 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule4 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.GraphGroup graphGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.Drawing.ColorPalette colorPalette1 = new Telerik.Reporting.Drawing.ColorPalette();
            Telerik.Reporting.GraphGroup graphGroup2 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.NumericalScale numericalScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.CategoryScale categoryScale1 = new Telerik.Reporting.CategoryScale();
            Telerik.Reporting.GraphGroup graphGroup3 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup4 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.TypeReportSource typeReportSource1 = new Telerik.Reporting.TypeReportSource();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            shape3 = new Telerik.Reporting.Shape();
            shape2 = new Telerik.Reporting.Shape();
            pictureBox2 = new Telerik.Reporting.PictureBox();
            textBox34 = new Telerik.Reporting.TextBox();
            pictureBox1 = new Telerik.Reporting.PictureBox();
            textBox51 = new Telerik.Reporting.TextBox();
            textBox1 = new Telerik.Reporting.TextBox();
            detail = new Telerik.Reporting.DetailSection();
            panel5 = new Telerik.Reporting.Panel();
            textBox59 = new Telerik.Reporting.TextBox();
            panel18 = new Telerik.Reporting.Panel();
            textBox2 = new Telerik.Reporting.TextBox();
            textBoxSourceDescription = new Telerik.Reporting.TextBox();
            panel16 = new Telerik.Reporting.Panel();
            textBox3 = new Telerik.Reporting.TextBox();
            textBox22 = new Telerik.Reporting.TextBox();
            panel4 = new Telerik.Reporting.Panel();
            textBox4 = new Telerik.Reporting.TextBox();
            textBox23 = new Telerik.Reporting.TextBox();
            panel3 = new Telerik.Reporting.Panel();
            textBox5 = new Telerik.Reporting.TextBox();
            textBox24 = new Telerik.Reporting.TextBox();
            panel2 = new Telerik.Reporting.Panel();
            textBox6 = new Telerik.Reporting.TextBox();
            textBox25 = new Telerik.Reporting.TextBox();
            panel7 = new Telerik.Reporting.Panel();
            textBox7 = new Telerik.Reporting.TextBox();
            textBox26 = new Telerik.Reporting.TextBox();
            panel8 = new Telerik.Reporting.Panel();
            textBox8 = new Telerik.Reporting.TextBox();
            textBox27 = new Telerik.Reporting.TextBox();
            panel9 = new Telerik.Reporting.Panel();
            textBox9 = new Telerik.Reporting.TextBox();
            textBox20 = new Telerik.Reporting.TextBox();
            panel10 = new Telerik.Reporting.Panel();
            textBox10 = new Telerik.Reporting.TextBox();
            textBox21 = new Telerik.Reporting.TextBox();
            panel11 = new Telerik.Reporting.Panel();
            textBox11 = new Telerik.Reporting.TextBox();
            textBox28 = new Telerik.Reporting.TextBox();
            panel12 = new Telerik.Reporting.Panel();
            textBox12 = new Telerik.Reporting.TextBox();
            textBox29 = new Telerik.Reporting.TextBox();
            panel13 = new Telerik.Reporting.Panel();
            textBox14 = new Telerik.Reporting.TextBox();
            textBox31 = new Telerik.Reporting.TextBox();
            panel14 = new Telerik.Reporting.Panel();
            textBox15 = new Telerik.Reporting.TextBox();
            textBox32 = new Telerik.Reporting.TextBox();
            panel15 = new Telerik.Reporting.Panel();
            textBox16 = new Telerik.Reporting.TextBox();
            textBox33 = new Telerik.Reporting.TextBox();
            shape1 = new Telerik.Reporting.Shape();
            panel17 = new Telerik.Reporting.Panel();
            textBox13 = new Telerik.Reporting.TextBox();
            textBox30 = new Telerik.Reporting.TextBox();
            panelCharts = new Telerik.Reporting.Panel();
            textBox19 = new Telerik.Reporting.TextBox();
            textBox17 = new Telerik.Reporting.TextBox();
            graph1 = new Telerik.Reporting.Graph();
            cartesianCoordinateSystem1 = new Telerik.Reporting.CartesianCoordinateSystem();
            graphAxis1 = new Telerik.Reporting.GraphAxis();
            graphAxis2 = new Telerik.Reporting.GraphAxis();
            barSeries1 = new Telerik.Reporting.BarSeries();
            panelSpaceBeforeReportSummary = new Telerik.Reporting.Panel();
            panelSpaceBeforeDetailsPerProgram = new Telerik.Reporting.Panel();
            subReport1 = new Telerik.Reporting.SubReport();
            pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            textBox18 = new Telerik.Reporting.TextBox();
            shape4 = new Telerik.Reporting.Shape();
            dsDetailsPerDevices = new Telerik.Reporting.ObjectDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // pageHeaderSection1
            // 
            pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(3.4014580249786377D);
            pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                shape3,
                shape2,
                pictureBox2,
                textBox34,
                pictureBox1,
                textBox51,
                textBox1});
            pageHeaderSection1.Name = "pageHeaderSection1";
            // 
            // shape3
            // 
            shape3.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            shape3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Cm(1.2170833349227905D));
            shape3.Name = "shape3";
            shape3.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            shape3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.696250915527344D), Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D));
            shape3.Style.Color = System.Drawing.Color.LightSlateGray;
            shape3.Style.LineColor = System.Drawing.Color.LightSlateGray;
            shape3.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(1D);
            // 
            // shape2
            // 
            shape2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(3.201458215713501D));
            shape2.Name = "shape2";
            shape2.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            shape2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.9197998046875D), Telerik.Reporting.Drawing.Unit.Cm(0.19999989867210388D));
            shape2.Style.Color = System.Drawing.Color.LightSlateGray;
            shape2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(1D);
            // 
            // pictureBox2
            // 
            pictureBox2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.689166069030762D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            pictureBox2.MimeType = "image/png";
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.12624454498291D), Telerik.Reporting.Drawing.Unit.Cm(1.100000023841858D));
            pictureBox2.Value = resources.GetObject("pictureBox2.Value");
            // 
            // textBox34
            // 
            textBox34.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.583333015441895D), Telerik.Reporting.Drawing.Unit.Cm(2.5135416984558105D));
            textBox34.Name = "textBox34";
            textBox34.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.219898223876953D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            textBox34.Style.Color = System.Drawing.Color.LightSlateGray;
            textBox34.Style.Font.Bold = true;
            textBox34.Style.Font.Name = "Segoe UI Light";
            textBox34.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox34.Value = "= Now()";
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.09999994933605194D), Telerik.Reporting.Drawing.Unit.Cm(0.4233333170413971D));
            pictureBox1.MimeType = "image/png";
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.9000000953674316D), Telerik.Reporting.Drawing.Unit.Cm(0.7000000476837158D));
            pictureBox1.Value = resources.GetObject("pictureBox1.Value");
            // 
            // textBox51
            // 
            textBox51.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(2.0999999046325684D));
            textBox51.Name = "textBox51";
            textBox51.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.807638645172119D), Telerik.Reporting.Drawing.Unit.Cm(0.600000262260437D));
            textBox51.Style.Color = System.Drawing.Color.DimGray;
            textBox51.Style.Font.Name = "Segoe UI";
            textBox51.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            textBox51.Value = "Per-Device Report";
            // 
            // textBox1
            // 
            textBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(-6.308157995960073E-09D), Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D));
            textBox1.Multiline = false;
            textBox1.Name = "textBox1";
            textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.700000286102295D), Telerik.Reporting.Drawing.Unit.Cm(0.699999988079071D));
            textBox1.Style.Color = System.Drawing.Color.DimGray;
            textBox1.Style.Font.Name = "Segoe UI Semibold";
            textBox1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13.5D);
            textBox1.TextWrap = false;
            textBox1.Value = "Forensic Analysis ";
            // 
            // detail
            // 
            detail.CanShrink = true;
            detail.Height = Telerik.Reporting.Drawing.Unit.Inch(14.717329025268555D);
            detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                panel5,
                panelCharts,
                panelSpaceBeforeReportSummary,
                panelSpaceBeforeDetailsPerProgram,
                subReport1});
            detail.Name = "detail";
            // 
            // panel5
            // 
            panel5.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox59,
                panel18,
                panel16,
                panel4,
                panel3,
                panel2,
                panel7,
                panel8,
                panel9,
                panel10,
                panel11,
                panel12,
                panel13,
                panel14,
                panel15,
                shape1,
                panel17});
            panel5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(13.898542404174805D));
            panel5.Name = "panel5";
            panel5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.973542213439941D), Telerik.Reporting.Drawing.Unit.Cm(10.800002098083496D));
            // 
            // textBox59
            // 
            textBox59.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.041250038892030716D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox59.Multiline = false;
            textBox59.Name = "textBox59";
            textBox59.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.914690971374512D), Telerik.Reporting.Drawing.Unit.Cm(0.7370834946632385D));
            textBox59.Style.Color = System.Drawing.Color.DimGray;
            textBox59.Style.Font.Name = "Segoe UI Semibold";
            textBox59.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13.5D);
            textBox59.TextWrap = false;
            textBox59.Value = "Report Summary";
            // 
            // panel18
            // 
            panel18.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox2,
                textBoxSourceDescription});
            panel18.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(1.3370836973190308D));
            panel18.Name = "panel18";
            panel18.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel18.Style.BackgroundColor = System.Drawing.Color.FromArgb(251, 251, 251);
            panel18.Style.Font.Name = "Segoe UI";
            // 
            // textBox2
            // 
            textBox2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox2.Name = "textBox2";
            textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox2.Style.Color = System.Drawing.Color.DimGray;
            textBox2.Style.Font.Name = "Segoe UI";
            textBox2.Value = "Device Source:";
            // 
            // textBoxSourceDescription
            // 
            textBoxSourceDescription.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBoxSourceDescription.Name = "textBoxSourceDescription";
            textBoxSourceDescription.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBoxSourceDescription.Style.Color = System.Drawing.Color.DimGray;
            textBoxSourceDescription.Style.Font.Name = "Segoe UI";
            textBoxSourceDescription.Value = "= Fields.DevicesSourceDescriptionString";
            // 
            // panel16
            // 
            panel16.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox3,
                textBox22});
            panel16.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(1.9492660760879517D));
            panel16.Name = "panel16";
            panel16.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel16.Style.Font.Name = "Segoe UI";
            // 
            // textBox3
            // 
            textBox3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox3.Name = "textBox3";
            textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox3.Style.Color = System.Drawing.Color.DimGray;
            textBox3.Style.Font.Name = "Segoe UI";
            textBox3.Value = "Scan Started:";
            // 
            // textBox22
            // 
            textBox22.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox22.Name = "textBox22";
            textBox22.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox22.Style.Color = System.Drawing.Color.DimGray;
            textBox22.Style.Font.Name = "Segoe UI";
            textBox22.Value = "= Fields.ScanStarted";
            // 
            // panel4
            // 
            panel4.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox4,
                textBox23});
            panel4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(2.561448335647583D));
            panel4.Name = "panel4";
            panel4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.6237581968307495D));
            panel4.Style.BackgroundColor = System.Drawing.Color.FromArgb(251, 251, 251);
            panel4.Style.Font.Name = "Segoe UI";
            // 
            // textBox4
            // 
            textBox4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0.023758238181471825D));
            textBox4.Name = "textBox4";
            textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox4.Style.Color = System.Drawing.Color.DimGray;
            textBox4.Style.Font.Name = "Segoe UI";
            textBox4.Value = "Scan Finished:";
            // 
            // textBox23
            // 
            textBox23.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0.023758238181471825D));
            textBox23.Name = "textBox23";
            textBox23.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox23.Style.Color = System.Drawing.Color.DimGray;
            textBox23.Style.Font.Name = "Segoe UI";
            textBox23.Value = "= Fields.ScanFinished";
            // 
            // panel3
            // 
            panel3.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox5,
                textBox24});
            panel3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(3.1973891258239746D));
            panel3.Name = "panel3";
            panel3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel3.Style.Font.Name = "Segoe UI";
            // 
            // textBox5
            // 
            textBox5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox5.Name = "textBox5";
            textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox5.Style.Color = System.Drawing.Color.DimGray;
            textBox5.Style.Font.Name = "Segoe UI";
            textBox5.Value = "Inaccessible Devices:";
            // 
            // textBox24
            // 
            textBox24.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox24.Name = "textBox24";
            textBox24.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox24.Style.Color = System.Drawing.Color.DimGray;
            textBox24.Style.Font.Name = "Segoe UI";
            textBox24.Value = "= Fields.TargetsNotPerformed";
            // 
            // panel2
            // 
            panel2.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox6,
                textBox25});
            panel2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(3.8095755577087402D));
            panel2.Name = "panel2";
            panel2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel2.Style.BackgroundColor = System.Drawing.Color.FromArgb(251, 251, 251);
            panel2.Style.Font.Name = "Segoe UI";
            // 
            // textBox6
            // 
            textBox6.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox6.Name = "textBox6";
            textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox6.Style.Color = System.Drawing.Color.DimGray;
            textBox6.Style.Font.Name = "Segoe UI";
            textBox6.Value = "Scan Attempts:";
            // 
            // textBox25
            // 
            textBox25.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox25.Name = "textBox25";
            textBox25.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox25.Style.Color = System.Drawing.Color.DimGray;
            textBox25.Style.Font.Name = "Segoe UI";
            textBox25.Value = "= Fields.TargetsScanned";
            // 
            // panel7
            // 
            panel7.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox7,
                textBox26});
            panel7.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(4.4217610359191895D));
            panel7.Name = "panel7";
            panel7.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.6181383728981018D));
            panel7.Style.Font.Name = "Segoe UI";
            // 
            // textBox7
            // 
            textBox7.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0.018138427287340164D));
            textBox7.Name = "textBox7";
            textBox7.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox7.Style.Color = System.Drawing.Color.DimGray;
            textBox7.Style.Font.Name = "Segoe UI";
            textBox7.Value = "Successful Scans:";
            // 
            // textBox26
            // 
            textBox26.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0.018138427287340164D));
            textBox26.Name = "textBox26";
            textBox26.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox26.Style.Color = System.Drawing.Color.DimGray;
            textBox26.Style.Font.Name = "Segoe UI";
            textBox26.Value = "= Fields.TargetsSucceeded";
            // 
            // panel8
            // 
            panel8.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox8,
                textBox27});
            panel8.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(5.052082538604736D));
            panel8.Name = "panel8";
            panel8.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.6237581968307495D));
            panel8.Style.BackgroundColor = System.Drawing.Color.FromArgb(251, 251, 251);
            panel8.Style.Font.Name = "Segoe UI";
            // 
            // textBox8
            // 
            textBox8.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0.023758238181471825D));
            textBox8.Name = "textBox8";
            textBox8.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox8.Style.Color = System.Drawing.Color.DimGray;
            textBox8.Style.Font.Name = "Segoe UI";
            textBox8.Value = "Failed Scans:";
            // 
            // textBox27
            // 
            textBox27.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0.023758238181471825D));
            textBox27.Name = "textBox27";
            textBox27.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox27.Style.Color = System.Drawing.Color.DimGray;
            textBox27.Style.Font.Name = "Segoe UI";
            textBox27.Value = "= Fields.TargetsFailed";
            // 
            // panel9
            // 
            panel9.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox9,
                textBox20});
            panel9.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(5.688023090362549D));
            panel9.Name = "panel9";
            panel9.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel9.Style.Font.Name = "Segoe UI";
            // 
            // textBox9
            // 
            textBox9.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox9.Name = "textBox9";
            textBox9.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox9.Style.Color = System.Drawing.Color.DimGray;
            textBox9.Style.Font.Name = "Segoe UI";
            textBox9.Value = "Total Files Scanned:";
            // 
            // textBox20
            // 
            textBox20.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox20.Name = "textBox20";
            textBox20.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox20.Style.Color = System.Drawing.Color.DimGray;
            textBox20.Style.Font.Name = "Segoe UI";
            textBox20.Value = "= Fields.TotalFilesScanned";
            // 
            // panel10
            // 
            panel10.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox10,
                textBox21});
            panel10.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(6.300205707550049D));
            panel10.Name = "panel10";
            panel10.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.6237581968307495D));
            panel10.Style.BackgroundColor = System.Drawing.Color.FromArgb(251, 251, 251);
            panel10.Style.Font.Name = "Segoe UI";
            // 
            // textBox10
            // 
            textBox10.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0.023758238181471825D));
            textBox10.Name = "textBox10";
            textBox10.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox10.Style.Color = System.Drawing.Color.DimGray;
            textBox10.Style.Font.Name = "Segoe UI";
            textBox10.Value = "Trusted Files Found:";
            // 
            // textBox21
            // 
            textBox21.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0.023758238181471825D));
            textBox21.Name = "textBox21";
            textBox21.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox21.Style.Color = System.Drawing.Color.DimGray;
            textBox21.Style.Font.Name = "Segoe UI";
            textBox21.Value = "= Fields.SafeFilesCount";
            // 
            // panel11
            // 
            panel11.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox11,
                textBox28});
            panel11.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(6.936146259307861D));
            panel11.Name = "panel11";
            panel11.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.6237581968307495D));
            panel11.Style.Font.Name = "Segoe UI";
            // 
            // textBox11
            // 
            textBox11.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0.023758238181471825D));
            textBox11.Name = "textBox11";
            textBox11.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox11.Style.Color = System.Drawing.Color.DimGray;
            textBox11.Style.Font.Name = "Segoe UI";
            textBox11.Value = "Unknown Files Found:";
            // 
            // textBox28
            // 
            textBox28.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0.023758238181471825D));
            textBox28.Name = "textBox28";
            textBox28.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox28.Style.Color = System.Drawing.Color.DimGray;
            textBox28.Style.Font.Name = "Segoe UI";
            textBox28.Value = "= Fields.UnknownFilesFound";
            // 
            // panel12
            // 
            panel12.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox12,
                textBox29});
            panel12.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(7.572085380554199D));
            panel12.Name = "panel12";
            panel12.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel12.Style.BackgroundColor = System.Drawing.Color.FromArgb(251, 251, 251);
            panel12.Style.Font.Name = "Segoe UI";
            // 
            // textBox12
            // 
            textBox12.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox12.Name = "textBox12";
            textBox12.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox12.Style.Color = System.Drawing.Color.DimGray;
            textBox12.Style.Font.Name = "Segoe UI";
            textBox12.Value = "Malicious Files Found:";
            // 
            // textBox29
            // 
            textBox29.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox29.Name = "textBox29";
            textBox29.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox29.Style.Color = System.Drawing.Color.DimGray;
            textBox29.Style.Font.Name = "Segoe UI";
            textBox29.Value = "= Fields.MalwareFilesFound";
            // 
            // panel13
            // 
            panel13.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox14,
                textBox31});
            panel13.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(8.1842679977417D));
            panel13.Name = "panel13";
            panel13.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel13.Style.Font.Name = "Segoe UI";
            // 
            // textBox14
            // 
            textBox14.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox14.Name = "textBox14";
            textBox14.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox14.Style.Color = System.Drawing.Color.DimGray;
            textBox14.Style.Font.Name = "Segoe UI";
            textBox14.Value = "In Analysis:";
            // 
            // textBox31
            // 
            textBox31.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox31.Name = "textBox31";
            textBox31.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox31.Style.Color = System.Drawing.Color.DimGray;
            textBox31.Style.Font.Name = "Segoe UI";
            textBox31.Value = "= Fields.PendingAnalysisFilesCount";
            // 
            // panel14
            // 
            panel14.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox15,
                textBox32});
            panel14.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(9.40000057220459D));
            panel14.Name = "panel14";
            panel14.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel14.Style.BackgroundColor = System.Drawing.Color.White;
            panel14.Style.Font.Name = "Segoe UI";
            // 
            // textBox15
            // 
            textBox15.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox15.Name = "textBox15";
            textBox15.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox15.Style.Color = System.Drawing.Color.DimGray;
            textBox15.Style.Font.Name = "Segoe UI";
            textBox15.Value = "APT Risk Assessment:";
            // 
            // textBox32
            // 
            textBox32.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox32.Name = "textBox32";
            textBox32.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox32.Style.Color = System.Drawing.Color.DimGray;
            textBox32.Style.Font.Name = "Segoe UI";
            textBox32.Value = "= Fields.TargetsSafetyLevelString";
            // 
            // panel15
            // 
            panel15.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox16,
                textBox33});
            panel15.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(10.000000953674316D));
            panel15.Name = "panel15";
            panel15.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel15.Style.BackgroundColor = System.Drawing.Color.FromArgb(251, 251, 251);
            panel15.Style.Font.Name = "Segoe UI";
            // 
            // textBox16
            // 
            textBox16.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749765157699585D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox16.Name = "textBox16";
            textBox16.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox16.Style.Color = System.Drawing.Color.DimGray;
            textBox16.Style.Font.Name = "Segoe UI";
            textBox16.Value = "Network Trust Level:";
            // 
            // textBox33
            // 
            textBox33.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            textBox33.Name = "textBox33";
            textBox33.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox33.Style.Color = System.Drawing.Color.DimGray;
            textBox33.Style.Font.Name = "Segoe UI";
            textBox33.Value = "= Fields.NetworkTrustLevelString";
            // 
            // shape1
            // 
            formattingRule1.Filters.Add(new Telerik.Reporting.Filter("= CInt(Fields.TargetsSafetyLevel)", Telerik.Reporting.FilterOperator.Equal, "0"));
            formattingRule1.Style.Color = System.Drawing.Color.FromArgb(154, 199, 54);
            formattingRule2.Filters.Add(new Telerik.Reporting.Filter("= CInt(Fields.TargetsSafetyLevel)", Telerik.Reporting.FilterOperator.Equal, "2"));
            formattingRule2.Style.Color = System.Drawing.Color.FromArgb(252, 199, 0);
            formattingRule3.Filters.Add(new Telerik.Reporting.Filter("= CInt(Fields.TargetsSafetyLevel)", Telerik.Reporting.FilterOperator.Equal, "3"));
            formattingRule3.Style.Color = System.Drawing.Color.FromArgb(215, 71, 74);
            formattingRule4.Filters.Add(new Telerik.Reporting.Filter("= CInt(Fields.TargetsSafetyLevel) ", Telerik.Reporting.FilterOperator.Equal, "4"));
            formattingRule4.Style.Color = System.Drawing.Color.FromArgb(197, 206, 213);
            shape1.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
                formattingRule1,
                formattingRule2,
                formattingRule3,
                formattingRule4});
            shape1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.800000011920929D), Telerik.Reporting.Drawing.Unit.Cm(1.3000003099441528D));
            shape1.Name = "shape1";
            shape1.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.NS);
            shape1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Cm(9.300000190734863D));
            shape1.Stretch = false;
            shape1.Style.BackgroundColor = System.Drawing.Color.White;
            shape1.Style.Color = System.Drawing.Color.FromArgb(154, 199, 54);
            shape1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(2D);
            // 
            // panel17
            // 
            panel17.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox13,
                textBox30});
            panel17.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.1000001430511475D), Telerik.Reporting.Drawing.Unit.Cm(8.80000114440918D));
            panel17.Name = "panel17";
            panel17.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.743748664855957D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            panel17.Style.BackgroundColor = System.Drawing.Color.FromArgb(251, 251, 251);
            panel17.Style.Font.Name = "Segoe UI";
            // 
            // textBox13
            // 
            textBox13.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.058749258518218994D), Telerik.Reporting.Drawing.Unit.Cm(0.028195952996611595D));
            textBox13.Name = "textBox13";
            textBox13.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6587493419647217D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            textBox13.Style.Color = System.Drawing.Color.DimGray;
            textBox13.Style.Font.Name = "Segoe UI";
            textBox13.Value = "Not Analyzed:";
            // 
            // textBox30
            // 
            textBox30.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0.028195952996611595D));
            textBox30.Name = "textBox30";
            textBox30.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54979419708252D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999642372131D));
            textBox30.Style.Color = System.Drawing.Color.DimGray;
            textBox30.Style.Font.Name = "Segoe UI";
            textBox30.Value = "= Fields.NotAnalyzedFilesCount";
            // 
            // panelCharts
            // 
            panelCharts.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.Top10VulnerableDevices.Length > 0"));
            panelCharts.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox19,
                textBox17,
                graph1});
            panelCharts.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(1.3247131391835865E-07D));
            panelCharts.Name = "panelCharts";
            panelCharts.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.826244354248047D), Telerik.Reporting.Drawing.Unit.Cm(11.298242568969727D));
            // 
            // textBox19
            // 
            textBox19.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.6821754655893528E-08D), Telerik.Reporting.Drawing.Unit.Cm(0.7985420823097229D));
            textBox19.Name = "textBox19";
            textBox19.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.807638645172119D), Telerik.Reporting.Drawing.Unit.Cm(0.600000262260437D));
            textBox19.Style.Color = System.Drawing.Color.DimGray;
            textBox19.Style.Font.Name = "Segoe UI";
            textBox19.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            textBox19.Value = "Top 10 Vulnerable Devices";
            // 
            // textBox17
            // 
            textBox17.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(-2.102719420804533E-08D), Telerik.Reporting.Drawing.Unit.Cm(-1.892447443196943E-08D));
            textBox17.Multiline = false;
            textBox17.Name = "textBox17";
            textBox17.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.8999998569488525D), Telerik.Reporting.Drawing.Unit.Cm(0.699999988079071D));
            textBox17.Style.Color = System.Drawing.Color.DimGray;
            textBox17.Style.Font.Name = "Segoe UI Semibold";
            textBox17.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13.5D);
            textBox17.TextWrap = false;
            textBox17.Value = "Summary Chart";
            // 
            // graph1
            // 
            graph1.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= Fields.Top10VulnerableDevices"));
            graphGroup1.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Uid"));
            graphGroup1.Label = "=Fields.Name";
            graphGroup1.Name = "uidGroup";
            graphGroup1.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.BadFilesCount", Telerik.Reporting.SortDirection.Asc));
            graph1.CategoryGroups.Add(graphGroup1);
            colorPalette1.Colors.Add(System.Drawing.Color.FromArgb(252, 199, 0));
            colorPalette1.Colors.Add(System.Drawing.Color.FromArgb(215, 71, 74));
            colorPalette1.Colors.Add(System.Drawing.Color.FromArgb(197, 206, 213));
            colorPalette1.Colors.Add(System.Drawing.Color.FromArgb(82, 133, 194));
            graph1.ColorPalette = colorPalette1;
            graph1.CoordinateSystems.Add(cartesianCoordinateSystem1);
            graph1.Legend.Position = Telerik.Reporting.GraphItemPosition.RightCenter;
            graph1.Legend.Style.Font.Name = "Segoe UI Light";
            graph1.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            graph1.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graph1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.05291666463017464D), Telerik.Reporting.Drawing.Unit.Cm(1.498542308807373D));
            graph1.Name = "graph1";
            graph1.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            graph1.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graph1.Series.Add(barSeries1);
            graphGroup2.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.BadFileType"));
            graphGroup2.Name = "badFileTypeGroup";
            graph1.SeriesGroups.Add(graphGroup2);
            graph1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.719998359680176D), Telerik.Reporting.Drawing.Unit.Cm(9.69990062713623D));
            graph1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            graph1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            graph1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            graph1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            graph1.ItemDataBinding += new System.EventHandler(graph1_ItemDataBinding);
            // 
            // cartesianCoordinateSystem1
            // 
            cartesianCoordinateSystem1.Name = "cartesianCoordinateSystem1";
            cartesianCoordinateSystem1.XAxis = graphAxis1;
            cartesianCoordinateSystem1.YAxis = graphAxis2;
            // 
            // graphAxis1
            // 
            graphAxis1.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            graphAxis1.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            graphAxis1.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            graphAxis1.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            graphAxis1.MinorGridLineStyle.Visible = false;
            graphAxis1.Name = "graphAxis1";
            graphAxis1.Scale = numericalScale1;
            // 
            // graphAxis2
            // 
            graphAxis2.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            graphAxis2.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            graphAxis2.MajorGridLineStyle.Visible = false;
            graphAxis2.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            graphAxis2.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            graphAxis2.MinorGridLineStyle.Visible = false;
            graphAxis2.Name = "graphAxis2";
            graphAxis2.Scale = categoryScale1;
            // 
            // barSeries1
            // 
            barSeries1.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Stacked;
            graphGroup3.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Uid"));
            graphGroup3.Label = "=Fields.Name";
            graphGroup3.Name = "uidGroup";
            graphGroup3.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.BadFilesCount", Telerik.Reporting.SortDirection.Asc));
            barSeries1.CategoryGroup = graphGroup3;
            barSeries1.CoordinateSystem = cartesianCoordinateSystem1;
            barSeries1.DataPointLabel = "= Sum(Fields.BadFilesCount)";
            barSeries1.DataPointLabelConnectorStyle.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            barSeries1.DataPointLabelConnectorStyle.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            barSeries1.DataPointLabelStyle.Visible = false;
            barSeries1.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            barSeries1.DataPointStyle.Visible = true;
            barSeries1.LegendItem.Value = "= Fields.BadFileType";
            barSeries1.Name = "barSeries1";
            graphGroup4.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.BadFileType"));
            graphGroup4.Name = "badFileTypeGroup";
            barSeries1.SeriesGroup = graphGroup4;
            barSeries1.X = "= Sum(Fields.BadFilesCount)";
            // 
            // panelSpaceBeforeReportSummary
            // 
            panelSpaceBeforeReportSummary.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.Top10VulnerableDevices.Length > 0"));
            panelSpaceBeforeReportSummary.CanShrink = true;
            panelSpaceBeforeReportSummary.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(9.998850873671472E-05D), Telerik.Reporting.Drawing.Unit.Cm(11.298441886901855D));
            panelSpaceBeforeReportSummary.Name = "panelSpaceBeforeReportSummary";
            panelSpaceBeforeReportSummary.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.815311431884766D), Telerik.Reporting.Drawing.Unit.Cm(2.599900484085083D));
            // 
            // panelSpaceBeforeDetailsPerProgram
            // 
            panelSpaceBeforeDetailsPerProgram.CanShrink = true;
            panelSpaceBeforeDetailsPerProgram.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.02645833231508732D), Telerik.Reporting.Drawing.Unit.Cm(24.698543548583984D));
            panelSpaceBeforeDetailsPerProgram.Name = "panelSpaceBeforeDetailsPerProgram";
            panelSpaceBeforeDetailsPerProgram.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.90000057220459D), Telerik.Reporting.Drawing.Unit.Cm(9.299796104431152D));
            panelSpaceBeforeDetailsPerProgram.Style.BackgroundColor = System.Drawing.Color.White;
            // 
            // subReport1
            // 
            subReport1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.03936989977955818D), Telerik.Reporting.Drawing.Unit.Inch(13.542733192443848D));
            subReport1.Name = "subReport1";
            typeReportSource1.Parameters.Add(new Telerik.Reporting.Parameter("DataSourceBinding", "SucceededTargets"));
            typeReportSource1.Parameters.Add(new Telerik.Reporting.Parameter("IsActiveDirectory", "= Fields.IsActiveDirectoryDevicesSource"));
            typeReportSource1.TypeName = "MINEVEX.Core.TelerikReports.Template.DeviceDetailsSubReport, MINEVEX.Core, Version=2.0.0.0, Culture=neutral, PublicKeyToken=null";
            subReport1.ReportSource = typeReportSource1;
            subReport1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(6.180281639099121D), Telerik.Reporting.Drawing.Unit.Inch(1.1745961904525757D));
            // 
            // pageFooterSection1
            // 
            pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.6000039577484131D);
            pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                textBox18,
                shape4});
            pageFooterSection1.Name = "pageFooterSection1";
            // 
            // textBox18
            // 
            textBox18.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.90000057220459D), Telerik.Reporting.Drawing.Unit.Cm(0.20000393688678741D));
            textBox18.Name = "textBox18";
            textBox18.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.9999992847442627D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            textBox18.Style.Color = System.Drawing.Color.DimGray;
            textBox18.Style.Font.Name = "Segoe UI Light";
            textBox18.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            textBox18.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            textBox18.Value = "= \"Page \" + PageNumber +\" of \"+PageCount";
            // 
            // shape4
            // 
            shape4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(3.2297768939315574E-06D));
            shape4.Name = "shape4";
            shape4.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.EW);
            shape4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.9197998046875D), Telerik.Reporting.Drawing.Unit.Cm(0.19999989867210388D));
            shape4.Style.Color = System.Drawing.Color.LightSlateGray;
            shape4.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(2D);
            // 
            // dsDetailsPerDevices
            // 
            dsDetailsPerDevices.DataSource = typeof(MINEVEX.Core.Reports.AptReportData);
            dsDetailsPerDevices.Name = "dsDetailsPerDevices";
            // 
            // DetailedDeviceReportFAT
            // 
            this.DataSource = dsDetailsPerDevices;
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                pageHeaderSection1,
                detail,
                pageFooterSection1});
            this.Name = "DetailedDeviceReportFAT";
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D), Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D), Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D), Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
                new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
                new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
                styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(15.920000076293945D);
            this.ItemDataBinding += new System.EventHandler(DetailedDeviceReportFAT_ItemDataBinding);
            this.ItemDataBound += new System.EventHandler(DetailedDevicesReportFAT_ItemDataBound);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        /// <summary>
        /// Its DataSource is the AptReportData type, so field expressions such as
        /// Fields.ScanStarted resolve against that type's members.
        /// </summary>
        private Telerik.Reporting.ObjectDataSource dsDetailsPerDevices;
        private Telerik.Reporting.TextBox textBox18;
        private Telerik.Reporting.Shape shape4;
        private Telerik.Reporting.Panel panel5;
        private Telerik.Reporting.Shape shape3;
        private Telerik.Reporting.Shape shape2;
        private Telerik.Reporting.PictureBox pictureBox2;
        /// <summary>
        /// Holds the expression Now(), so it shows the time of rendering and not a scan time.
        /// </summary>
        private Telerik.Reporting.TextBox textBox34;
        private Telerik.Reporting.PictureBox pictureBox1;
        private Telerik.Reporting.TextBox textBox51;
        private Telerik.Reporting.TextBox textBox59;
        private Telerik.Reporting.Panel panel18;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBoxSourceDescription;
        private Telerik.Reporting.Panel panel16;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox22;
        private Telerik.Reporting.Panel panel4;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox23;
        private Telerik.Reporting.Panel panel3;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox24;
        private Telerik.Reporting.Panel panel2;
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox textBox25;
        private Telerik.Reporting.Panel panel7;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.TextBox textBox26;
        private Telerik.Reporting.Panel panel8;
        private Telerik.Reporting.TextBox textBox8;
        private Telerik.Reporting.TextBox textBox27;
        private Telerik.Reporting.Panel panel9;
        private Telerik.Reporting.TextBox textBox9;
        private Telerik.Reporting.TextBox textBox20;
        private Telerik.Reporting.Panel panel10;
        private Telerik.Reporting.TextBox textBox10;
        private Telerik.Reporting.TextBox textBox21;
        private Telerik.Reporting.Panel panel11;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox28;
        private Telerik.Reporting.Panel panel12;
        private Telerik.Reporting.TextBox textBox12;
        private Telerik.Reporting.TextBox textBox29;
        private Telerik.Reporting.Panel panel13;
        private Telerik.Reporting.Panel panel14;
        private Telerik.Reporting.Panel panel15;
        private Telerik.Reporting.Panel panelCharts;
        private Telerik.Reporting.TextBox textBox19;
        private Telerik.Reporting.TextBox textBox17;
        /// <summary>
        /// Bars are grouped by Uid, labelled with Name and sorted ascending by BadFilesCount. Each
        /// BadFileType becomes one stacked segment whose length is Sum(BadFilesCount), and segments
        /// take their colours from the four-colour palette by series group. The same category
        /// grouping is set both on graph1.CategoryGroups and on barSeries1.CategoryGroup.
        /// </summary>
        private Telerik.Reporting.Graph graph1;
        private Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem1;
        private Telerik.Reporting.GraphAxis graphAxis1;
        private Telerik.Reporting.GraphAxis graphAxis2;
        private Telerik.Reporting.BarSeries barSeries1;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox14;
        private Telerik.Reporting.TextBox textBox31;
        private Telerik.Reporting.TextBox textBox15;
        private Telerik.Reporting.TextBox textBox32;
        private Telerik.Reporting.TextBox textBox16;
        private Telerik.Reporting.TextBox textBox33;
        /// <summary>
        /// The vertical line beside the summary rows is coloured by CInt(TargetsSafetyLevel). The
        /// rules match 0, 2, 3 and 4. Any other value, such as 1, keeps the base colour, which is
        /// the same as the colour for 0.
        /// </summary>
        private Telerik.Reporting.Shape shape1;
        private Telerik.Reporting.Panel panel17;
        private Telerik.Reporting.TextBox textBox13;
        private Telerik.Reporting.TextBox textBox30;
        private Telerik.Reporting.Panel panelSpaceBeforeReportSummary;
        private Telerik.Reporting.Panel panelSpaceBeforeDetailsPerProgram;
        /// <summary>
        /// Built from the DeviceDetailsSubReport type name. It receives DataSourceBinding set to
        /// the literal SucceededTargets, and IsActiveDirectory taken from
        /// Fields.IsActiveDirectoryDevicesSource.
        /// </summary>
        private Telerik.Reporting.SubReport subReport1;
    }
}
