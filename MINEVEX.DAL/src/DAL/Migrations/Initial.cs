namespace MINEVEX.DAL.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Initial : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Initial));
        
        string IMigrationMetadata.Id
        {
            get { return "201703151000579_Initial"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.AptScanOperationResults",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        OperationUid = c.Guid(nullable: false),
                        BeginTime = c.DateTime(nullable: false),
                        EndTime = c.DateTime(),
                        Status = c.String(maxLength: 4000),
                        Result = c.Int(),
                        AnalysisResult = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.OperationUid, unique: true);
            
            CreateTable(
                "dbo.AptScanResults",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        TargetUid = c.Guid(nullable: false),
                        TaskType = c.Int(nullable: false),
                        ScanTargetUid = c.String(maxLength: 20),
                        LastPresetTimeValue = c.String(nullable: false, maxLength: 1000),
                        LastPresetTimeValue_MemoryDump = c.String(maxLength: 50),
                        OverAllAscore = c.Boolean(nullable: false),
                        MemoryDump_Ascore = c.Boolean(nullable: false),
                        IncidentId = c.String(maxLength: 100),
                        MemoryDump_LogData = c.String(maxLength: 4000),
                        MemoryDump_LogFilePath = c.String(maxLength: 4000),
                        OtherJsonData = c.Boolean(nullable: false),
                        VMWareGeneralAPI_Ascore = c.Boolean(nullable: false),
                        OperationResultId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AptScanOperationResults", t => t.OperationResultId, cascadeDelete: true)
                .Index(t => t.TargetUid)
                .Index(t => t.OperationResultId);
            
            CreateTable(
                "dbo.Modules",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 40),
                        ScriptCode = c.String(maxLength: 4000),
                        ExistsInRedHat = c.Int(nullable: false),
                        ExistsInMicrosoft = c.Int(nullable: false),
                        Sha1 = c.String(nullable: false, maxLength: 4000),
                        AptScanResultId = c.Long(nullable: false),
                        StartTime = c.DateTime(),
                        Progress = c.Long(nullable: false),
                        Status = c.String(maxLength: 6),
                        DetailsStartTime = c.DateTime(),
                        DetailsEndTime = c.DateTime(),
                        DetailsCurrentStatus = c.DateTime(),
                        ScriptScoreLog = c.String(maxLength: 4000),
                        DynamicScoreLog = c.String(maxLength: 4000),
                        DetailsDetectedMessage = c.String(maxLength: 300),
                        DetailsHitRules = c.String(maxLength: 4000),
                        DetailsErrorMessage = c.String(maxLength: 4000),
                        Result = c.Int(nullable: false),
                        HistoryStepInfo = c.String(maxLength: 4000),
                        DynamicScore = c.String(maxLength: 20),
                        OperationResultId = c.Int(nullable: false),
                        DynamicDetailedScoreReason = c.String(nullable: false, maxLength: 128),
                        ValkyrieDetails_ValkyrieScanInfoId = c.Int(),
                        ValkyrieDetails_Sha1 = c.String(maxLength: 40),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AptScanResults", t => t.AptScanResultId, cascadeDelete: true)
                .ForeignKey("dbo.ValkyrieFileInfoes", t => new { t.ValkyrieDetails_ValkyrieScanInfoId, t.ValkyrieDetails_Sha1 })
                .Index(t => t.Sha1)
                .Index(t => t.AptScanResultId)
                .Index(t => t.OperationResultId)
                .Index(t => new { t.ValkyrieDetails_ValkyrieScanInfoId, t.ValkyrieDetails_Sha1 });
            
            CreateTable(
                "dbo.ValkyrieFileInfoes",
                c => new
                    {
                        ValkyrieScanInfoId = c.Int(nullable: false),
                        Sha1 = c.String(nullable: false, maxLength: 40),
                        Score = c.Single(),
                        Log = c.String(maxLength: 4000),
                        Md5 = c.String(maxLength: 4000),
                        Inf = c.Int(nullable: false),
                        Antivirus = c.Boolean(nullable: false),
                        Valkyrie = c.Boolean(nullable: false),
                        ThirdPart_Json = c.String(maxLength: 4000),
                    })
                .PrimaryKey(t => new { t.ValkyrieScanInfoId, t.Sha1 })
                .ForeignKey("dbo.ValkyrieScanInfoes", t => t.ValkyrieScanInfoId, cascadeDelete: true)
                .Index(t => t.ValkyrieScanInfoId);
            
            CreateTable(
                "dbo.ValkyrieScanInfoes",
                c => new
                    {
                        AptScanOperationResultId = c.Int(nullable: false),
                        SpecimenInfo = c.String(maxLength: 100),
                        SpecimenPath = c.String(maxLength: 100),
                        CreateTime = c.DateTime(nullable: false),
                        UpdateTime = c.DateTime(),
                        Status = c.Boolean(),
                        EndTime = c.DateTime(),
                        Message = c.String(maxLength: 4000),
                    })
                .PrimaryKey(t => t.AptScanOperationResultId)
                .ForeignKey("dbo.AptScanOperationResults", t => t.AptScanOperationResultId)
                .Index(t => t.AptScanOperationResultId);
            
            CreateTable(
                "dbo.Emails",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Email = c.String(maxLength: 128),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.AptScanResults", "OperationResultId", "dbo.AptScanOperationResults");
            DropForeignKey("dbo.Modules", new[] { "ValkyrieDetails_ValkyrieScanInfoId", "ValkyrieDetails_Sha1" }, "dbo.ValkyrieFileInfoes");
            DropForeignKey("dbo.ValkyrieFileInfoes", "ValkyrieScanInfoId", "dbo.ValkyrieScanInfoes");
            DropForeignKey("dbo.ValkyrieScanInfoes", "AptScanOperationResultId", "dbo.AptScanOperationResults");
            DropForeignKey("dbo.Modules", "AptScanResultId", "dbo.AptScanResults");
            DropIndex("dbo.ValkyrieScanInfoes", new[] { "AptScanOperationResultId" });
            DropIndex("dbo.ValkyrieFileInfoes", new[] { "ValkyrieScanInfoId" });
            DropIndex("dbo.Modules", new[] { "ValkyrieDetails_ValkyrieScanInfoId", "ValkyrieDetails_Sha1" });
            DropIndex("dbo.Modules", new[] { "OperationResultId" });
            DropIndex("dbo.Modules", new[] { "AptScanResultId" });
            DropIndex("dbo.Modules", new[] { "Sha1" });
            DropIndex("dbo.AptScanResults", new[] { "OperationResultId" });
            DropIndex("dbo.AptScanResults", new[] { "TargetUid" });
            DropIndex("dbo.AptScanOperationResults", new[] { "OperationUid" });
            DropTable("dbo.Emails");
            DropTable("dbo.ValkyrieScanInfoes");
            DropTable("dbo.ValkyrieFileInfoes");
            DropTable("dbo.Modules");
            DropTable("dbo.AptScanResults");
            DropTable("dbo.AptScanOperationResults");
        }
    }
}
