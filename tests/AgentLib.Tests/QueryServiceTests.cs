/*
 * Exercises Agent's HTTP query service on Helper.ServicePort. A form post with query and api gets
 * the rows back as JSON; adding type, endpoint and limit makes it push the rows page by page to a
 * web endpoint instead; bad input gets an ErrorMessage. Agent.StartService and StopService bracket
 * the tests in try/finally so the port is freed for the next one.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgentLib.Tests
{
    [Collection("StandIns")]
    public class QueryServiceTests
    {
        private static string Post(string form)
        {
            // UTF-8 decoding is needed for Turkish text such as "Yılmaz Ticaret" and "İstek
            // Alındı!" to compare equal.
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return client.UploadString($"http://127.0.0.1:{Helper.ServicePort}/", form);
            }
        }

        [Fact]
        public void AQueryIsAnsweredWithItsRowsUntilTheServiceStops()
        {
            Agent.StartService();
            var (firstTimer, firstUpdateTimer) = (Agent.MyTimer, Agent.UpdateTimer);
            // A second start must stop the first start's timers rather than leave both running.
            Agent.StartService();
            Assert.False(firstTimer.Enabled || firstUpdateTimer.Enabled);
            try
            {
                var rows = JArray.Parse(Post("query=SELECT CODE, DEFINITION_ FROM LG_017_CLCARD WHERE CODE <> '120.003'&api=obdaren"));
                Assert.Equal(new[] { "120.001", "120.002" }, rows.Select(r => (string)r["CODE"]));
                Assert.Equal("Yılmaz Ticaret", (string)rows[1]["DEFINITION_"]);
                // Numbers keep sign and exponent: -2.5 and 1.5E-7 read as doubles, and the decimal
                // column reads back as -3.25m.
                var numbers = JArray.Parse(Post("query=SELECT -2.5 AS A, 1.5E-7 AS B, CAST(-3.25 AS decimal(10,2)) AS C&api=obdaren"))[0];
                Assert.Equal((-2.5, 1.5E-7, -3.25m), ((double)numbers["A"], (double)numbers["B"], (decimal)numbers["C"]));
            }
            finally
            {
                Agent.StopService();
            }
            // Stopping disables both timers and closes the listener, so a TCP connect throws.
            Assert.False(Agent.MyTimer.Enabled || Agent.UpdateTimer.Enabled);
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", int.Parse(Helper.ServicePort)));
        }

        [Fact]
        public void WithTypeEndpointAndLimitTheRowsArePushedPageByPage()
        {
            Agent.StartService();
            try
            {
                // With type and endpoint the reply is only an acknowledgement; the pages reach the
                // web log separately, so the loop below polls for them.
                Assert.Equal("İstek Alındı!", Post("query=SELECT CODE, NAME FROM LG_017_ITEMS&api=obdaren&type=items&limit=2&interval=10&app=crm" +
                    "&endpoint=" + WebUtility.UrlEncode(Helper.ServiceLink + "/push")));

                JObject[] pages = null;
                // Polls every 100 ms for up to 15 s until three pages have arrived; five items
                // with limit 2 make pages of 2, 2 and 1 rows, numbered 0 to 2.
                for (var watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < 15000 && (pages == null || pages.Length < 3); Thread.Sleep(100))
                    pages = StandIns.WebLog().Where(c => (string)c["path"] == "/push").Select(c => JObject.Parse((string)c["form"]["data"])).ToArray();

                Assert.Equal(new[] { "0", "1", "2" }, pages.Select(p => (string)p["page"]));
                Assert.All(pages, p => Assert.Equal(("items", "crm"), ((string)p["type"], (string)p["app"])));
                Assert.Equal(new[] { "M-001", "M-002", "M-003", "M-004", "M-005" }, pages.SelectMany(p => p["data"]).Select(r => (string)r["CODE"]));
            }
            finally
            {
                Agent.StopService();
            }
        }

        [Fact]
        public void PagesAreCountedFromTheMainFromAndEndWithTheLastRow()
        {
            var error = "";
            // The inner COUNT over LG_017_CLCARD must not affect paging: the four items left once
            // M-005 is excluded, with limit 2, give exactly pages 0 and 1.
            Assert.Equal("Başarılı!", Helper.GetAndPostQuery("SELECT CODE, (SELECT COUNT(*) FROM LG_017_CLCARD) AS CARDS FROM LG_017_ITEMS WHERE CODE <> 'M-005'",
                "items", Helper.ServiceLink + "/push-counted", "2", "10", "crm", ref error));

            var pages = StandIns.WebLog().Where(c => (string)c["path"] == "/push-counted").Select(c => JObject.Parse((string)c["form"]["data"])).ToArray();
            Assert.Equal(new[] { "0", "1" }, pages.Select(p => (string)p["page"]));
            Assert.Equal(new[] { "M-001", "M-002", "M-003", "M-004" }, pages.SelectMany(p => p["data"]).Select(r => (string)r["CODE"]));
        }

        [Fact]
        public void ErrorsAreAnsweredAsErrorMessages()
        {
            Agent.StartService();
            try
            {
                // SQL errors come back with the database's own message text inside ErrorMessage.
                Assert.Contains("no such table: LG_017_NOPE", (string)JObject.Parse(Post("query=SELECT * FROM LG_017_NOPE&api=obdaren"))["ErrorMessage"]);
                Assert.Contains("unrecognized token: \\", (string)JObject.Parse(Post("query=SELECT CODE FROM LG_017_ITEMS WHERE CODE = \\&api=obdaren"))["ErrorMessage"]);
                // A post without query, one without api, and a GET each get a fixed message
                // instead of rows.
                Assert.Equal("Invalid query", (string)JObject.Parse(Post("api=obdaren"))["ErrorMessage"]);
                Assert.Equal("Invalid api", (string)JObject.Parse(Post("query=SELECT 1"))["ErrorMessage"]);
                using (var client = new WebClient())
                    Assert.Equal("Invalid method.", client.DownloadString($"http://127.0.0.1:{Helper.ServicePort}/"));
            }
            finally
            {
                Agent.StopService();
            }

            var port = StandIns.FreePort();
            // A handler that throws makes WebServer answer with status 500, which WebClient raises
            // as a WebException carrying the response.
            var failing = new WebServer(request => throw new InvalidOperationException("yanıt yok"), $"http://127.0.0.1:{port}/");
            failing.Run();
            try
            {
                using (var client = new WebClient())
                    Assert.Equal(HttpStatusCode.InternalServerError,
                        ((HttpWebResponse)Assert.Throws<WebException>(() => client.DownloadString($"http://127.0.0.1:{port}/")).Response).StatusCode);
            }
            finally
            {
                failing.Stop();
            }
        }
    }
}
