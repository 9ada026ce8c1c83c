/*
 * Entity Framework migration settings for DbModel, letting schema changes apply automatically
 * without explicit migration classes.
 */
using System.Data.Entity.Migrations;

namespace AgentLib.Migrations
{
    public sealed class Configuration : DbMigrationsConfiguration<DbModel>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
        }
    }
}
