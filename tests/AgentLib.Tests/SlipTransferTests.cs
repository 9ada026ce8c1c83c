/*
 * Checks that scrap, spent, part-request and warehouse-transfer slips fetched with ObdarenApi are
 * posted by LogoPostHelper as Logo material slips or demands, stored with their Logo id and
 * number, and reported to the web's /API/{kind}/ChangeStatus/{webId} with erp_status and
 * erp_response. The fixture slips are told apart only by the time part of their DATE, which Posted
 * matches.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgentLib.Tests
{
    [Collection("StandIns")]
    public class SlipTransferTests
    {
        private readonly StandIns _standIns;

        public SlipTransferTests(StandIns standIns) => _standIns = standIns;

        /// <summary>
        /// Single fails when the slip is missing or was posted more than once.
        /// </summary>
        private XElement Posted(string type, string date) =>
            _standIns.LogoObjects(type).Single(x => (string)x.Element("DATE") == "2026-12-10T" + date);

        private static string[] Lines(XElement document, string field) =>
            document.Element("TRANSACTIONS").Elements("LINE").Select(l => (string)l.Element(field)).ToArray();

        /// <summary>
        /// Matches the path exactly, so calls for another web id or kind are left out.
        /// </summary>
        private static JToken[] StatusCalls(string kind, int webId) =>
            StandIns.WebLog().Where(c => (string)c["path"] == $"/API/{kind}/ChangeStatus/{webId}").ToArray();

        /// <summary>The row's LogoId and LogoCode are the slip's, and the web got erp_status 1 with the Logo number.</summary>
        private static void AssertReported(string kind, int webId, XElement slip, dynamic row)
        {
            // The row is dynamic so one helper can read LogoId and LogoCode from the different FD
            // entity types.
            Assert.Equal(((int)slip.Element("INTERNAL_REFERENCE"), (string)slip.Element("NUMBER")), ((int)row.LogoId, (string)row.LogoCode));
            var form = StatusCalls(kind, webId).Single()["form"];
            Assert.Equal(("1", (string)slip.Element("NUMBER")), ((string)form["erp_status"], (string)form["erp_response"]));
        }

        [Fact]
        public void ScrapSlipsArePostedOnceWithTheScrapSlipType()
        {
            // HurdaGirisFisi decides the Logo slip type for scraps, so 16 must show up as TYPE;
            // finally puts back 15 for the other tests.
            Helper.HurdaGirisFisi = "16";
            try
            {
                ObdarenApi.GetScraps();
                LogoPostHelper.PostScraps();
                // The second fetch and post must not create a second slip, which Posted's Single
                // checks.
                ObdarenApi.GetScraps();
                LogoPostHelper.PostScraps();
            }
            finally
            {
                Helper.HurdaGirisFisi = "15";
            }

            var slip = Posted("doMaterialSlip", "08:00:00");
            Assert.Equal("16", (string)slip.Element("TYPE"));
            Assert.Equal(new[] { "M-001", "M-002" }, Lines(slip, "ITEM_CODE"));
            // Fractional quantities such as 1.5 pass through as given, and each line keeps its own
            // warehouse index.
            Assert.Equal(new[] { "2", "1.5" }, Lines(slip, "QUANTITY"));
            Assert.Equal(new[] { "1", "2" }, Lines(slip, "SOURCEINDEX"));
            Assert.Equal(new[] { "ADET", "ADET" }, Lines(slip, "UNIT_CODE"));
            using (var db = new DbModel())
                AssertReported("Scraps", 5001, slip, db.Scrap.Single(s => s.WebId == 5001));
        }

        [Fact]
        public void ASlipWithAProductWithoutUnitSetIsReportedAsNotTransferred()
        {
            ObdarenApi.GetScraps();
            LogoPostHelper.PostScraps();

            // The 08:10 slip, with item M-003, is not posted at all.
            Assert.DoesNotContain(_standIns.LogoObjects("doMaterialSlip"), x => (string)x.Element("DATE") == "2026-12-10T08:10:00");
            using (var db = new DbModel())
                Assert.Equal(0, db.Scrap.Single(s => s.WebId == 5002).LogoId);
            // The status call says erp_status 0 with the unit-set error, and the web still lists
            // 5002.
            var form = StatusCalls("Scraps", 5002).Last()["form"];
            Assert.Equal("0", (string)form["erp_status"]);
            Assert.Contains("M-003 Kodlu Malzemenin birim seti bulunamadı", (string)form["erp_response"]);
            Assert.Contains("5002", ObdarenApi.GetApiJsonString(Helper.ServiceLink + "/API/Scraps/" + Helper.ServiceSecretKey));
        }

        [Fact]
        public void SpentSlipsArePostedAsType12()
        {
            ObdarenApi.GetSpents();
            LogoPostHelper.PostSpents();

            var slip = Posted("doMaterialSlip", "08:20:00");
            // Spent slips take type 12 with source warehouse 1.
            Assert.Equal(("12", "1"), ((string)slip.Element("TYPE"), (string)slip.Element("SOURCE_WH")));
            Assert.Equal(new[] { "M-002" }, Lines(slip, "ITEM_CODE"));
            Assert.Equal(new[] { "6.5" }, Lines(slip, "QUANTITY"));
            using (var db = new DbModel())
                AssertReported("Spents", 6001, slip, db.Spents.Single(s => s.WebId == 6001));
        }

        [Fact]
        public void PartRequestsArePostedAsDemandsWithNumberedLines()
        {
            ObdarenApi.GetPartRequests();
            LogoPostHelper.PostPartRequest();

            var demand = Posted("doDemand", "08:30:00");
            // LINE_CNT counts the lines and LINE_NO numbers them from 1.
            Assert.Equal("2", (string)demand.Element("LINE_CNT"));
            Assert.Equal(new[] { "1", "2" }, Lines(demand, "LINE_NO"));
            Assert.Equal(new[] { "3", "4.5" }, Lines(demand, "AMOUNT"));
            Assert.Equal(new[] { "2", "3" }, Lines(demand, "SOURCE_INDEX"));
            // Each line carries its own SOURCE_INDEX and REAL_SRC_INDEX: 2 and 1, then 3 and 0.
            Assert.Equal(new[] { "1", "0" }, Lines(demand, "REAL_SRC_INDEX"));
            using (var db = new DbModel())
                AssertReported("PartRequests", 7001, demand, db.PartRequests.Single(s => s.WebId == 7001));
        }

        [Fact]
        public void EachSlipDownloadIsSavedUnderItsOwnName()
        {
            // Creates the json folder beside the test binaries before the downloads; the finally
            // deletes the three files first because Directory.Delete refuses a folder that is not
            // empty.
            var folder = AppDomain.CurrentDomain.BaseDirectory + "\\json";
            Directory.CreateDirectory(folder);
            try
            {
                ObdarenApi.GetScraps();
                ObdarenApi.GetSpents();
                ObdarenApi.GetPartRequests();

                // Each download is written to a file named after its Get method, and the scrap
                // file holds the raw text including HRD-5002.
                Assert.Contains("HRD-5002", File.ReadAllText(folder + "\\GetScraps.txt"));
                Assert.True(File.Exists(folder + "\\GetSpents.txt") && File.Exists(folder + "\\GetPartRequests.txt"));
            }
            finally
            {
                foreach (var name in new[] { "GetScraps", "GetSpents", "GetPartRequests" })
                    File.Delete(folder + "\\" + name + ".txt");
                Directory.Delete(folder);
            }
        }

        [Fact]
        public void WarehouseTransfersArePostedFromTheOutToTheInWarehouse()
        {
            ObdarenApi.GetTransferRequests();
            LogoPostHelper.PostTransferRequest();

            var perSlip = Posted("doMaterialSlip", "08:40:00");
            // The 08:40 slip gives both warehouses at slip level: type 25 from warehouse 1 to 2.
            Assert.Equal(("25", "1", "2"), ((string)perSlip.Element("TYPE"), (string)perSlip.Element("SOURCE_WH"), (string)perSlip.Element("DEST_WH")));
            Assert.Equal(new[] { "5.5" }, Lines(perSlip, "QUANTITY"));
            // The 08:50 slip carries them on its line instead, source 3 and destination 4.
            var perLine = Posted("doMaterialSlip", "08:50:00");
            Assert.Equal(new[] { "3" }, Lines(perLine, "SOURCEINDEX"));
            Assert.Equal(new[] { "4" }, Lines(perLine, "DESTINDEX"));
            using (var db = new DbModel())
                AssertReported("Transfers", 8001, perSlip, db.TransferRequests.Single(s => s.WebId == 8001));
        }
    }
}
