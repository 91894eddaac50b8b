namespace EasyProjectDB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _new : DbMigration
    {
        public override void Up()
        {
            // No foreign key ties this table to Users, so username is free text capped at 10
            // characters while Users.UserName allows 50. Every date column is non-nullable, so a
            // row cannot be saved without a logout date.
            CreateTable(
                "dbo.LogInOuts",
                c => new
                    {
                        LogInOutid = c.Int(nullable: false, identity: true),
                        username = c.String(maxLength: 10),
                        LoginDate = c.DateTime(nullable: false),
                        LogoutDate = c.DateTime(nullable: false),
                        CallinHR = c.DateTime(nullable: false),
                        CallInAC = c.DateTime(nullable: false),
                        CallInCompany = c.DateTime(nullable: false),
                        Notes = c.String(maxLength: 1000),
                    })
                .PrimaryKey(t => t.LogInOutid);
            
            // JobId is required and cascades, so each user must point at an existing JobDetail
            // row, and deleting that job deletes its users.
            CreateTable(
                "dbo.Users",
                c => new
                    {
                        UserId = c.Int(nullable: false, identity: true),
                        UserName = c.String(maxLength: 50),
                        Password = c.String(maxLength: 50),
                        FullName = c.String(maxLength: 50),
                        Email = c.String(maxLength: 50),
                        PrivilageInSystem = c.Int(nullable: false),
                        LastLoginDate = c.DateTime(nullable: false),
                        PersonalPersonalAddress = c.String(maxLength: 50),
                        PersonalFactoryAddress = c.String(maxLength: 50),
                        PersonalPhoneNumber = c.String(maxLength: 50),
                        PersonalMobileNumber = c.String(maxLength: 15),
                        AskForPrivilage = c.Int(nullable: false),
                        JobId = c.Int(nullable: false),
                        LastChangedDate = c.DateTime(nullable: false),
                        Is_Used = c.Boolean(nullable: false),
                        Manager = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.UserId)
                .ForeignKey("dbo.JobDetail", t => t.JobId, cascadeDelete: true)
                .Index(t => t.JobId);
            
            CreateTable(
                "dbo.JobDetail",
                c => new
                    {
                        JobId = c.Int(nullable: false, identity: true),
                        x = c.Int(nullable: false),
                        y = c.Int(nullable: false),
                        Salary = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.JobId);
            
            // This table stands alone, with no column linking a request to a user or job.
            CreateTable(
                "dbo.RequestsTable",
                c => new
                    {
                        RequestId = c.Int(nullable: false, identity: true),
                        ExpectedDateToEndingWork = c.DateTime(nullable: false),
                        Notes = c.String(maxLength: 400),
                    })
                .PrimaryKey(t => t.RequestId);
            
        }
        
        public override void Down()
        {
            // The index and foreign key go first so JobDetail can be dropped while Users still
            // exists.
            DropIndex("dbo.Users", new[] { "JobId" });
            DropForeignKey("dbo.Users", "JobId", "dbo.JobDetail");
            DropTable("dbo.RequestsTable");
            DropTable("dbo.JobDetail");
            DropTable("dbo.Users");
            DropTable("dbo.LogInOuts");
        }
    }
}
