/*
 * Entity Framework entity for RequestsTable holding a request timestamp and free text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;


namespace EasyProjectDB.Models
{
    [Table("RequestsTable")]
    public class RequestsModels
    {
        [Key]
        public int RequestId { get; set; }
        /// <summary>
        /// DataType only hints how the value is displayed or edited.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime RequestDate { get; set; }
        [MaxLength(400)]
        public string  RequestFreeText { get; set; }
    }
}
