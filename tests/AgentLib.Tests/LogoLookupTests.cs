using Xunit;

namespace AgentLib.Tests
{
    [Collection("StandIns")]
    public class LogoLookupTests
    {
        [Fact]
        public void GetUnitCodeFindsTheMainUnitOfItemsAndServices()
        {
            // A lookup by code with "" as the last argument finds M-001's main unit ADET, with
            // both conversion factors 1.
            var byCode = LogoHelper.GetUnitCode(17, "M-001", 1, "");
            Assert.Equal(("M-001", "ADET", 1.0, 1.0), (byCode.PRODUCT_CODE, byCode.CODE, byCode.CONVFACT1, byCode.CONVFACT2));

            // A non-empty last argument, "102", picks the item, so the code passed plays no part
            // and M-002 comes back.
            var byLogicalRef = LogoHelper.GetUnitCode(17, "ignored", 1, "102");
            Assert.Equal(("M-002", "ADET"), (byLogicalRef.PRODUCT_CODE, byLogicalRef.CODE));

            // Third argument 0 looks the code up as a service: H-001 with unit SAAT.
            var service = LogoHelper.GetUnitCode(17, "H-001", 0, "0");
            Assert.Equal(("H-001", "SAAT"), (service.PRODUCT_CODE, service.CODE));

            // An item without a unit set (M-003) and an unknown code both give null rather than
            // throwing.
            Assert.Null(LogoHelper.GetUnitCode(17, "M-003", 1, ""));
            Assert.Null(LogoHelper.GetUnitCode(17, "YOK-999", 1, ""));
        }

        [Fact]
        public void ConnectLogsInToTheFirmAndAModuleLicenceIsRefused()
        {
            try
            {
                var error = "";
                // WomTech goes through the stub's LoginEx, which refuses every key; Lobject logs
                // in and sets firm 17.
                LogoHelper.LisansType = LisansType.WomTech;
                Assert.False(LogoHelper.Connect(ref error));
                Assert.Contains("Licence not found", error);

                error = "";
                LogoHelper.LisansType = LisansType.Lobject;
                Assert.True(LogoHelper.Connect(ref error), error);
                Assert.Equal(17, LogoHelper.UnityApp.CurrentFirm);
                Assert.True(LogoHelper.GetLobjectVersiyon() >= 26000);
            }
            finally
            {
                // LisansType is static and shared by the collection, so Lobject is put back even
                // when an assert fails.
                LogoHelper.LisansType = LisansType.Lobject;
            }
        }
    }
}
