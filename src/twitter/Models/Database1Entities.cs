/*
 * Entity Framework context that opens the database named by the Database1Entities connection
 * string and exposes one set per entity class.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace twitter.Models
{
    public class Database1Entities : DbContext
    {
        public Database1Entities() : base("name=Database1Entities")
        {
        }

        public DbSet<u> u { get; set; }
        public DbSet<t> t { get; set; }
        public DbSet<following> followings { get; set; }
        public DbSet<follower> followers { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Keeps table names singular, so each table is named after its class: u, t, following
            // and follower.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }
    }
}
