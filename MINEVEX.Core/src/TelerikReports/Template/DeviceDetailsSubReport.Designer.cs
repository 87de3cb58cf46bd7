namespace MINEVEX.Core.TelerikReports.Template
{
    partial class DeviceDetailsSubReport
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.TypeReportSource typeReportSource1 = new Telerik.Reporting.TypeReportSource();
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule3 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule4 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule5 = new Telerik.Reporting.Drawing.FormattingRule();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceDetailsSubReport));
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.textBox47 = new Telerik.Reporting.TextBox();
            this.textBox35 = new Telerik.Reporting.TextBox();
            this.shape5 = new Telerik.Reporting.Shape();
            this.panel012 = new Telerik.Reporting.Panel();
            this.textBox52 = new Telerik.Reporting.TextBox();
            this.textBox37 = new Telerik.Reporting.TextBox();
            this.panel01IpAddress = new Telerik.Reporting.Panel();
            this.textBox65 = new Telerik.Reporting.TextBox();
            this.textBox50 = new Telerik.Reporting.TextBox();
            this.panel02OperationSystem = new Telerik.Reporting.Panel();
            this.textBox64 = new Telerik.Reporting.TextBox();
            this.textBox49 = new Telerik.Reporting.TextBox();
            this.panel03OrganizationUnit = new Telerik.Reporting.Panel();
            this.textBox63 = new Telerik.Reporting.TextBox();
            this.textBox48 = new Telerik.Reporting.TextBox();
            this.panel04FilesScanned = new Telerik.Reporting.Panel();
            this.textBox58 = new Telerik.Reporting.TextBox();
            this.textBox43 = new Telerik.Reporting.TextBox();
            this.panel05TotalFilesFound = new Telerik.Reporting.Panel();
            this.textBox57 = new Telerik.Reporting.TextBox();
            this.textBox42 = new Telerik.Reporting.TextBox();
            this.panel06 = new Telerik.Reporting.Panel();
            this.textBox56 = new Telerik.Reporting.TextBox();
            this.textBox41 = new Telerik.Reporting.TextBox();
            this.panel07 = new Telerik.Reporting.Panel();
            this.textBox55 = new Telerik.Reporting.TextBox();
            this.textBox40 = new Telerik.Reporting.TextBox();
            this.panel08 = new Telerik.Reporting.Panel();
            this.textBox61 = new Telerik.Reporting.TextBox();
            this.textBox60 = new Telerik.Reporting.TextBox();
            this.panel010 = new Telerik.Reporting.Panel();
            this.textBox62 = new Telerik.Reporting.TextBox();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.panel011 = new Telerik.Reporting.Panel();
            this.textBox53 = new Telerik.Reporting.TextBox();
            this.textBox38 = new Telerik.Reporting.TextBox();
            this.panel09 = new Telerik.Reporting.Panel();
            this.textBox36 = new Telerik.Reporting.TextBox();
            this.textBox39 = new Telerik.Reporting.TextBox();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.detail = new Telerik.Reporting.DetailSection();
            this.subReportFiles = new Telerik.Reporting.SubReport();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.dsModule = new Telerik.Reporting.ObjectDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.052083332091569901D);
            this.groupFooterSection.Name = "groupFooterSection";
            // 
            // groupHeaderSection
            // 
            this.groupHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Inch(4.2786250114440918D);
            this.groupHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox47,
            this.textBox35,
            this.shape5,
            this.panel012,
            this.panel01IpAddress,
            this.panel02OperationSystem,
            this.panel03OrganizationUnit,
            this.panel04FilesScanned,
            this.panel05TotalFilesFound,
            this.panel06,
            this.panel07,
            this.panel08,
            this.panel010,
            this.panel011,
            this.panel09});
            this.groupHeaderSection.Name = "groupHeaderSection";
            this.groupHeaderSection.PageBreak = Telerik.Reporting.PageBreak.Before;
            this.groupHeaderSection.Style.BackgroundColor = System.Drawing.Color.Empty;
            // 
            // textBox47
            // 
            this.textBox47.Bindings.Add(new Telerik.Reporting.Binding("Visible", "=RowNumber()=1"));
            this.textBox47.CanShrink = true;
            this.textBox47.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Inch(0.026656843721866608D));
            this.textBox47.Multiline = false;
            this.textBox47.Name = "textBox47";
            this.textBox47.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.914690971374512D), Telerik.Reporting.Drawing.Unit.Cm(0.6999006867408752D));
            this.textBox47.Style.Color = System.Drawing.Color.DimGray;
            this.textBox47.Style.Font.Name = "Segoe UI Semibold";
            this.textBox47.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13.5D);
            this.textBox47.TextWrap = false;
            this.textBox47.Value = "Details per Device";
            // 
            // textBox35
            // 
            this.textBox35.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.9706289768218994D));
            this.textBox35.Multiline = false;
            this.textBox35.Name = "textBox35";
            this.textBox35.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.7000002861022949D), Telerik.Reporting.Drawing.Unit.Cm(0.69854319000244141D));
            this.textBox35.Style.Color = System.Drawing.Color.DimGray;
            this.textBox35.Style.Font.Name = "Segoe UI Semibold";
            this.textBox35.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.textBox35.TextWrap = false;
            this.textBox35.Value = "=Fields.HostName";
            // 
            // shape5
            // 
            formattingRule1.Filters.Add(new Telerik.Reporting.Filter("= CInt(Fields.TargetVerdict)", Telerik.Reporting.FilterOperator.Equal, "0"));
            formattingRule1.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(206)))), ((int)(((byte)(213)))));
            formattingRule2.Filters.Add(new Telerik.Reporting.Filter("= CInt(Fields.TargetVerdict)", Telerik.Reporting.FilterOperator.Equal, "1"));
            formattingRule2.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(199)))), ((int)(((byte)(54)))));
            formattingRule3.Filters.Add(new Telerik.Reporting.Filter("= CInt(Fields.TargetVerdict)", Telerik.Reporting.FilterOperator.Equal, "2"));
            formattingRule3.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(71)))), ((int)(((byte)(74)))));
            formattingRule4.Filters.Add(new Telerik.Reporting.Filter("= CInt(Fields.TargetVerdict)", Telerik.Reporting.FilterOperator.Equal, "3"));
            formattingRule4.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(199)))), ((int)(((byte)(0)))));
            formattingRule5.Filters.Add(new Telerik.Reporting.Filter("=Fields.TargetVerdict", Telerik.Reporting.FilterOperator.Equal, "4"));
            formattingRule5.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(133)))), ((int)(((byte)(194)))));
            this.shape5.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1,
            formattingRule2,
            formattingRule3,
            formattingRule4,
            formattingRule5});
            this.shape5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.66145831346511841D), Telerik.Reporting.Drawing.Unit.Cm(1.8702098131179809D));
            this.shape5.Name = "shape5";
            this.shape5.ShapeType = new Telerik.Reporting.Drawing.Shapes.LineShape(Telerik.Reporting.Drawing.Shapes.LineDirection.NS);
            this.shape5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.29999998211860657D), Telerik.Reporting.Drawing.Unit.Cm(8.050203323364258D));
            this.shape5.Stretch = false;
            this.shape5.Style.BackgroundColor = System.Drawing.Color.White;
            this.shape5.Style.Color = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(199)))), ((int)(((byte)(54)))));
            this.shape5.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(2D);
            // 
            // panel012
            // 
            this.panel012.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox52,
            this.textBox37});
            this.panel012.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(9.3314733505249023D));
            this.panel012.Name = "panel012";
            this.panel012.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6000021100044251D));
            this.panel012.Style.BackgroundColor = System.Drawing.Color.Empty;
            // 
            // textBox52
            // 
            this.textBox52.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox52.Name = "textBox52";
            this.textBox52.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox52.Style.Color = System.Drawing.Color.DimGray;
            this.textBox52.Style.Font.Name = "Segoe UI";
            this.textBox52.Value = "APT Risk Assessment:";
            // 
            // textBox37
            // 
            this.textBox37.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox37.Name = "textBox37";
            this.textBox37.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox37.Style.Color = System.Drawing.Color.DimGray;
            this.textBox37.Style.Font.Name = "Segoe UI";
            this.textBox37.Value = "= Fields.TargetVerdictString";
            // 
            // panel01IpAddress
            // 
            this.panel01IpAddress.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox65,
            this.textBox50});
            this.panel01IpAddress.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(1.8702098131179809D));
            this.panel01IpAddress.Name = "panel01IpAddress";
            this.panel01IpAddress.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.356664657592773D), Telerik.Reporting.Drawing.Unit.Cm(0.61981141567230225D));
            this.panel01IpAddress.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            // 
            // textBox65
            // 
            this.textBox65.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox65.Name = "textBox65";
            this.textBox65.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox65.Style.Color = System.Drawing.Color.DimGray;
            this.textBox65.Style.Font.Name = "Segoe UI";
            this.textBox65.Value = "IP Address:";
            // 
            // textBox50
            // 
            this.textBox50.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox50.Name = "textBox50";
            this.textBox50.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox50.Style.Color = System.Drawing.Color.DimGray;
            this.textBox50.Style.Font.Name = "Segoe UI";
            this.textBox50.Value = "= Fields.IPAddress";
            // 
            // panel02OperationSystem
            // 
            this.panel02OperationSystem.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox64,
            this.textBox49});
            this.panel02OperationSystem.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(2.5581271648406982D));
            this.panel02OperationSystem.Name = "panel02OperationSystem";
            this.panel02OperationSystem.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6000021100044251D));
            // 
            // textBox64
            // 
            this.textBox64.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox64.Name = "textBox64";
            this.textBox64.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox64.Style.Color = System.Drawing.Color.DimGray;
            this.textBox64.Style.Font.Name = "Segoe UI";
            this.textBox64.Value = "Operating System:";
            // 
            // textBox49
            // 
            this.textBox49.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox49.Name = "textBox49";
            this.textBox49.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox49.Style.Color = System.Drawing.Color.DimGray;
            this.textBox49.Style.Font.Name = "Segoe UI";
            this.textBox49.Value = "= Fields.OsName";
            // 
            // panel03OrganizationUnit
            // 
            this.panel03OrganizationUnit.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= IIF(Len(Fields.OrganizationUnit) <> 0, True, False)"));
            this.panel03OrganizationUnit.CanShrink = true;
            this.panel03OrganizationUnit.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox63,
            this.textBox48});
            this.panel03OrganizationUnit.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(3.2195835113525391D));
            this.panel03OrganizationUnit.Name = "panel03OrganizationUnit";
            this.panel03OrganizationUnit.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.65291661024093628D));
            this.panel03OrganizationUnit.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            // 
            // textBox63
            // 
            this.textBox63.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(-1.314199582491682E-10D));
            this.textBox63.Name = "textBox63";
            this.textBox63.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox63.Style.Color = System.Drawing.Color.DimGray;
            this.textBox63.Style.Font.Name = "Segoe UI";
            this.textBox63.Value = "Organizational Unit:";
            // 
            // textBox48
            // 
            this.textBox48.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(-1.314199582491682E-10D));
            this.textBox48.Name = "textBox48";
            this.textBox48.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox48.Style.Color = System.Drawing.Color.DimGray;
            this.textBox48.Style.Font.Name = "Segoe UI";
            this.textBox48.Value = "= Fields.OrganizationUnit";
            // 
            // panel04FilesScanned
            // 
            this.panel04FilesScanned.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox58,
            this.textBox43});
            this.panel04FilesScanned.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(3.9604141712188721D));
            this.panel04FilesScanned.Name = "panel04FilesScanned";
            this.panel04FilesScanned.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6000021100044251D));
            // 
            // textBox58
            // 
            this.textBox58.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox58.Name = "textBox58";
            this.textBox58.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox58.Style.Color = System.Drawing.Color.DimGray;
            this.textBox58.Style.Font.Name = "Segoe UI";
            this.textBox58.Value = "Total Files Scanned:";
            // 
            // textBox43
            // 
            this.textBox43.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox43.Name = "textBox43";
            this.textBox43.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox43.Style.Color = System.Drawing.Color.DimGray;
            this.textBox43.Style.Font.Name = "Segoe UI";
            this.textBox43.Value = "= Fields.TotalFilesCount";
            // 
            // panel05TotalFilesFound
            // 
            this.panel05TotalFilesFound.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox57,
            this.textBox42});
            this.panel05TotalFilesFound.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(4.6218719482421875D));
            this.panel05TotalFilesFound.Name = "panel05TotalFilesFound";
            this.panel05TotalFilesFound.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6000021100044251D));
            this.panel05TotalFilesFound.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            // 
            // textBox57
            // 
            this.textBox57.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox57.Name = "textBox57";
            this.textBox57.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox57.Style.Color = System.Drawing.Color.DimGray;
            this.textBox57.Style.Font.Name = "Segoe UI";
            this.textBox57.Value = "Trusted Files Found:";
            // 
            // textBox42
            // 
            this.textBox42.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox42.Name = "textBox42";
            this.textBox42.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox42.Style.Color = System.Drawing.Color.DimGray;
            this.textBox42.Style.Font.Name = "Segoe UI";
            this.textBox42.Value = "= Fields.SafeFilesCount";
            // 
            // panel06
            // 
            this.panel06.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox56,
            this.textBox41});
            this.panel06.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(5.2833261489868164D));
            this.panel06.Name = "panel06";
            this.panel06.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6000021100044251D));
            // 
            // textBox56
            // 
            this.textBox56.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox56.Name = "textBox56";
            this.textBox56.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox56.Style.Color = System.Drawing.Color.DimGray;
            this.textBox56.Style.Font.Name = "Segoe UI";
            this.textBox56.Value = "Unknown Files Found:";
            // 
            // textBox41
            // 
            this.textBox41.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox41.Name = "textBox41";
            this.textBox41.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox41.Style.Color = System.Drawing.Color.DimGray;
            this.textBox41.Style.Font.Name = "Segoe UI";
            this.textBox41.Value = "= Fields.UnknownFilesCount";
            // 
            // panel07
            // 
            this.panel07.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox55,
            this.textBox40});
            this.panel07.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(5.9447870254516602D));
            this.panel07.Name = "panel07";
            this.panel07.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6000021100044251D));
            this.panel07.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            // 
            // textBox55
            // 
            this.textBox55.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox55.Name = "textBox55";
            this.textBox55.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox55.Style.Color = System.Drawing.Color.DimGray;
            this.textBox55.Style.Font.Name = "Segoe UI";
            this.textBox55.Value = "Malicious Files Found:";
            // 
            // textBox40
            // 
            this.textBox40.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox40.Name = "textBox40";
            this.textBox40.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox40.Style.Color = System.Drawing.Color.DimGray;
            this.textBox40.Style.Font.Name = "Segoe UI";
            this.textBox40.Value = "= Fields.MalwareFilesCount";
            // 
            // panel08
            // 
            this.panel08.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox61,
            this.textBox60});
            this.panel08.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(6.6062469482421875D));
            this.panel08.Name = "panel08";
            this.panel08.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6000021100044251D));
            this.panel08.Style.BackgroundColor = System.Drawing.Color.Empty;
            // 
            // textBox61
            // 
            this.textBox61.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox61.Name = "textBox61";
            this.textBox61.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox61.Style.Color = System.Drawing.Color.DimGray;
            this.textBox61.Style.Font.Name = "Segoe UI";
            this.textBox61.Value = "In Analysis	:";
            // 
            // textBox60
            // 
            this.textBox60.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox60.Name = "textBox60";
            this.textBox60.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox60.Style.Color = System.Drawing.Color.DimGray;
            this.textBox60.Style.Font.Name = "Segoe UI";
            this.textBox60.Value = "= Fields.PendingAnalysisFilesCount";
            // 
            // panel010
            // 
            this.panel010.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox62,
            this.textBox1});
            this.panel010.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(7.955628871917725D));
            this.panel010.Name = "panel010";
            this.panel010.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6000021100044251D));
            this.panel010.Style.BackgroundColor = System.Drawing.Color.Empty;
            // 
            // textBox62
            // 
            this.textBox62.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox62.Name = "textBox62";
            this.textBox62.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox62.Style.Color = System.Drawing.Color.DimGray;
            this.textBox62.Style.Font.Name = "Segoe UI";
            this.textBox62.Value = "Running Programs:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox1.Style.Color = System.Drawing.Color.DimGray;
            this.textBox1.Style.Font.Name = "Segoe UI";
            this.textBox1.Value = "=Fields.RunningProgramsCount";
            // 
            // panel011
            // 
            this.panel011.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox53,
            this.textBox38});
            this.panel011.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(8.617093086242676D));
            this.panel011.Name = "panel011";
            this.panel011.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6529166102409363D));
            this.panel011.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            // 
            // textBox53
            // 
            this.textBox53.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(-1.314199582491682E-10D));
            this.textBox53.Name = "textBox53";
            this.textBox53.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox53.Style.Color = System.Drawing.Color.DimGray;
            this.textBox53.Style.Font.Name = "Segoe UI";
            this.textBox53.Value = "Autorun Programs:		";
            // 
            // textBox38
            // 
            this.textBox38.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(-1.314199582491682E-10D));
            this.textBox38.Name = "textBox38";
            this.textBox38.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox38.Style.Color = System.Drawing.Color.DimGray;
            this.textBox38.Style.Font.Name = "Segoe UI";
            this.textBox38.Value = "= Fields.AutorunsCount";
            // 
            // panel09
            // 
            this.panel09.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox36,
            this.textBox39});
            this.panel09.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.3493750095367432D), Telerik.Reporting.Drawing.Unit.Cm(7.2677083015441895D));
            this.panel09.Name = "panel09";
            this.panel09.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(14.355831146240234D), Telerik.Reporting.Drawing.Unit.Cm(0.6000021100044251D));
            this.panel09.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            // 
            // textBox36
            // 
            this.textBox36.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.50000029802322388D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox36.Name = "textBox36";
            this.textBox36.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.6600000858306885D), Telerik.Reporting.Drawing.Unit.Cm(0.59999972581863403D));
            this.textBox36.Style.Color = System.Drawing.Color.DimGray;
            this.textBox36.Style.Font.Name = "Segoe UI";
            this.textBox36.Value = "Not Analyzed:";
            // 
            // textBox39
            // 
            this.textBox39.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1129155158996582D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox39.Name = "textBox39";
            this.textBox39.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.2429161071777344D), Telerik.Reporting.Drawing.Unit.Cm(0.59999996423721313D));
            this.textBox39.Style.Color = System.Drawing.Color.DimGray;
            this.textBox39.Style.Font.Name = "Segoe UI";
            this.textBox39.Value = "= Fields.FailedToAnalyzeFilesCount";
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.13229171931743622D);
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(1.4000009298324585D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.subReportFiles});
            this.detail.Name = "detail";
            // 
            // subReportFiles
            // 
            this.subReportFiles.Bindings.Add(new Telerik.Reporting.Binding("Visible", resources.GetString("subReportFiles.Bindings")));
            this.subReportFiles.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.18333366513252258D));
            this.subReportFiles.Name = "subReportFiles";
            typeReportSource1.Parameters.Add(new Telerik.Reporting.Parameter("DataSourceBinding", "EndPointFiles"));
            typeReportSource1.TypeName = "MINEVEX.Core.TelerikReports.Template.FileDetailsSubreportFAT, MINEVEX.Core, Version=" +
    "2.0.0.0, Culture=neutral, PublicKeyToken=null";
            this.subReportFiles.ReportSource = typeReportSource1;
            this.subReportFiles.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.8587503433227539D), Telerik.Reporting.Drawing.Unit.Cm(1.0322916507720947D));
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.13229171931743622D);
            this.pageFooterSection1.Name = "pageFooterSection1";
            // 
            // dsModule
            // 
            this.dsModule.DataSource = typeof(MINEVEX.Core.Reports.ScanResultValkyrie);
            this.dsModule.Name = "dsModule";
            // 
            // Devices
            // 
            this.DataSource = this.dsModule;
            group1.GroupFooter = this.groupFooterSection;
            group1.GroupHeader = this.groupHeaderSection;
            group1.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.IPAddress"));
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
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule2.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule2.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule2});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(15.858750343322754D);
            this.ItemDataBinding += new System.EventHandler(this.Devices_ItemDataBinding);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        private Telerik.Reporting.GroupFooterSection groupFooterSection;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection;
        private Telerik.Reporting.TextBox textBox47;
        private Telerik.Reporting.TextBox textBox35;
        private Telerik.Reporting.Shape shape5;
        private Telerik.Reporting.Panel panel012;
        private Telerik.Reporting.TextBox textBox52;
        private Telerik.Reporting.TextBox textBox37;
        private Telerik.Reporting.Panel panel01IpAddress;
        private Telerik.Reporting.TextBox textBox65;
        private Telerik.Reporting.TextBox textBox50;
        private Telerik.Reporting.Panel panel02OperationSystem;
        private Telerik.Reporting.TextBox textBox64;
        private Telerik.Reporting.TextBox textBox49;
        private Telerik.Reporting.Panel panel03OrganizationUnit;
        private Telerik.Reporting.TextBox textBox63;
        private Telerik.Reporting.TextBox textBox48;
        private Telerik.Reporting.Panel panel04FilesScanned;
        private Telerik.Reporting.TextBox textBox58;
        private Telerik.Reporting.TextBox textBox43;
        private Telerik.Reporting.Panel panel05TotalFilesFound;
        private Telerik.Reporting.TextBox textBox57;
        private Telerik.Reporting.TextBox textBox42;
        private Telerik.Reporting.Panel panel06;
        private Telerik.Reporting.TextBox textBox56;
        private Telerik.Reporting.TextBox textBox41;
        private Telerik.Reporting.Panel panel07;
        private Telerik.Reporting.TextBox textBox55;
        private Telerik.Reporting.TextBox textBox40;
        private Telerik.Reporting.Panel panel08;
        private Telerik.Reporting.TextBox textBox61;
        private Telerik.Reporting.TextBox textBox60;
        private Telerik.Reporting.Panel panel010;
        private Telerik.Reporting.TextBox textBox62;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.Panel panel011;
        private Telerik.Reporting.TextBox textBox53;
        private Telerik.Reporting.TextBox textBox38;
        private Telerik.Reporting.Panel panel09;
        private Telerik.Reporting.TextBox textBox36;
        private Telerik.Reporting.TextBox textBox39;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        private Telerik.Reporting.ObjectDataSource dsModule;
        private Telerik.Reporting.SubReport subReportFiles;
    }
}
