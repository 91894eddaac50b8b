/*
 * Entity Framework entity mapped to the LogInOuts table, one row per log-in/log-out record keyed
 * by LogInOutid.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace EasyProjectDB.Models
{
    [Table("LogInOuts")]
    public class LogInOutModels
    { 
        [Key]
        public int LogInOutid { get; set; }
        /// <summary>
        /// MaxLength both sizes the column and fails validation past ten characters with the given
        /// message.
        /// </summary>
        [MaxLength(10, ErrorMessage = "UserId must be 10 characters or less")]
        public string LogInOutUserId { get; set; }
        public DateTime LogInOutDate { get; set; }
        public DateTime LogInOutEntryDate { get; set; }
        public DateTime LogInOutEntryTime { get; set; }
        public DateTime LogInOutExitDate { get; set; }
        public DateTime LogInOutExitTime { get; set; }

        [MaxLength(1000)]
        public string LogInOutComment { get; set; }
    }
}
