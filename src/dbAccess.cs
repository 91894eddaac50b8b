/*
 * Entity Framework context exposing login/logout records, users, requests and job details as table
 * sets that can be queried and saved.
 */
using EasyProjectDB.Models;
using System.Data.Entity;

namespace EasyProjectDB
{
    public class dbAccess : DbContext
    {
        /// <summary>
        /// The base call passes umbracoDbDSN as the name or connection string for the database this
        /// context opens.
        /// </summary>
        public dbAccess()
            : base("umbracoDbDSN")
        {

        }

        public DbSet<LogInOutModels> LogInOuts{get; set;}
        public DbSet<UserModels> Users { get; set; }
        public DbSet<RequestsModels> Requests { get; set; }
        public DbSet<JobDetailsModels> JobDetails { get; set; }
    }
}
