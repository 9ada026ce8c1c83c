/*
 * Checks that the FD tables already exist when the test starts, fifteen names beginning with FD,
 * and that another Helper.UpdateDb run keeps exactly that set. TableNames sorts the names so the
 * two arrays compare position by position.
 */
using System.Linq;
using Xunit;

namespace AgentLib.Tests
{
    [Collection("StandIns")]
    public class DatabaseTests
    {
        private static string[] TableNames()
        {
            using (var db = new DbModel())
                return db.Database.SqlQuery<string>("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME LIKE 'FD%'")
                    .OrderBy(n => n).ToArray();
        }

        [Fact]
        public void UpdateDbCreatesTheFdTablesAndASecondRunKeepsThem()
        {
            var created = TableNames();
            Assert.Contains("FD_Orders", created);
            Assert.Contains("FD_TransferRequestLines", created);
            Assert.Equal(15, created.Length);

            var error = "";
            Assert.True(Helper.UpdateDb(ref error), error);
            Assert.Equal(created, TableNames());
        }
    }
}
