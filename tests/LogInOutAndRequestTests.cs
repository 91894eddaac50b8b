/*
 * Checks that login records and requests written to a new database come back field for field
 * through a new context, and that an over-long user id or free text is refused. NewDatabase from
 * SchemaTests resets the shared file before each test, and Fields turns each row into one string
 * of its value-type and string properties for the comparisons.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;
using EasyProjectDB.Models;
using Xunit;

namespace EasyProjectDB.Tests
{
    public class LogInOutAndRequestTests
    {
        /// <summary>
        /// Date, minutes and seconds are fixed, so only the hour varies: At(1) is 01:15:30.
        /// </summary>
        static DateTime At(int hour) => new DateTime(2024, 3, 4, hour, 15, 30);

        [Fact]
        public void LoginRecordsAreStoredAndReadBackAndALongUserIdIsRefused()
        {
            SchemaTests.NewDatabase();
            // Record i takes hours i to i+4 across its five date fields, so record 1 uses 1 to 5
            // and record 2 uses 2 to 6, and a swapped column would show up in the comparison.
            var records = new[] { 1, 2 }.Select(i => new LogInOutModels { LogInOutUserId = "user" + i, LogInOutDate = At(i), LogInOutEntryDate = At(i + 1),
                LogInOutEntryTime = At(i + 2), LogInOutExitDate = At(i + 3), LogInOutExitTime = At(i + 4), LogInOutComment = "shift " + i }).ToList();
            using (var db = new dbAccess())
            {
                db.LogInOuts.AddRange(records);
                db.SaveChanges();
                // Eleven characters, one past the limit in the expected message; the two records
                // above were already saved, so this failure leaves them stored.
                db.LogInOuts.Add(new LogInOutModels { LogInOutUserId = "12345678901" });
                var error = Assert.Throws<DbEntityValidationException>(() => db.SaveChanges());
                Assert.Equal("UserId must be 10 characters or less", error.EntityValidationErrors.Single().ValidationErrors.Single().ErrorMessage);
            }
            // SaveChanges wrote the generated keys back into the records, so the expected strings
            // include the keys, and ordering by key lines the rows up with insert order.
            using (var db = new dbAccess())
                Assert.Equal(records.Select(SchemaTests.Fields), db.LogInOuts.OrderBy(r => r.LogInOutid).ToList().Select(SchemaTests.Fields));
        }

        [Fact]
        public void RequestsAreStoredAndReadBackAndALongFreeTextIsRefused()
        {
            SchemaTests.NewDatabase();
            var requests = new[] { 1, 2 }.Select(i => new RequestsModels { RequestDate = At(i), RequestFreeText = "day off " + i }).ToList();
            using (var db = new dbAccess())
            {
                db.Requests.AddRange(requests);
                db.SaveChanges();
                db.Requests.Add(new RequestsModels { RequestFreeText = new string('x', 401) });
                // Only the exception type is checked here, not the message or the property.
                Assert.Throws<DbEntityValidationException>(() => db.SaveChanges());
            }
            using (var db = new dbAccess())
                Assert.Equal(requests.Select(SchemaTests.Fields), db.Requests.OrderBy(r => r.RequestId).ToList().Select(SchemaTests.Fields));
        }
    }
}
