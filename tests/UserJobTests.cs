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
        static UserModels User(string name, int jobId, string phone = "054-1234567") => new UserModels
        {
            UserFirstName = name, UserLastName = "Levi", UserPassword = "pw", UserUserName = name.ToLower(), UserAge = 30,
            UserDateOfBirth = new DateTime(1990, 2, 3), UserMaritualStatus = "single", UserCity = "Haifa", UserAddress = "Herzl 1",
            UserPhone = phone, UserSickDays = 2, UserDaysOff = 5, UserCreateDate = new DateTime(2024, 1, 2, 9, 30, 15), UserIsDisable = true, JobId = jobId
        };

        static int SaveJob()
        {
            using (var db = new dbAccess())
            {
                var job = db.JobDetails.Add(new JobDetailsModels { JobPercent = 80, JobDescription = "Developer", JobLevel = 3 });
                db.SaveChanges();
                return job.JobId;
            }
        }

        [Fact]
        public void UsersAndTheirJobAreStoredAndReadBack()
        {
            SchemaTests.NewDatabase();
            var jobId = SaveJob();
            using (var db = new dbAccess())
            {
                db.Users.Add(User("Dana", jobId));
                db.Users.Add(User("Avi", jobId));
                db.SaveChanges();
            }
            using (var db = new dbAccess())
            {
                var users = db.Users.Include(u => u.JobDetail).OrderBy(u => u.UserId).ToList();
                Assert.Equal(new[] { "Dana", "Avi" }, users.Select(u => u.UserFirstName));
                var expected = User("Avi", jobId);
                var avi = users[1];
                Assert.Equal(new object[] { expected.UserLastName, expected.UserPassword, expected.UserUserName, expected.UserAge, expected.UserDateOfBirth,
                        expected.UserMaritualStatus, expected.UserCity, expected.UserAddress, expected.UserPhone, expected.UserSickDays, expected.UserDaysOff,
                        expected.UserCreateDate, expected.UserIsDisable },
                    new object[] { avi.UserLastName, avi.UserPassword, avi.UserUserName, avi.UserAge, avi.UserDateOfBirth, avi.UserMaritualStatus, avi.UserCity,
                        avi.UserAddress, avi.UserPhone, avi.UserSickDays, avi.UserDaysOff, avi.UserCreateDate, avi.UserIsDisable });
                Assert.All(users, u => Assert.Equal("Developer", u.JobDetail.JobDescription));
                var job = db.JobDetails.Include(j => j.User).Single();
                Assert.Equal((80, 3, 2), (job.JobPercent, job.JobLevel, job.User.Count));
            }
        }

        [Fact]
        public void TheDatabaseRefusesAUserWhoseJobDoesNotExist()
        {
            SchemaTests.NewDatabase();
            using (var db = new dbAccess())
            {
                db.Users.Add(User("Dana", 999));
                Assert.Throws<DbUpdateException>(() => db.SaveChanges());
            }
        }

        [Fact]
        public void DeletingAJobDeletesItsUsersInTheDatabase()
        {
            SchemaTests.NewDatabase();
            var jobId = SaveJob();
            using (var db = new dbAccess())
            {
                db.Users.Add(User("Dana", jobId));
                db.SaveChanges();
            }
            using (var db = new dbAccess())
            {
                db.JobDetails.Remove(db.JobDetails.Find(jobId));
                db.SaveChanges();
            }
            using (var db = new dbAccess())
                Assert.Equal(0, db.Users.Count());
        }

        [Fact]
        public void APhoneThatIsNotANumberIsRefusedAndNothingIsStored()
        {
            SchemaTests.NewDatabase();
            var jobId = SaveJob();
            using (var db = new dbAccess())
            {
                db.Users.Add(User("Dana", jobId, "not a number"));
                var error = Assert.Throws<DbEntityValidationException>(() => db.SaveChanges());
                Assert.Equal("UserPhone", error.EntityValidationErrors.Single().ValidationErrors.Single().PropertyName);
            }
            using (var db = new dbAccess())
                Assert.Equal(0, db.Users.Count());
        }
    }
}
