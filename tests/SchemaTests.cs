using System.Data.Entity.Migrations;
using System.Linq;
using EasyProjectDB.Migrations;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EasyProjectDB.Tests
{
    public class SchemaTests
    {
        // The tests share one database file; each starts from a new one, created by the first use of dbAccess.
        internal static void NewDatabase()
        {
            using (var db = new dbAccess())
            {
                db.Database.Delete();
                db.Database.Initialize(force: true);
            }
        }

        // Every stored field of a row, key included, to compare what was saved with what is read back.
        internal static string Fields(object row) => string.Join("|", row.GetType().GetProperties()
            .Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string)).Select(p => p.GetValue(row)));

        static string[] Tables(dbAccess db) =>
            db.Database.SqlQuery<string>("SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name").ToArray();

        [Fact]
        public void FirstUseCreatesTheSchemaThroughTheMigrationAndRevertingDropsIt()
        {
            NewDatabase();
            var migrator = new DbMigrator(new Configuration());
            Assert.Equal(new[] { "201308102213584_new" }, migrator.GetDatabaseMigrations());
            using (var db = new dbAccess())
            {
                Assert.Equal(new[] { "JobDetail", "LogInOuts", "RequestsTable", "Users", "__MigrationHistory" }, Tables(db));
                Assert.Equal(0, db.Users.Count() + db.JobDetails.Count() + db.LogInOuts.Count() + db.Requests.Count());
            }
            migrator.Update("0");
            using (var db = new dbAccess())
                Assert.Empty(Tables(db));
        }
    }
}
