using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace AgentLib.Tests
{
    [Collection("StandIns")]
    public class PaymentTransferTests
    {
        private readonly StandIns _standIns;

        public PaymentTransferTests(StandIns standIns) => _standIns = standIns;

        /// <summary>
        /// Single fails if the type number was posted none or several times, which is how the
        /// double PostVirman proves one voucher.
        /// </summary>
        private XElement Posted(string type, int typeNr) => _standIns.LogoObjects(type).Single(x => (int)x.Element("TYPE") == typeNr);

        private static XElement[] Lines(XElement parent, string field) => parent.Element(field).Elements("LINE").ToArray();

        /// <summary>GetPayments then the Post* of one type; checks FD_Payments.LogoId and the status call.</summary>
        private static void AssertReported(int webId, XElement voucher)
        {
            // INTERNAL_REFERENCE is the Logo id that must be in FD_Payments and in the status
            // path, followed by the Logo NUMBER; Single also demands exactly one status call for
            // the web id.
            var logoId = (int)voucher.Element("INTERNAL_REFERENCE");
            using (var db = new DbModel())
                Assert.Equal(logoId, db.Payments.Single(p => p.WebId == webId).LogoId);
            Assert.Equal($"/API/ChangePaymentStatus/{webId}/{logoId}/{(string)voucher.Element("NUMBER")}",
                (string)StandIns.WebLog().Single(c => ((string)c["path"]).StartsWith($"/API/ChangePaymentStatus/{webId}/"))["path"]);
        }

        [Fact]
        public void VirmanIsPostedAsTwoLineVoucherOnceWithTheCustomersTaxOffice()
        {
            ObdarenApi.GetPayments();
            LogoPostHelper.PostVirman();
            // The second run must find the payment already transferred and post nothing.
            LogoPostHelper.PostVirman();

            var voucher = Posted("doARAPVoucher", 5);
            var lines = Lines(voucher, "TRANSACTIONS");
            Assert.Equal(("320.001", "1000", "120.104", "1000"), ((string)lines[0].Element("ARP_CODE"), (string)lines[0].Element("DEBIT"),
                (string)lines[1].Element("ARP_CODE"), (string)lines[1].Element("CREDIT")));
            AssertReported(4001, voucher);
            // Last takes the most recently posted card for 120.104, whose tax office must be the
            // customer's.
            var card = _standIns.LogoObjects("doAccountsRP").Last(x => (string)x.Element("CODE") == "120.104");
            Assert.Equal("Ataşehir VD", (string)card.Element("TAX_OFFICE"));
        }

        [Fact]
        public void CashIsPostedOnTheCashAccountAndAZeroAmountIsNotStored()
        {
            ObdarenApi.GetPayments();
            LogoPostHelper.PostCash();

            var slip = Posted("doSafeDepositTrans", 11);
            Assert.Equal("KASA.01", (string)slip.Element("SD_CODE"));
            // The customer's credit and its single payment-list total both carry the full 250.75.
            var line = Lines(slip, "ATTACHMENT_ARP").Single();
            Assert.Equal(("120.001", "250.75", "250.75"), ((string)line.Element("ARP_CODE"), (string)line.Element("CREDIT"),
                (string)Lines(line, "PAYMENT_LIST").Single().Element("TOTAL")));
            AssertReported(4002, slip);
            // Web payment 4005 must never reach FD_Payments.
            using (var db = new DbModel())
                Assert.False(db.Payments.Any(p => p.WebId == 4005));
        }

        [Fact]
        public void BankTransferIsPostedOnTheBankAccount()
        {
            ObdarenApi.GetPayments();
            LogoPostHelper.PostTransfer();

            var voucher = Posted("doBankVoucher", 3);
            var line = Lines(voucher, "TRANSACTIONS").Single();
            Assert.Equal(("BANKA.01", "120.002", "1500"), ((string)line.Element("BANKACC_CODE"), (string)line.Element("ARP_CODE"), (string)line.Element("AMOUNT")));
            AssertReported(4003, voucher);
        }

        [Fact]
        public void CreditCardIsPostedAsCardVoucher()
        {
            ObdarenApi.GetPayments();
            LogoPostHelper.PostCreditCard();

            var voucher = Posted("doARAPVoucher", 70);
            // The card voucher carries the customer, the POS bank account and the credited 320.4
            // in its header.
            Assert.Equal(("120.102", "POS.01", "320.4"), ((string)voucher.Element("ARP_CODE"), (string)voucher.Element("BANKACC_CODE"), (string)voucher.Element("TOTAL_CREDIT")));
            AssertReported(4004, voucher);
        }
    }
}
