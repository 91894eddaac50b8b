/*
 * Writes one job shared by two users, a login record and a request through one dbAccess context,
 * then reads them all back through a second context and shows a record being refused by
 * validation.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using EasyProjectDB;
using EasyProjectDB.Models;

using (var db = new dbAccess())
{
    // Both users get this same object, so Entity Framework inserts one JobDetail row and gives
    // both users its generated key.
    var job = new JobDetailsModels { JobPercent = 100, JobDescription = "Developer", JobLevel = 2 };
    db.Users.Add(new UserModels { UserFirstName = "Dana", UserPhone = "054-1234567", UserCreateDate = DateTime.Now, JobDetail = job });
    db.Users.Add(new UserModels { UserFirstName = "Avi", UserCreateDate = DateTime.Now, JobDetail = job });
    db.LogInOuts.Add(new LogInOutModels { LogInOutUserId = "dana", LogInOutDate = DateTime.Now });
    db.Requests.Add(new RequestsModels { RequestDate = DateTime.Today, RequestFreeText = "A day off" });
    db.SaveChanges();
}
// A new context reads from the database, not from the objects the first one still tracks.
using (var db = new dbAccess())
{
    // Include loads each user's job in the same query, so JobDetail is filled when it is printed.
    foreach (var user in db.Users.Include(u => u.JobDetail))
        Console.WriteLine($"User {user.UserFirstName}: {user.JobDetail.JobDescription}");
    foreach (var job in db.JobDetails.Include(j => j.User))
        Console.WriteLine($"Job {job.JobId}: {job.User.Count} users");
    foreach (var login in db.LogInOuts)
        Console.WriteLine($"Login {login.LogInOutUserId} at {login.LogInOutDate}");
    foreach (var request in db.Requests)
        Console.WriteLine($"Request {request.RequestDate:d}: {request.RequestFreeText}");
    // The id is longer than the 10 characters the tests expect, so SaveChanges rejects the record
    // before any SQL runs, and the catch prints the first message.
    db.LogInOuts.Add(new LogInOutModels { LogInOutUserId = "a-very-long-user-id" });
    try { db.SaveChanges(); }
    catch (DbEntityValidationException e) { Console.WriteLine(e.EntityValidationErrors.First().ValidationErrors.First().ErrorMessage); }
}
