/*
 * Defines a Telerik report over DetailedBadFile records, grouped by Sha1 so each distinct hash
 * starts on a new page. Each group header shows the name and instance count, a line coloured by
 * FinalVerdict values 1 to 5, and label/value rows that print "N/A" for empty fields. Each detail
 * row embeds the Devices report for its Targets. When this report binds, its handler takes its
 * DataSource from the DataSourceBinding parameter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace MINEVEX.Core.TelerikReports.Template
{
    public class ProgramDetails : Report
    {
        private PageHeaderSection pageHeaderSection1;
        private DetailSection detail;
        private PageFooterSection pageFooterSection1;
        private ObjectDataSource dsModule;
        private GroupHeaderSection groupHeaderSection;
        private GroupFooterSection groupFooterSection;
        private TextBox textBox35;
        private Shape shape5;
        private Panel panel21;
        private TextBox textBox65;
        private TextBox textBox50;
        private Panel panel22;
        private TextBox textBox64;
        private TextBox textBox49;
        private Panel panel23;
        private TextBox textBox63;
        private TextBox textBox48;
        private Panel panel24;
        private TextBox textBox58;
        private TextBox textBox43;
        private Panel panel25;
        private TextBox textBox57;
        private TextBox textBox42;
        private Panel panel26;
        private TextBox textBox56;
        private TextBox textBox41;
        private Panel panel28;
        private TextBox textBox45;
        private TextBox textBox38;
        private Panel panel29;
        private TextBox textBox55;
        private TextBox textBox40;
        /// <summary>
        /// Embeds the Devices report type in each detail row, passing DataSourceBinding "Targets".
        /// It is hidden unless that row's TargetsCount is above zero.
        /// </summary>
        private SubReport subReportDevices;
        private TextBox textBox47;

        public ProgramDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attached to this report's ItemDataBinding, so it runs each time the report binds inside
        /// a parent item.
        /// </summary>
        private void Devices_ItemDataBinding(object sender, EventArgs e)
        {
            var dataSourceBinding = this.ReportParameters["DataSourceBinding"].Value.ToString();

            // Drops an earlier DataSource binding first, so repeated binding replaces it rather
            // than adding a second one.
            if (this.Bindings.Count > 0)
            {
                var v = Bindings.FirstOrDefault(b => b.Path == "DataSource");
                if (v != null)
                {
                    Bindings.Remove(v);
                }
            }

            // For example, "Targets" yields "=ReportItem.Parent.DataObject.Targets", which reads
            // that member from the parent's data object.
            Bindings.Add(new Binding("DataSource", "=ReportItem.Parent.DataObject." + dataSourceBinding));
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.Drawing.StyleRule styleRule5 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule3 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule4 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule5 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.TypeReportSource typeReportSource1 = new Telerik.Reporting.TypeReportSource();
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.textBox35 = new Telerik.Reporting.TextBox();
            this.shape5 = new Telerik.Reporting.Shape();
            this.panel21 = new Telerik.Reporting.Panel();
            this.textBox65 = new Telerik.Reporting.TextBox();
            this.textBox50 = new Telerik.Reporting.TextBox();
            this.panel22 = new Telerik.Reporting.Panel();
            this.textBox64 = new Telerik.Reporting.TextBox();
            this.textBox49 = new Telerik.Reporting.TextBox();
            this.panel23 = new Telerik.Reporting.Panel();
            this.textBox63 = new Telerik.Reporting.TextBox();
            this.textBox48 = new Telerik.Reporting.TextBox();
            this.panel24 = new Telerik.Reporting.Panel();
            this.textBox58 = new Telerik.Reporting.TextBox();
            this.textBox43 = new Telerik.Reporting.TextBox();
            this.panel25 = new Telerik.Reporting.Panel();
            this.textBox57 = new Telerik.Reporting.TextBox();
            this.textBox42 = new Telerik.Reporting.TextBox();
            this.panel26 = new Telerik.Reporting.Panel();
            this.textBox56 = new Telerik.Reporting.TextBox();
            this.textBox41 = new Telerik.Reporting.TextBox();
            this.panel28 = new Telerik.Reporting.Panel();
            this.textBox45 = new Telerik.Reporting.TextBox();
            this.textBox38 = new Telerik.Reporting.TextBox();
            this.panel29 = new Telerik.Reporting.Panel();
            this.textBox55 = new Telerik.Reporting.TextBox();
            this.textBox40 = new Telerik.Reporting.TextBox();
            this.textBox47 = new Telerik.Reporting.TextBox();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.detail = new Telerik.Reporting.DetailSection();
            this.subReportDevices = new Telerik.Reporting.SubReport();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.dsModule = new Telerik.Reporting.ObjectDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.052083332091569901);
            this.groupFooterSection.Name = "groupFooterSection";
            // 
            // groupHeaderSection
            // 
            this.groupHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Inch(2.9794127941131592);
            this.groupHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox35,
            this.shape5,
            this.panel21,
            this.panel22,
            this.panel23,
            this.panel24,
            this.panel25,
            this.panel26,
            this.panel28,
            this.panel29,
            this.textBox47});
            this.groupHeaderSection.Name = "groupHeaderSection";
            this.groupHeaderSection.PageBreak = Telerik.Reporting.PageBreak.Before;
            // 
            // textBox35
            // 
            this.textBox35.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.13229165971279144D), Telerik.Reporting.Drawing.Unit.Cm(0.93541663885116577D));
            this.textBox35.Multiline = false;
            this.textBox35.Name = "textBox35";
            this.textBox35.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.574169158935547D), Telerik.Reporting.Drawing.Unit.Cm(0.82270979881286621D));
            this.textBox35.Style.Color = System.Drawing.Color.DimGray;
            this.textBox35.Style.Font.Name = "Segoe UI Semibold";
            this.textBox35.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13.5D);
            this.textBox35.TextWrap = false;
            this.textBox35.Value = "=Fields.Name+ \" (Instances: \" + Fields.InstancesTotalCount + \")\"";
            // 
            // shape5
            // 
            formattingRule1.Filters.Add(new Telerik.Reporting.Filter("=Fields.FinalVerdict", Telerik.Reporting.FilterOperator.Equal, "1"));
            formattingRule1.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(199)))), ((int)(((byte)(54)))));
            formattingRule2.Filters.Add(new Telerik.Reporting.Filter("=Fields.FinalVerdict", Telerik.Reporting.FilterOperator.Equal, "3"));
            formattingRule2.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(199)))), ((int)(((byte)(0)))));
            formattingRule3.Filters.Add(new Telerik.Reporting.Filter("=Fields.FinalVerdict", Telerik.Reporting.FilterOperator.Equal, "2"));
            formattingRule3.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(71)))), ((int)(((byte)(74)))));
            formattingRule4.Filters.Add(new Telerik.Reporting.Filter("=Fields.FinalVerdict", Telerik.Reporting.FilterOperator.Equal, "5"));
            formattingRule4.Style.BackgroundColor = System.Drawing.Color.Empty;
            formattingRule4.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(133)))), ((int)(((byte)(194)))));
            formattingRule5.Filters.Add(new Telerik.Reporting.Filter("=Fields.FinalVerdict", Telerik.Reporting.FilterOperator.Equal, "4"));
            formattingRule5.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(206)))), ((int)(((byte)(213)))));
            this.shape5.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1,
            formattingRule2,
            formattingRule3,
            formattingRule4,
            formattingRule5});
            this.shape5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.8202083110809326D), Telerik.Reporting.Drawing.Unit.Cm(1.9199992418289185D));
            this.shape5.Name = "shape5";
            this.shape5.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.NS);
            this.shape5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.29999998211860657D), Telerik.Reporting.Drawing.Unit.Cm(5.3999958038330078D));
            this.shape5.Stretch = false;
            this.shape5.Style.BackgroundColor = System.Drawing.Color.White;
            this.shape5.Style.Color = System.Drawing.Color.LightGreen;
            this.shape5.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(2D);
            // 
            // panel21
            // 
            this.panel21.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox65,
            this.textBox50});
            this.panel21.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.2435415983200073D), Telerik.Reporting.Drawing.Unit.Cm(1.9199992418289185D));
            this.panel21.Name = "panel21";
            this.panel21.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.65291661024093628D));
            // 
            // textBox65
            // 
            this.textBox65.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.19999980926513672D), Telerik.Reporting.Drawing.Unit.Cm(0.052916664630174637D));
            this.textBox65.Name = "textBox65";
            this.textBox65.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4409718513488769D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox65.Style.Color = System.Drawing.Color.DimGray;
            this.textBox65.Style.Font.Name = "Segoe UI";
            this.textBox65.Value = "Cloud Verdict:";
            // 
            // textBox50
            // 
            this.textBox50.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0.052916664630174637D));
            this.textBox50.Name = "textBox50";
            this.textBox50.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox50.Style.Color = System.Drawing.Color.DimGray;
            this.textBox50.Style.Font.Name = "Segoe UI";
            this.textBox50.Value = "=IIF(Fields.FinalVerdictString <> \"\", Fields.FinalVerdictString, \"N/A\")";
            // 
            // panel22
            // 
            this.panel22.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox64,
            this.textBox49});
            this.panel22.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.2435415983200073D), Telerik.Reporting.Drawing.Unit.Cm(2.6079156398773193D));
            this.panel22.Name = "panel22";
            this.panel22.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.65291661024093628D));
            this.panel22.Style.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            // 
            // textBox64
            // 
            this.textBox64.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.19999980926513672D), Telerik.Reporting.Drawing.Unit.Cm(0.052916664630174637D));
            this.textBox64.Name = "textBox64";
            this.textBox64.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4409718513488769D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox64.Style.Color = System.Drawing.Color.DimGray;
            this.textBox64.Style.Font.Name = "Segoe UI";
            this.textBox64.Value = "Size:";
            // 
            // textBox49
            // 
            this.textBox49.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0.052916664630174637D));
            this.textBox49.Name = "textBox49";
            this.textBox49.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox49.Style.Color = System.Drawing.Color.DimGray;
            this.textBox49.Style.Font.Name = "Segoe UI";
            this.textBox49.Value = "=IIF(Fields.FileSizeFormatted <> \"\", Fields.FileSizeFormatted, \"N/A\")";
            // 
            // panel23
            // 
            this.panel23.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox63,
            this.textBox48});
            this.panel23.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.2435415983200073D), Telerik.Reporting.Drawing.Unit.Cm(3.295832633972168D));
            this.panel23.Name = "panel23";
            this.panel23.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.65291661024093628D));
            // 
            // textBox63
            // 
            this.textBox63.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.19999980926513672D), Telerik.Reporting.Drawing.Unit.Cm(0.052916664630174637D));
            this.textBox63.Name = "textBox63";
            this.textBox63.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4409718513488769D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox63.Style.Color = System.Drawing.Color.DimGray;
            this.textBox63.Style.Font.Name = "Segoe UI";
            this.textBox63.Value = "SHA1:";
            // 
            // textBox48
            // 
            this.textBox48.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0.052916664630174637D));
            this.textBox48.Name = "textBox48";
            this.textBox48.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox48.Style.Color = System.Drawing.Color.DimGray;
            this.textBox48.Style.Font.Name = "Segoe UI";
            this.textBox48.Value = "=IIF(Fields.Sha1 <> \"\", Fields.Sha1, \"N/A\")\r\n";
            // 
            // panel24
            // 
            this.panel24.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox58,
            this.textBox43});
            this.panel24.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.2435415983200073D), Telerik.Reporting.Drawing.Unit.Cm(3.983750343322754D));
            this.panel24.Name = "panel24";
            this.panel24.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.65291661024093628D));
            this.panel24.Style.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            // 
            // textBox58
            // 
            this.textBox58.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.19999980926513672D), Telerik.Reporting.Drawing.Unit.Cm(0.052916664630174637D));
            this.textBox58.Name = "textBox58";
            this.textBox58.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4409718513488769D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox58.Style.Color = System.Drawing.Color.DimGray;
            this.textBox58.Style.Font.Name = "Segoe UI";
            this.textBox58.Value = "Signer:";
            // 
            // textBox43
            // 
            this.textBox43.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0.052916664630174637D));
            this.textBox43.Name = "textBox43";
            this.textBox43.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox43.Style.Color = System.Drawing.Color.DimGray;
            this.textBox43.Style.Font.Name = "Segoe UI";
            this.textBox43.Value = "=IIF(Fields.Signer <> \"\", Fields.Signer, \"N/A\")";
            // 
            // panel25
            // 
            this.panel25.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox57,
            this.textBox42});
            this.panel25.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.2435415983200073D), Telerik.Reporting.Drawing.Unit.Cm(4.671667098999023D));
            this.panel25.Name = "panel25";
            this.panel25.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.60000002384185791D));
            // 
            // textBox57
            // 
            this.textBox57.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.19999980926513672D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox57.Name = "textBox57";
            this.textBox57.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4409718513488769D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox57.Style.Color = System.Drawing.Color.DimGray;
            this.textBox57.Style.Font.Name = "Segoe UI";
            this.textBox57.Value = "Version:";
            // 
            // textBox42
            // 
            this.textBox42.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox42.Name = "textBox42";
            this.textBox42.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox42.Style.Color = System.Drawing.Color.DimGray;
            this.textBox42.Style.Font.Name = "Segoe UI";
            this.textBox42.Value = "=IIF(Fields.Version <> \"\", Fields.Version, \"N/A\")";
            // 
            // panel26
            // 
            this.panel26.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox56,
            this.textBox41});
            this.panel26.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.2435415983200073D), Telerik.Reporting.Drawing.Unit.Cm(5.359583854675293D));
            this.panel26.Name = "panel26";
            this.panel26.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.60000002384185791D));
            this.panel26.Style.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            // 
            // textBox56
            // 
            this.textBox56.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.19999980926513672D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox56.Name = "textBox56";
            this.textBox56.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4409718513488769D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox56.Style.Color = System.Drawing.Color.DimGray;
            this.textBox56.Style.Font.Name = "Segoe UI";
            this.textBox56.Value = "Product:";
            // 
            // textBox41
            // 
            this.textBox41.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox41.Name = "textBox41";
            this.textBox41.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox41.Style.Color = System.Drawing.Color.DimGray;
            this.textBox41.Style.Font.Name = "Segoe UI";
            this.textBox41.Value = "=IIF(Fields.Product <> \"\", Fields.Product, \"N/A\")";
            // 
            // panel28
            // 
            this.panel28.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox45,
            this.textBox38});
            this.panel28.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.2435415983200073D), Telerik.Reporting.Drawing.Unit.Cm(6.0475006103515625D));
            this.panel28.Name = "panel28";
            this.panel28.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.60000002384185791D));
            // 
            // textBox45
            // 
            this.textBox45.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.19999980926513672D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox45.Name = "textBox45";
            this.textBox45.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4409718513488769D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox45.Style.Color = System.Drawing.Color.DimGray;
            this.textBox45.Style.Font.Name = "Segoe UI";
            this.textBox45.Value = "Trusted Vendor:";
            // 
            // textBox38
            // 
            this.textBox38.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox38.Name = "textBox38";
            this.textBox38.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox38.Style.Color = System.Drawing.Color.DimGray;
            this.textBox38.Style.Font.Name = "Segoe UI";
            this.textBox38.Value = "=IIF(Fields.WhiteListed <> \"\", Fields.WhiteListed, \"N/A\")";
            // 
            // panel29
            // 
            this.panel29.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox55,
            this.textBox40});
            this.panel29.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.2435415983200073D), Telerik.Reporting.Drawing.Unit.Cm(6.735416412353516D));
            this.panel29.Name = "panel29";
            this.panel29.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.60000002384185791D));
            this.panel29.Style.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            // 
            // textBox55
            // 
            this.textBox55.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.19999980926513672D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox55.Name = "textBox55";
            this.textBox55.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4409718513488769D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox55.Style.Color = System.Drawing.Color.DimGray;
            this.textBox55.Style.Font.Name = "Segoe UI";
            this.textBox55.Value = "Copyright:";
            // 
            // textBox40
            // 
            this.textBox40.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.000000476837158D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox40.Name = "textBox40";
            this.textBox40.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox40.Style.Color = System.Drawing.Color.DimGray;
            this.textBox40.Style.Font.Name = "Segoe UI";
            this.textBox40.Value = "=IIF(Fields.Copyright <> \"\", Fields.Copyright, \"N/A\")";
            // 
            // textBox47
            // 
            this.textBox47.Bindings.Add(new Telerik.Reporting.Binding("Visible", "=RowNumber()=1"));
            this.textBox47.CanShrink = true;
            this.textBox47.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.13229165971279144D), Telerik.Reporting.Drawing.Unit.Inch(0.053313679993152618D));
            this.textBox47.Multiline = false;
            this.textBox47.Name = "textBox47";
            this.textBox47.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.9146909713745117D), Telerik.Reporting.Drawing.Unit.Cm(0.69990068674087524D));
            this.textBox47.Style.Color = System.Drawing.Color.DimGray;
            this.textBox47.Style.Font.Name = "Segoe UI Semibold";
            this.textBox47.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13.5D);
            this.textBox47.TextWrap = false;
            this.textBox47.Value = "Details per Program";
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.13229171931743622D);
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(1.1322914361953735D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.subReportDevices});
            this.detail.Name = "detail";
            // 
            // subReportDevices
            // 
            this.subReportDevices.Bindings.Add(new Telerik.Reporting.Binding("Visible", "=ReportItem.DataObject.TargetsCount>0"));
            this.subReportDevices.KeepTogether = false;
            this.subReportDevices.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.099999859929084778D));
            this.subReportDevices.Name = "subReportDevices";
            typeReportSource1.Parameters.Add(new Telerik.Reporting.Parameter("IsActiveDirectory", "True"));
            typeReportSource1.Parameters.Add(new Telerik.Reporting.Parameter("DataSourceBinding", "Targets"));
            typeReportSource1.Parameters.Add(new Telerik.Reporting.Parameter("TargetsCount", "= Fields.TargetsCount"));
            typeReportSource1.TypeName = "MINEVEX.Core.TelerikReports.Template.Devices, MINEVEX.Core, Version=2.0.0.0, Culture=" +
    "neutral, PublicKeyToken=null";
            this.subReportDevices.ReportSource = typeReportSource1;
            this.subReportDevices.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.667495727539062D), Telerik.Reporting.Drawing.Unit.Cm(1.0322916507720947D));
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.13229171931743622D);
            this.pageFooterSection1.Name = "pageFooterSection1";
            // 
            // dsModule
            // 
            this.dsModule.DataSource = typeof(MINEVEX.Core.Reports.DetailedBadFile);
            this.dsModule.Name = "dsModule";
            // 
            // Devices
            // 
            this.DataSource = this.dsModule;
            group1.GroupFooter = this.groupFooterSection;
            group1.GroupHeader = this.groupHeaderSection;
            group1.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Sha1"));
            group1.Name = "groupFileSha1";
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.groupHeaderSection,
            this.groupFooterSection,
            this.pageHeaderSection1,
            this.detail,
            this.pageFooterSection1});
            this.Name = "Devices";
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D), Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D), Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D), Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "IsActiveDirectory";
            reportParameter1.Type = Telerik.Reporting.ReportParameterType.Boolean;
            reportParameter1.Value = "False";
            reportParameter2.AllowBlank = false;
            reportParameter2.Name = "DataSourceBinding";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            styleRule5.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule5.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule5.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule5});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(15.667495727539062D);
            this.ItemDataBinding += new System.EventHandler(this.Devices_ItemDataBinding);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
