/*
 * Entity Framework entity for the Users table; each user belongs to one job through JobId, which
 * EF loads into JobDetail.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EasyProjectDB.Models
{
        [Table("Users")]
    public class UserModels
    {
        [Key]
        public int UserId { get; set; }
        [MaxLength(50)]
        public string UserFirstName { get; set; }
        [MaxLength(50)]
        public string UserLastName { get; set; }
        [MaxLength(50)]
        public string UserPassword { get; set; }
        [MaxLength(50)]
        public string UserUserName { get; set; }
            
        public int UserAge { get; set; }
        public DateTime UserDateOfBirth { get; set; }
        [MaxLength(50)]
        public string UserMaritualStatus { get; set; }
        [MaxLength(50)]
        public string UserCity { get; set; }
        [MaxLength(50)]
        public string UserAddress { get; set; }
        /// <summary>
        /// Phone adds format validation on top of the 15-character length limit.
        /// </summary>
        [Phone]
        [MaxLength(15)]
        public string UserPhone { get; set; }
        public int UserSickDays { get; set; }
        public int UserDaysOff { get; set; }
        public DateTime UserCreateDate { get; set; }
        public bool UserIsDisable { get; set; }

        /// <summary>
        /// Non-nullable int, so every user row requires a matching JobDetail key.
        /// </summary>
        public int JobId { get; set; }
        /// <summary>
        /// ForeignKey names JobId as the column backing this navigation property, pairing it with
        /// JobDetailsModels.User.
        /// </summary>
        [ForeignKey("JobId")]
        public JobDetailsModels JobDetail { get; set; }


    }
}
