/*
 * Checks that web orders, invoices and waybills fetched by ObdarenApi are posted by LogoPostHelper
 * as Logo sales order slips, sales invoices and sales dispatches, stored with their Logo id in the
 * FD tables and reported through the web's status calls. Customer cards are created or updated on
 * the way, so the same fixture data covers new company and person accounts and existing e-invoice
 * users. A document that cannot be posted, such as one with an item lacking a unit set, is
 * reported with Logo id 0 while the rest still go through.
 */
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgentLib.Tests
{
    [Collection("StandIns")]
    public class SalesTransferTests
    {
        private readonly StandIns _standIns;

        public SalesTransferTests(StandIns standIns) => _standIns = standIns;

        /// <summary>
        /// SingleOrDefault gives null for a document never posted and throws if one was posted
        /// twice.
        /// </summary>
        private XElement Posted(string type, string field, string value) =>
            _standIns.LogoObjects(type).SingleOrDefault(x => (string)x.Element(field) == value);

        /// <summary>
        /// Last returns the most recently posted card with the code, or null when none was posted.
        /// </summary>
        private XElement Card(string code) => _standIns.LogoObjects("doAccountsRP").LastOrDefault(x => (string)x.Element("CODE") == code);

        /// <summary>
        /// A line lacking the element reads as null, so the arrays show which lines carry a field.
        /// </summary>
        private static string[] Lines(XElement document, string field) =>
            document.Element("TRANSACTIONS").Elements("LINE").Select(l => (string)l.Element(field)).ToArray();

        private static JToken[] Calls(string path) => StandIns.WebLog().Where(c => ((string)c["path"]).StartsWith(path)).ToArray();

        private static void TransferOrders()
        {
            ObdarenApi.GetOrders();
            LogoPostHelper.PostOrders();
        }

        [Fact]
        public void OrdersArePostedOnceWithTheirLinesAndReportedBack()
        {
            TransferOrders();

            var order = Posted("doSalesOrderSlip", "DOC_NUMBER", "SIP-1001");
            Assert.Equal(("120.001", "SEVK-01", "1", "1"), ((string)order.Element("ARP_CODE"), (string)order.Element("SHIPLOC_CODE"),
                (string)order.Element("EINVOICE"), (string)order.Element("EINVOICE_PROFILEID")));
            // Lines without a master code have type 2, no unit and a TOTAL (10 and 25) instead of
            // a price; item lines (type 0) and the service line (type 4) carry their unit and a
            // CURR_PRICE of 160.
            Assert.Equal(new[] { "M-001", "", "M-002", "H-001", "" }, Lines(order, "MASTER_CODE"));
            Assert.Equal(new[] { "0", "2", "0", "4", "2" }, Lines(order, "TYPE"));
            Assert.Equal(new[] { "ADET", null, "ADET", "SAAT", null }, Lines(order, "UNIT_CODE"));
            Assert.Equal(new[] { null, "10", null, null, "25" }, Lines(order, "TOTAL"));
            Assert.Equal(new[] { "160", null, "160", "160", null }, Lines(order, "CURR_PRICE"));
            // The first line of SIP-1003 carries a price of 1.
            Assert.Equal("1", (string)Posted("doSalesOrderSlip", "DOC_NUMBER", "SIP-1003").Element("TRANSACTIONS").Element("LINE").Element("CURR_PRICE"));

            var logoId = (int)order.Element("INTERNAL_REFERENCE");
            using (var db = new DbModel())
            {
                // Order 1004 keeps LogoId 0 and gets no status call.
                Assert.Equal(logoId, db.Orders.Single(o => o.WebId == 1001).LogoId);
                Assert.Equal(0, db.Orders.Single(o => o.WebId == 1004).LogoId);
            }
            // Exactly one status call for order 1001, with the Logo id in the path and the Logo
            // slip number as the message query value.
            var call = Calls($"/API/ChangeOrderStatusV2/1001/").Single();
            Assert.Equal($"/API/ChangeOrderStatusV2/1001/{logoId}", (string)call["path"]);
            Assert.Equal((string)order.Element("NUMBER"), (string)call["query"]["message"]);

            // A second fetch and post must neither duplicate the slip nor repeat the call, and the
            // web's first order page no longer lists 1001.
            TransferOrders();
            Assert.NotNull(Posted("doSalesOrderSlip", "DOC_NUMBER", "SIP-1001"));
            Assert.Single(Calls("/API/ChangeOrderStatusV2/1001/"));
            Assert.Empty(Calls("/API/ChangeOrderStatusV2/1004/"));
            Assert.DoesNotContain("1001", ObdarenApi.GetApiJsonString(Helper.ServiceLink + "/API/Orders/" + Helper.ServiceSecretKey + "/1"));
        }

        [Fact]
        public void AnOrderWithAProductWithoutUnitSetIsReportedAndTheOthersStillGoThrough()
        {
            TransferOrders();

            // SIP-1002 uses M-003, whose missing unit set stops the whole slip, while SIP-1003 is
            // still posted.
            Assert.Null(Posted("doSalesOrderSlip", "DOC_NUMBER", "SIP-1002"));
            Assert.NotNull(Posted("doSalesOrderSlip", "DOC_NUMBER", "SIP-1003"));
            using (var db = new DbModel())
                Assert.Equal(0, db.Orders.Single(o => o.WebId == 1002).LogoId);
            // Last is the latest status call for 1002: Logo id 0 in the path and the unit-set
            // error as message.
            var call = Calls("/API/ChangeOrderStatusV2/1002/").Last();
            Assert.Equal("/API/ChangeOrderStatusV2/1002/0", (string)call["path"]);
            Assert.Contains("M-003 Kodlu Malzemenin birim seti bulunamadı", (string)call["query"]["message"]);
        }

        [Fact]
        public void InvoicesArePostedWithTheirEArchiveFields()
        {
            ObdarenApi.GetInvoices();
            LogoPostHelper.PostInvoices();

            var company = Posted("doSalesInvoice", "DOC_NUMBER", "SRV-2001");
            // A company invoice gets EARCHIVEDETR_ISCOMP 1 and its tax number; its two type 2
            // lines carry totals 5 and 15.
            Assert.Equal(("120.002", "1", "2345678901"), ((string)company.Element("ARP_CODE"),
                (string)company.Element("EARCHIVEDETR_ISCOMP"), (string)company.Element("EARCHIVEDETR_TAXNR")));
            Assert.Equal(new[] { "0", "2", "4", "2" }, Lines(company, "TYPE"));
            Assert.Equal(new[] { null, "5", null, "15" }, Lines(company, "TOTAL"));
            // SRV-2003 must not be posted.
            Assert.Null(Posted("doSalesInvoice", "DOC_NUMBER", "SRV-2003"));

            var person = Posted("doSalesInvoice", "DOC_NUMBER", "SRV-2002");
            // A person gets 0 and is identified by TC number; the name is compared trimmed.
            Assert.Equal(("0", "98765432109", "MEHMET ALI", "DEMIR"), ((string)person.Element("EARCHIVEDETR_ISCOMP"),
                (string)person.Element("EARCHIVEDETR_TCKNO"), ((string)person.Element("EARCHIVEDETR_NAME")).Trim(), (string)person.Element("EARCHIVEDETR_SURNAME")));

            var logoId = (int)company.Element("INTERNAL_REFERENCE");
            using (var db = new DbModel())
                Assert.Equal(logoId, db.Invoices.Single(i => i.WebId == 2001).LogoId);
            Assert.Equal($"/API/ChangeInvoiceStatusV2/2001/{logoId}", (string)Calls("/API/ChangeInvoiceStatusV2/2001/").Single()["path"]);
        }

        [Fact]
        public void WaybillsArePostedWithCarrierAndEDespatchChoice()
        {
            ObdarenApi.GetWaybills();
            LogoPostHelper.PostWaybills();

            var waybill = Posted("doSalesDispatch", "DOC_NUMBER", "SRV-3001");
            // SRV-3001 names carrier YURTICI and is marked for e-despatch and e-invoice, SRV-3002
            // is not an e-despatch, and SRV-3003 carries e-archive TC number 11111111111.
            Assert.Equal(("YURTICI", "1", "1"), ((string)waybill.Element("SHIPPING_AGENT"), (string)waybill.Element("EDESPATCH"), (string)waybill.Element("EINVOICE")));
            Assert.Equal(new[] { "M-001", "", "M-002", "" }, Lines(waybill, "MASTER_CODE"));
            Assert.Equal("0", (string)Posted("doSalesDispatch", "DOC_NUMBER", "SRV-3002").Element("EDESPATCH"));
            Assert.Equal("11111111111", (string)Posted("doSalesDispatch", "DOC_NUMBER", "SRV-3003").Element("EARCHIVEDETR_TCKNO"));

            var logoId = (int)waybill.Element("INTERNAL_REFERENCE");
            using (var db = new DbModel())
                Assert.Equal(logoId, db.Waybills.Single(w => w.WebId == 3001).LogoId);
            Assert.Equal($"/API/ChangeWaybillStatus/3001/{logoId}/{(string)waybill.Element("NUMBER")}",
                (string)Calls("/API/ChangeWaybillStatus/3001/").Single()["path"]);
        }

        [Fact]
        public void MissingCustomersAreCreatedAsCompanyOrPersonWithTheirEInvoiceLabels()
        {
            TransferOrders();

            // New customer 120.101 becomes a company card (PERSCOMPANY 0) with tax id, accepting
            // e-invoices with profile 1 and its sender and post labels.
            var company = Card("120.101");
            Assert.Equal(("0", "4567890123", "1", "1"), ((string)company.Element("PERSCOMPANY"), (string)company.Element("TAX_ID"),
                (string)company.Element("ACCEPT_EINV"), (string)company.Element("PROFILE_ID")));
            Assert.Equal(("urn:mail:defaultgb@delta.example", "urn:mail:defaultpk@delta.example"),
                ((string)company.Element("SENDER_LABEL"), (string)company.Element("POST_LABEL")));

            // 120.102 becomes a person card (PERSCOMPANY 1) with TC number and split name and
            // surname, and has no ACCEPT_EINV element at all.
            var person = Card("120.102");
            Assert.Equal(("1", "12345678901", "AYŞE", "KAYA"), ((string)person.Element("PERSCOMPANY"), (string)person.Element("TCKNO"),
                ((string)person.Element("NAME")).Trim(), (string)person.Element("SURNAME")));
            Assert.Null(person.Element("ACCEPT_EINV"));
            // An existing customer such as 120.001 gets no new card.
            Assert.Null(Card("120.001"));
        }

        [Fact]
        public void AnExistingCustomerIsUpdatedWhenListedAsEInvoiceUserAndLeftAloneOtherwise()
        {
            ObdarenApi.GetInvoices();
            LogoPostHelper.PostInvoices();
            ObdarenApi.GetWaybills();
            LogoPostHelper.PostWaybills();

            // No card is posted for these existing customers, so the change is read straight from
            // LG_017_CLCARD.
            Assert.Null(Card("120.002"));
            Assert.Null(Card("120.003"));
            using (var db = new DbModel())
            {
                var cards = db.Database.SqlQuery<ClCard>("SELECT CODE, ACCEPTEINV, POSTLABELCODE, SENDERLABELCODE FROM LG_017_CLCARD WHERE CODE IN ('120.002', '120.003') ORDER BY CODE").ToList();
                // ORDER BY CODE puts 120.002 first: it now accepts e-invoices with its post and
                // sender labels, while 120.003 stays at 0 with no post label.
                Assert.Equal((1, "urn:mail:defaultpk@yilmaz.example", "urn:mail:defaultgb@yilmaz.example"), (cards[0].ACCEPTEINV, cards[0].POSTLABELCODE, cards[0].SENDERLABELCODE));
                Assert.Equal((0, null), (cards[1].ACCEPTEINV, cards[1].POSTLABELCODE));
            }
        }

        /// <summary>
        /// Row shape for the SqlQuery above; properties bind to the selected columns by name.
        /// </summary>
        private class ClCard
        {
            public string CODE { get; set; }
            public short ACCEPTEINV { get; set; }
            public string POSTLABELCODE { get; set; }
            public string SENDERLABELCODE { get; set; }
        }
    }
}
