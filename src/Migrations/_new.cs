/*
 * Defines a schema migration that creates four tables and removes them again in reverse. Up builds
 * tables for login records, users, job details and requests, each with a database-generated
 * integer key. Only Users links to another table, through JobId referencing JobDetail. Down undoes
 * Up by first removing that link and its index, then dropping all four tables.
 */
namespace EasyProjectDB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _new : DbMigration
    {
        public override void Up()
        {
            // Entry and exit dates and times are separate required DateTime columns, and the user
            // id is a string of at most 10 characters with no foreign key to Users.
            CreateTable(
                "dbo.LogInOuts",
                c => new
                    {
                        LogInOutid = c.Int(nullable: false, identity: true),
                        LogInOutUserId = c.String(maxLength: 10),
                        LogInOutDate = c.DateTime(nullable: false),
                        LogInOutEntryDate = c.DateTime(nullable: false),
                        LogInOutEntryTime = c.DateTime(nullable: false),
                        LogInOutExitDate = c.DateTime(nullable: false),
                        LogInOutExitTime = c.DateTime(nullable: false),
                        LogInOutComment = c.String(maxLength: 1000),
                    })
                .PrimaryKey(t => t.LogInOutid);
            
            // JobId is required, so every user row must point to an existing JobDetail row. With
            // cascadeDelete, deleting a job also deletes its users, and the index on JobId serves
            // lookups along that link.
            CreateTable(
                "dbo.Users",
                c => new
                    {
                        UserId = c.Int(nullable: false, identity: true),
                        UserFirstName = c.String(maxLength: 50),
                        UserLastName = c.String(maxLength: 50),
                        UserPassword = c.String(maxLength: 50),
                        UserUserName = c.String(maxLength: 50),
                        UserAge = c.Int(nullable: false),
                        UserDateOfBirth = c.DateTime(nullable: false),
                        UserMaritualStatus = c.String(maxLength: 50),
                        UserCity = c.String(maxLength: 50),
                        UserAddress = c.String(maxLength: 50),
                        UserPhone = c.String(maxLength: 15),
                        UserSickDays = c.Int(nullable: false),
                        JobId = c.Int(nullable: false),
                        UserCreateDate = c.DateTime(nullable: false),
                        UserIsDisable = c.Boolean(nullable: false),
                        UserDaysOff = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.UserId)
                .ForeignKey("dbo.JobDetail", t => t.JobId, cascadeDelete: true)
                .Index(t => t.JobId);
            
            // Job rows are the principal side of the Users link, and JobPercent and JobLevel are
            // required integers.
            CreateTable(
                "dbo.JobDetail",
                c => new
                    {
                        JobId = c.Int(nullable: false, identity: true),
                        JobPercent = c.Int(nullable: false),
                        JobDescription = c.String(maxLength: 1000),
                        JobLevel = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.JobId);
            
            CreateTable(
                "dbo.RequestsTable",
                c => new
                    {
                        RequestId = c.Int(nullable: false, identity: true),
                        RequestDate = c.DateTime(nullable: false),
                        RequestFreeText = c.String(maxLength: 400),
                    })
                .PrimaryKey(t => t.RequestId);
            
        }
        
        /// <summary>
        /// Reverses Up. The foreign key and its index are removed before any table is dropped,
        /// because JobDetail cannot be dropped while Users still references it.
        /// </summary>
        public override void Down()
        {
            DropIndex("dbo.Users", new[] { "JobId" });
            DropForeignKey("dbo.Users", "JobId", "dbo.JobDetail");
            DropTable("dbo.RequestsTable");
            DropTable("dbo.JobDetail");
            DropTable("dbo.Users");
            DropTable("dbo.LogInOuts");
        }
    }
}
