/*
 * Tests users and their job: SaveJob stores a job, then users that point at its generated key. The
 * tests read users and job back, check that the schema refuses a user whose job does not exist and
 * deletes a job's users along with the job, and check that a phone that is not a number fails
 * validation without anything being inserted.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using EasyProjectDB.Models;
using Xunit;

namespace EasyProjectDB.Tests
{
    public class UserJobTests
    {
        /// <summary>
        /// Every stored field gets a fixed value, so a column that is dropped or mapped wrongly
        /// breaks the Fields comparison; the user name is the name plus 1, for example Dana1.
        /// </summary>
        static UserModels User(string name, int jobId, string phone = "054-1234567") => new UserModels
        {
            UserFirstName = name, UserLastName = "Levi", UserPassword = "pw", UserUserName = name + "1", UserAge = 30,
            UserDateOfBirth = new DateTime(1990, 2, 3), UserMaritualStatus = "single", UserCity = "Haifa", UserAddress = "Herzl 1",
            UserPhone = phone, UserSickDays = 2, UserDaysOff = 5, UserCreateDate = new DateTime(2024, 1, 2, 9, 30, 15), UserIsDisable = true, JobId = jobId
        };

        /// <summary>
        /// The job is saved first because its generated JobId is known only after SaveChanges, and
        /// users take the key as a number. With no names, only the job is stored.
        /// </summary>
        static int SaveJob(params string[] users)
        {
            using (var db = new dbAccess())
            {
                var job = db.JobDetails.Add(new JobDetailsModels { JobPercent = 80, JobDescription = "Developer", JobLevel = 3 });
                db.SaveChanges();
                foreach (var name in users)
                    db.Users.Add(User(name, job.JobId));
                db.SaveChanges();
                return job.JobId;
            }
        }

        [Fact]
        public void UsersAndTheirJobAreStoredAndReadBack()
        {
            SchemaTests.NewDatabase();
            var jobId = SaveJob("Dana", "Avi");
            using (var db = new dbAccess())
            {
                var users = db.Users.Include(u => u.JobDetail).OrderBy(u => u.UserId).ToList();
                // The expected users get UserId 1 and 2 by position, which matches the keys a new
                // database hands out in insert order.
                Assert.Equal(new[] { User("Dana", jobId), User("Avi", jobId) }.Select((u, i) => { u.UserId = i + 1; return SchemaTests.Fields(u); }),
                    users.Select(SchemaTests.Fields));
                Assert.All(users, u => Assert.Equal("Developer", u.JobDetail.JobDescription));
                var job = db.JobDetails.Include(j => j.User).Single();
                // job.User.Count is 2 because Include loads both users saved by SaveJob.
                Assert.Equal((jobId, 80, 3, 2), (job.JobId, job.JobPercent, job.JobLevel, job.User.Count));
            }
        }

        [Fact]
        public void TheSchemaRefusesAUserWithoutAJobAndDeletesAJobsUsersWithIt()
        {
            SchemaTests.NewDatabase();
            using (var db = new dbAccess())
            {
                // Job 999 does not exist in a new database, so the entity passes validation and
                // the insert fails on the foreign key, raised as DbUpdateException.
                db.Users.Add(User("Dana", 999));
                Assert.Throws<DbUpdateException>(() => db.SaveChanges());
            }
            var jobId = SaveJob("Dana");
            using (var db = new dbAccess())
            {
                // This context loads only the job, so the user row is removed by the schema's
                // cascading delete, not by Entity Framework.
                db.JobDetails.Remove(db.JobDetails.Find(jobId));
                db.SaveChanges();
                Assert.Equal(0, db.Users.Count());
            }
        }

        [Fact]
        public void APhoneThatIsNotANumberIsRefusedAndNothingIsStored()
        {
            SchemaTests.NewDatabase();
            using (var db = new dbAccess())
            {
                // SaveJob runs first in its own context and stores a job with no users, so JobId
                // is valid and only the phone can fail.
                db.Users.Add(User("Dana", SaveJob(), "not a number"));
                var error = Assert.Throws<DbEntityValidationException>(() => db.SaveChanges());
                Assert.Equal("UserPhone", error.EntityValidationErrors.Single().ValidationErrors.Single().PropertyName);
                // Count queries the database, so zero shows the refused user was never inserted.
                Assert.Equal(0, db.Users.AsNoTracking().Count());
            }
        }
    }
}
