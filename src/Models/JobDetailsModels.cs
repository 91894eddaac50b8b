/*
 * Entity Framework entity for the JobDetail table; each job row is referenced by users through
 * UserModels.JobId.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EasyProjectDB.Models

{
    [Table("JobDetail")]
    public class JobDetailsModels
    {
        [Key]
        public int JobId { get; set; }
        public int JobPercent { get; set; }
        [MaxLength(1000)]
        public string JobDescription { get; set; }
        public int JobLevel { get; set; }
        /// <summary>
        /// Navigation side of the one-to-many link keyed by UserModels.JobId.
        /// </summary>
        public ICollection<UserModels> User { get; set; }
    }
}
