/*
 * Configures Entity Framework migrations for the dbAccess context so schema changes need explicit
 * migration classes; seeding adds no data.
 */
namespace EasyProjectDB.Migrations
{
    using System.Data.Entity.Migrations;
    
    internal sealed class Configuration : DbMigrationsConfiguration<dbAccess>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(dbAccess context)
        {
        }
    }
}
