/*
 * Pushes rows that the local database still holds with LogoId 0 into the ERP company through
 * UnityObjects data objects, then reports each outcome to the web service at Helper.ServiceLink.
 * Each Post method walks its pending rows. It makes sure LogoHelper.UnityApp is connected and,
 * where the row carries a company number, logged into that company. It then fills a data object's
 * header and line collections and calls Post. On success the returned INTERNAL_REFERENCE is stored
 * as LogoId and saved at once, which keeps the row out of the next run's query. The order,
 * invoice, waybill and payment methods first call PostCustomer, so the customer card is attempted
 * before the document refers to its code.
 */
using System;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Linq;
using UnityObjects;
using System.Data.Entity;
using System.IO;

namespace AgentLib
{
    /// <summary>
    /// Holds only static methods and no fields of its own. The session, the current company and the
    /// settings it reads live in LogoHelper and Helper, so each method here works against the same
    /// UnityApp session and may leave it on a different company for the next caller.
    /// </summary>
    public static class LogoPostHelper
    {
        #region PostCustomer
        /// <summary>
        /// Creates a customer card for code in company firmNr. When the card is already found, it
        /// only tags the card as an e-invoice receiver. It first asks the eFaturaWS service for the
        /// labels registered to the customer's identifier. It then picks a person or company card
        /// from whether tc is given, and posts. Every failure is logged and swallowed, so a caller
        /// cannot tell whether the card was created.
        /// </summary>
        public static void PostCustomer(string code, string title, string name, string phone, string tc,
            string tax, string taxOffice, string postCode, string address, int firmNr, string city = "", string distinct = "", string email = "")
        {
            // The outer try turns any exception into a Fatal log entry and ends the method
            // quietly. This includes a null title and name reaching ToUpper.
            try
            {


                /************************************
                     * e-Fatura Kontrolü
                     * ***********************************/


                int isEInvoiceUser = 0;
                // Both labels must end up non-empty for the customer to count as an e-invoice
                // receiver. They stay empty when the service call fails or reports UNKNOWN.
                string postEtiket = string.Empty;
                string senderEtiket = string.Empty;

                // The service call has its own try. A network or service failure therefore only
                // downgrades the customer to non-e-invoice and does not stop the card from being
                // created.
                try
                {
                    using (eFaturaWS.eArchiveSoapClient ws = new eFaturaWS.eArchiveSoapClient())
                    {
                        // The identifier sent is tax when it is exactly ten characters long,
                        // otherwise tc. For example, an empty tax with tc set sends tc. A null tax
                        // throws on Length, is caught below and leaves both labels empty. The
                        // first two arguments are passed as empty strings.
                        eFaturaWS.UserInfo ui = ws.getValidateGIBUser("", "", tax.Length == 10 ? tax : tc);
                        if (ui != null && ui.GBN != "UNKNOWN")
                        {

                            // GBN and PKN can hold several entries separated by ';', and only the
                            // first of each is kept. A GBN of "a;b" gives senderEtiket "a". A null
                            // PKN throws here and is caught by the catch below, leaving the
                            // customer non-e-invoice.
                            string[] senderLabels = ui.GBN.Split(';');
                            string[] postLabels = ui.PKN.Split(';');

                            senderEtiket = senderLabels.FirstOrDefault();
                            postEtiket = postLabels.FirstOrDefault();
                        }
                        // This debug entry is written after each successful call, whether or not
                        // labels were found.
                        Helper.AddLogger.Debug("eFaturaWS kontrolu");
                    }
                }
                catch (Exception ex)
                {

                    Helper.AddLogger.Fatal($@"eFaturaWS Hata:" + ex.Message);
                }

                // Only the pair matters: a sender label without a post label, or the reverse,
                // leaves isEInvoiceUser at 0.
                if (!string.IsNullOrEmpty(postEtiket) && !string.IsNullOrEmpty(senderEtiket))
                {
                    isEInvoiceUser = 1;
                }
                // hasCount is filled by CheckCustomer through ref. Its value is read only when
                // that check returns true.
                int hasCount = 0;
                // When CheckCustomer returns true, the card is treated as existing. No new card is
                // posted, and the method returns after the optional label update below.
                if (LogoHelper.CheckCustomer(code, firmNr, ref hasCount))
                {

                    // The direct table update runs only for an e-invoice receiver and only when
                    // hasCount came back 0. In every other case the existing card is left
                    // unchanged.
                    if (hasCount == 0 && isEInvoiceUser == 1)
                    {
                        using (var ctx = new AgentLib.DbModel())
                        {
                            {
                                // The table name is built from firmNr padded to three digits, so
                                // firmNr 5 targets LG_005_CLCARD. The {0}, {1} and {2} markers are
                                // not string-formatted here. ExecuteSqlCommand binds them as SQL
                                // parameters to the post label, the sender label and code, in that
                                // order.
                                string query = "update LG_" + firmNr.ToString().PadLeft(3, '0') + "_CLCARD set  ACCEPTEINV= 1,POSTLABELCODE = {0},SENDERLABELCODE = {1} WHERE CODE = {2}";
                                ctx.Database.ExecuteSqlCommand(query, postEtiket, senderEtiket, code);
                            }


                        }

                    }
                    return;
                }
                /***********************************/

                UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doAccountsRP);
                // New() starts a blank record on the data object. Every FieldByName assignment
                // below fills that record until Post sends it.
                UnityData.New();


                /***********************************/
                //  ----Ana bilgiler-----------------//
                    UnityData.DataFields.FieldByName("ACCOUNT_TYPE").Value = 3;
                    // CODE is the value that documents later pass as ARP_CODE. Each caller posts
                    // the customer and its document with the same CustomerCode.
                    UnityData.DataFields.FieldByName("CODE").Value = code;
                    // An empty or null title falls back to name. If both are null, ToUpper throws
                    // and the outer catch logs it, so no card is posted.
                    title = String.IsNullOrEmpty(title) ? name : title;
                    UnityData.DataFields.FieldByName("TITLE").Value = title.ToUpper();
                    // An empty or null address becomes "." instead of being sent blank.
                    UnityData.DataFields.FieldByName("ADDRESS1").Value = string.IsNullOrEmpty(address) ? "." : address;
                    UnityData.DataFields.FieldByName("TELEPHONE1").Value = Helper.ObjToStr(phone);
                    // DISTRICT, CITY, TOWN and E_MAIL each go through Helper.BosveNullIseNoktaYaz.
                    // TOWN always receives that helper's result for an empty string, because no
                    // town is passed in.
                    UnityData.DataFields.FieldByName("DISTRICT").Value = Helper.BosveNullIseNoktaYaz(distinct);
                    // When the helper's result for postCode is ".", the field receives the number
                    // 99999. Otherwise it receives the helper's string result, so the assigned
                    // value can be either an int or a string.
                    UnityData.DataFields.FieldByName("POSTAL_CODE").Value = Helper.BosveNullIseNoktaYaz(postCode) == "." ? 99999 : Helper.BosveNullIseNoktaYaz(postCode);
                    UnityData.DataFields.FieldByName("CITY").Value = Helper.BosveNullIseNoktaYaz(city);
                    UnityData.DataFields.FieldByName("TOWN").Value = Helper.BosveNullIseNoktaYaz("");
                    // The country code and country name are fixed, so every card created here
                    // carries the same country whatever the address says.
                    UnityData.DataFields.FieldByName("COUNTRY_CODE").Value = "TR";
                    UnityData.DataFields.FieldByName("COUNTRY").Value = "Türkiye";
                    UnityData.DataFields.FieldByName("E_MAIL").Value = Helper.BosveNullIseNoktaYaz(email);
                    // The five BRWS flags and INSTEAD_OF_DISPATCH are set to 1 for every new card,
                    // independent of the input.
                    UnityData.DataFields.FieldByName("PURCHBRWS").Value = 1;
                    UnityData.DataFields.FieldByName("SALESBRWS").Value = 1;
                    UnityData.DataFields.FieldByName("IMPBRWS").Value = 1;
                    UnityData.DataFields.FieldByName("EXPBRWS").Value = 1;
                    UnityData.DataFields.FieldByName("FINBRWS").Value = 1;
                    UnityData.DataFields.FieldByName("INSTEAD_OF_DISPATCH").Value = 1;

                    // E-invoice fields are filled only when both labels were found above. The
                    // labels written are the first entries taken from GBN and PKN, and PROFILE_ID,
                    // ACCEPT_EINV and EARCHIVE_SEND_MODE get fixed values.
                    if (isEInvoiceUser == 1)
                    {
                        UnityData.DataFields.FieldByName("PROFILE_ID").Value = 1;
                        UnityData.DataFields.FieldByName("POST_LABEL").Value = postEtiket;
                        UnityData.DataFields.FieldByName("SENDER_LABEL").Value = senderEtiket;
                        UnityData.DataFields.FieldByName("ACCEPT_EINV").Value = 1;
                        UnityData.DataFields.FieldByName("EARCHIVE_SEND_MODE").Value = 2;
                    }
                    // A non-empty tc makes a person card: PERSCOMPANY 1, TCKNO from tc, and the
                    // name split into NAME and SURNAME. Otherwise a company card is built with
                    // TAX_ID, an empty TCKNO and "." for both name parts. When both tc and tax are
                    // given, tc wins and tax is not written.
                    if (!string.IsNullOrEmpty(tc))
                    {
                        UnityData.DataFields.FieldByName("PERSCOMPANY").Value = 1;
                        UnityData.DataFields.FieldByName("TCKNO").Value = tc;
                        UnityData.DataFields.FieldByName("TAX_OFFICE").Value = taxOffice;
                        // ParsNameAndSurName must return at least two elements, because both [0]
                        // and [1] are read. Each empty part becomes "." and the others are
                        // uppercased.
                        string[] ad = LogoHelper.ParsNameAndSurName(name);
                        UnityData.DataFields.FieldByName("NAME").Value = string.IsNullOrEmpty(ad[0]) ? "." : ad[0].ToUpper();
                        UnityData.DataFields.FieldByName("SURNAME").Value = string.IsNullOrEmpty(ad[1]) ? "." : ad[1].ToUpper();
                    }
                    else
                    {
                        UnityData.DataFields.FieldByName("TAX_ID").Value = tax;
                        UnityData.DataFields.FieldByName("TAX_OFFICE").Value = taxOffice;
                        UnityData.DataFields.FieldByName("TCKNO").Value = "";
                        UnityData.DataFields.FieldByName("PERSCOMPANY").Value = 0;
                        UnityData.DataFields.FieldByName("NAME").Value = ".";
                        UnityData.DataFields.FieldByName("SURNAME").Value = ".";
                    }


                    // A rejected card is logged at Debug level only and not rethrown, so the
                    // calling method goes on to post its document.
                    if (!UnityData.Post())
                    {
                        // With Helper.XmlLoglari on, the rejected record is written to the logs
                        // folder under the application directory. The file is named after the
                        // customer code, for example logs/C001.XML for code C001.
                        if (Helper.XmlLoglari)
                            UnityData.ExportToXML("AR_APS", AppDomain.CurrentDomain.BaseDirectory + "/logs/" + code + ".XML");
                        // The message starts with the object's ErrorCode and ErrorDesc. It then
                        // appends one "Veri Hatası" entry per validation error, numbered from 0.
                        string errorMsg = string.Format("Logo Cari Hata Kodu:{0} Hata:{1}\r\n\r\n", UnityData.ErrorCode, UnityData.ErrorDesc);
                        for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                        {
                            Debug.Write(UnityData.ValidateErrors[i].Error);
                            errorMsg = string.Format("{0}Veri Hatası{1}: {2}\r\n", errorMsg, i, UnityData.ValidateErrors[i].Error);
                        }
                        Helper.AddLogger.Debug(errorMsg);

                    }
            }
            catch (Exception ex)
            {

                // InnerException is appended through ?., so an exception with no inner exception
                // adds an empty tail instead of throwing inside the catch.
                Helper.AddLogger.Fatal("PostCustomer-Hata:" + ex.Message + "---" + ex.InnerException?.ToString());
            }
        }
        #endregion

        #region PostOrders
        /// <summary>
        /// Siparişleri aktarır
        /// AgentLib üzerinden Çalışır
        /// </summary>
        public static void PostOrders()
        {
            // Sends each order still at LogoId 0 for the current LogoHelper.FirmNr as a sales
            // order slip. One context serves the whole run. Each order has its own try, so a
            // failure reports LogoId 0 and the message to ChangeOrderStatusV2, and the loop moves
            // on to the next order.
            using (DbModel ctx = new DbModel())
            {
                // ToList loads every pending order before the loop starts. SaveChanges inside the
                // loop then runs with no open reader on the context, and orders saved during this
                // run are not revisited.
                foreach (var order in ctx.Orders.Where(p => p.LogoId == 0 && p.LogoCompanyNr == AgentLib.LogoHelper.FirmNr).ToList())
                {
                    // err first receives any connection error. Before the risky steps it is
                    // overwritten with a "line:..." marker, so the Fatal log in the catch names
                    // the last stage reached. A failure while building lines logs as
                    // PostOrder(line:Lines).
                    string err = string.Empty;
                    try
                    {
                        // Each iteration repeats the same connection steps: call
                        // CheckObjectMemorySize, reconnect when UnityApp is null or not connected,
                        // and throw if Connect reported anything through err.
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);

                        // The session is switched only when its CurrentFirm differs from the
                        // order's company. CompanyLogin uses the order's own period number. A
                        // failed login throws with the session's last error string and code.
                        if (LogoHelper.UnityApp.CurrentFirm != order.LogoCompanyNr)
                        {
                            LogoHelper.UnityApp.CompanyLogout();

                            if (!LogoHelper.UnityApp.CompanyLogin(order.LogoCompanyNr,
                                order.LogoPeriodNr))
                                throw new Exception(string.Format("GetLastErrorString:'{0}', GetLastError:'{1}' ",
                                    LogoHelper.UnityApp.GetLastErrorString(),
                                    LogoHelper.UnityApp.GetLastError()));
                        }

                        // TIME combines the clock parts as hour*16777216 + minute*65536 +
                        // second*256. For 14:30:15 that is 234881024 + 1966080 + 3840 = 236850944.
                        // Milliseconds are left out here, unlike in the payment and material
                        // methods further down.
                        string time = (order.Date.Second * 256 + order.Date.Minute * 65536 + order.Date.Hour * 16777216)
                            .ToString();


                        // The customer is posted before the slip so that ARP_CODE below can refer
                        // to it. CustomerTitle is passed as both title and name, so for a person
                        // card the name split works on the title text.
                        LogoPostHelper.PostCustomer(order.CustomerCode, order.CustomerTitle, order.CustomerTitle,
                            order.CustomerPhone, order.CustomerTc, order.CustomerTax,
                            order.CustomerTaxOffice, order.CustomerPostCode, order.CustomerAddress, order.LogoCompanyNr,
                            order.CustomerCity, order.CustomerDistinct, order.CustomerEmail);

                        UnityObjects.Data UnityData =
                            LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doSalesOrderSlip);
                        UnityData.New();

                        UnityData.DataFields.FieldByName("ARP_CODE").Value = order.CustomerCode;
                        // The shipment account and location are set together and only when
                        // ShipLocCode is present. The shipment account is the ordering customer's
                        // code.
                        if (!string.IsNullOrEmpty(order.ShipLocCode))
                        {
                            UnityData.DataFields.FieldByName("ARP_CODE_SHPM").Value = order.CustomerCode;
                            UnityData.DataFields.FieldByName("SHIPLOC_CODE").Value = order.ShipLocCode;
                        }

                        // NUMBER is given "~" here and read back after Post. The read-back value
                        // is what the web service receives as the slip number.
                        UnityData.DataFields.FieldByName("NUMBER").Value =
                            "~";
                        UnityData.DataFields.FieldByName("AUTH_CODE").Value = "";
                        // From here err is reused as a progress marker. It only becomes part of an
                        // error text if the catch logs it.
                        err = "line:DATE";
                        UnityData.DataFields.FieldByName("DATE").Value = order.Date;
                        err = "line:TIME";

                        UnityData.DataFields.FieldByName("TIME").Value = time;
                        err = "line:DOC_NUMBER";
                        UnityData.DataFields.FieldByName("DOC_NUMBER").Value = order.DocNumber;
                        UnityData.DataFields.FieldByName("DOC_TRACK_NR").Value = order.DocNumber;
                        // The warehouse and cost group both take order.Source. Each line below
                        // repeats that pairing from its own Source.
                        UnityData.DataFields.FieldByName("SOURCE_WH").Value = order.Source;
                        UnityData.DataFields.FieldByName("SOURCE_COST_GRP").Value = order.Source;
                        UnityData.DataFields.FieldByName("DIVISION").Value = order.Division;
                        UnityData.DataFields.FieldByName("DEPARTMENT").Value = 0;
                        UnityData.DataFields.FieldByName("FACTORY").Value = 0;
                        UnityData.DataFields.FieldByName("PAYMENT_CODE").Value = order.PaymentPlan;

                        // The salesman is set on the header only when present, and the same code
                        // is copied to each item line further down.
                        if (!string.IsNullOrEmpty(order.SalesmanCode))
                            UnityData.DataFields.FieldByName("SALESMAN_CODE").Value = order.SalesmanCode ?? "";


                        // The currency text is compared exactly with "Türk Lirası". Any other
                        // value, including null or a different spelling, takes the second branch.
                        // That branch passes "Fiyatlandırma Dövizi" for line currency and sets
                        // UPD_CURR and UPD_TRCURR to 1.
                        if (order.Currency == "Türk Lirası")
                        {
                            UnityData.DataFields.FieldByName("CURRSEL_TOTAL").Value =
                                LogoHelper.GetParaBirimiGenel("İşlem Dövizi");
                            UnityData.DataFields.FieldByName("CURRSEL_DETAILS").Value =
                                LogoHelper.GetParaBirimiSatir("İşlem Dövizi");
                            UnityData.DataFields.FieldByName("UPD_CURR").Value = 0;
                            UnityData.DataFields.FieldByName("UPD_TRCURR").Value = 0;
                        }
                        else
                        {
                            UnityData.DataFields.FieldByName("CURRSEL_TOTAL").Value =
                                LogoHelper.GetParaBirimiGenel("İşlem Dövizi");
                            UnityData.DataFields.FieldByName("CURRSEL_DETAILS").Value =
                                LogoHelper.GetParaBirimiSatir("Fiyatlandırma Dövizi");
                            UnityData.DataFields.FieldByName("UPD_CURR").Value = 1;
                            UnityData.DataFields.FieldByName("UPD_TRCURR").Value =
                                1; // işlem dövizi ile güncellemek için işaretlediğimiz zaman, Logo döviz değerleri bulamıyor.
                        }

                        UnityData.DataFields.FieldByName("RC_RATE").Value = order.Currency == "Türk Lirası"
                            ? 0
                            : order.CurrencyRate; //Logodaki açıklamaya göre Türk Lirası ise sıfır gönderilmeli Aks takdirde Fatura değerleri yanlış gönderiyor  

                        // ORDER_STATUS comes from LogoHelper.GetStatus with the literal
                        // "Sevkedilebilir", so every order posted here gets the same status.
                        UnityData.DataFields.FieldByName("ORDER_STATUS").Value =
                            LogoHelper.GetStatus("Sevkedilebilir");
                        err = "line:Lines";
                        // slsLines is the record's TRANSACTIONS collection. Each AppendLine adds a
                        // row, and slsLines[slsLines.Count - 1] is then used to address the row
                        // just added.
                        Lines slsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        // Lines are loaded by OrderId from the same context. An order with no
                        // lines still builds a slip, holding at most the order-level discount row.
                        foreach (var odrLine in ctx.OrderLines.Where(p => p.OrderId == order.Id).ToList())
                        {
                            slsLines.AppendLine();
                            // LineType 0 maps to 4 and any other value maps to 0. This agrees with
                            // the error texts further down, which treat LineType 0 as a service
                            // line.
                            slsLines[slsLines.Count - 1].FieldByName("TYPE").Value =
                                odrLine.LineType == 0 ? 4 : 0; //4 Hizmet 0 Malzeme
                            slsLines[slsLines.Count - 1].FieldByName("SOURCE_WH").Value = odrLine.Source;
                            slsLines[slsLines.Count - 1].FieldByName("SOURCE_COST_GRP").Value = odrLine.Source;
                            slsLines[slsLines.Count - 1].FieldByName("QUANTITY").Value = odrLine.Quantity;
                            // PC_PRICE and PR_RATE go through Helper.ObjToDouble, while QUANTITY
                            // is passed as stored.
                            slsLines[slsLines.Count - 1].FieldByName("PC_PRICE").Value =
                                Helper.ObjToDouble(odrLine.UnitPrice);
                            slsLines[slsLines.Count - 1].FieldByName("PR_RATE").Value =
                                Helper.ObjToDouble(odrLine.CurrencyRate); // Logodaki açıklamaya göre

                            // The line's currency text picks the code: "Dolar" gives 1, "Euro"
                            // gives 20, and any other text, including "Türk Lirası" or null, gives
                            // 160.
                            slsLines[slsLines.Count - 1].FieldByName("CURR_PRICE").Value =
                                odrLine.Currency == "Dolar" ? 1 : (odrLine.Currency == "Euro" ? 20 : 160);
                            //Logo Para Birimi Kodu

                            LogoHelper.LogoProductUnit product = LogoHelper.GetUnitCode(order.LogoCompanyNr,
                                odrLine.ProductCode, odrLine.LineType, odrLine.ProductLogicalref);
                            // Both checks throw when no unit was found and differ only in the
                            // message. Past this point product is never null for an order line.
                            if (product == null && odrLine.LineType != 0)
                                throw new Exception(odrLine.ProductCode + " Kodlu Malzemenin birim seti bulunamadı ");
                            if (product == null && odrLine.LineType == 0)
                                throw new Exception(odrLine.ProductCode +
                                                    " Kodlu Hizmet / Hizmet birim seti bulunamadı ");

                            // MASTER_CODE comes from the unit lookup and not from
                            // odrLine.ProductCode. The code written is whatever the lookup
                            // returned for the product code and logical reference.
                            slsLines[slsLines.Count - 1].FieldByName("MASTER_CODE").Value =
                                product.PRODUCT_CODE ?? "";
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CODE").Value = product.CODE;
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV1").Value = product.CONVFACT1;
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV2").Value = product.CONVFACT2;
                            // VAT_RATE comes from the line, while VAT_INCLUDED and ORDER_RESERVE
                            // are fixed at 0 and 1 for every item row.
                            slsLines[slsLines.Count - 1].FieldByName("VAT_RATE").Value = odrLine.Tax;
                            slsLines[slsLines.Count - 1].FieldByName("VAT_INCLUDED").Value = 0;
                            slsLines[slsLines.Count - 1].FieldByName("ORDER_RESERVE").Value = 1;
                            slsLines[slsLines.Count - 1].FieldByName("TRANS_DESCRIPTION").Value = odrLine.Description;

                            if (!string.IsNullOrEmpty(order.SalesmanCode))
                                slsLines[slsLines.Count - 1].FieldByName("SALESMAN_CODE").Value =
                                    order.SalesmanCode ?? "";

                            // A line discount becomes its own TYPE 2 row, appended directly after
                            // its item. It has DETAIL_LEVEL 0, CALC_TYPE 1 and QUANTITY 0, with
                            // the amount in TOTAL. A discount of 0 or less adds no row.
                            if (odrLine.DiscountTotal > 0)
                            {
                                slsLines.AppendLine();
                                slsLines[slsLines.Count - 1].FieldByName("MASTER_CODE").Value = "";
                                slsLines[slsLines.Count - 1].FieldByName("TYPE").Value = 2;
                                slsLines[slsLines.Count - 1].FieldByName("TOTAL").Value =
                                    Helper.ObjToDouble(odrLine.DiscountTotal);
                                slsLines[slsLines.Count - 1].FieldByName("DETAIL_LEVEL").Value = 0;
                                slsLines[slsLines.Count - 1].FieldByName("CALC_TYPE").Value = 1;
                                slsLines[slsLines.Count - 1].FieldByName("QUANTITY").Value = 0;
                            }
                        }

                        // The order-level discount is appended after all item rows with
                        // DETAIL_LEVEL 1. That value is what separates it from the per-line
                        // discount rows, which use 0.
                        if (order.DiscountTotal > 0)
                        {
                            slsLines.AppendLine();
                            slsLines[slsLines.Count - 1].FieldByName("MASTER_CODE").Value = "";
                            slsLines[slsLines.Count - 1].FieldByName("TYPE").Value = 2;
                            slsLines[slsLines.Count - 1].FieldByName("TOTAL").Value =
                                Helper.ObjToDouble(order.DiscountTotal);
                            slsLines[slsLines.Count - 1].FieldByName("DETAIL_LEVEL").Value = 1;
                            slsLines[slsLines.Count - 1].FieldByName("CALC_TYPE").Value = 1;
                            slsLines[slsLines.Count - 1].FieldByName("QUANTITY").Value = 0;
                        }

                        // TC_RATE takes order.CurrencyRate even for "Türk Lirası" orders, while
                        // RC_RATE above is forced to 0 for them.
                        UnityData.DataFields.FieldByName("TC_RATE").Value = order.CurrencyRate; // Logodaki açıklamaya göre
                        UnityData.DataFields.FieldByName("WITH_PAYMENT").Value = 0;

                        // The description is split into four note fields through GetDescription
                        // with part numbers 1 to 4.
                        UnityData.DataFields.FieldByName("NOTES1").Value = LogoHelper.GetDescription(order.Description, 1);
                        UnityData.DataFields.FieldByName("NOTES2").Value = LogoHelper.GetDescription(order.Description, 2);
                        UnityData.DataFields.FieldByName("NOTES3").Value = LogoHelper.GetDescription(order.Description, 3);
                        UnityData.DataFields.FieldByName("NOTES4").Value = LogoHelper.GetDescription(order.Description, 4);

                        // The e-invoice header fields are written only when GetLobjectVersiyon
                        // returns 26000 or more. Below that, the slip posts without EINVOICE and
                        // without a profile id.
                        if (LogoHelper.GetLobjectVersiyon() >= 26000)
                        {
                            //E-Fatura Varsayılan Yolla

                                UnityData.DataFields.FieldByName("EINVOICE").Value = LogoHelper.GetCustomerEInvoceStatus(order.CustomerCode , order.LogoCompanyNr ) == 1 ? 1 : 2;
                            // Failures in the profile lookup are swallowed, so the slip still
                            // posts without EINVOICE_PROFILEID. When the id is positive it is
                            // fetched a second time for the assignment.
                            try
                            {
                                if (LogoHelper.GetCustomerProfileId(order.CustomerCode, order.LogoCompanyNr) > 0)
                                {


                                    UnityData.DataFields.FieldByName("EINVOICE_PROFILEID").Value = LogoHelper.GetCustomerProfileId(order.CustomerCode, order.LogoCompanyNr);

                                }
                            }
                            catch (Exception)
                            {
                            }

                        }


                        Helper.AddLogger.Debug("PostOrder:Post");
                        // A rejected slip is turned into an exception. The catch below then
                        // reports it to the web service with LogoId 0 and the built message.
                        if (!UnityData.Post())
                        {
                            // The exported XML is named after order.WebId. PostCustomer, by
                            // contrast, names its file after the customer code.
                            if (Helper.XmlLoglari)
                                UnityData.ExportToXML("SALES_ORDERS",
                                    AppDomain.CurrentDomain.BaseDirectory + "\\logs\\" + order.WebId + ".xml");
                            string errorMsg = string.Format("Logo Hata Kodu:{0} Hata:{1}", UnityData.ErrorCode,
                                UnityData.ErrorDesc);
                            for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                            {
                                Debug.Write(UnityData.ValidateErrors[i].Error);
                                errorMsg = string.Format("{0}Veri Hatası{1}: {2}", errorMsg, i,
                                    UnityData.ValidateErrors[i].Error);
                            }

                            throw new Exception("Post Sipariş " + errorMsg);
                        }
                        // NUMBER and INTERNAL_REFERENCE are read only after a successful Post.
                        // LogoId becomes the internal reference, and the slip number goes to the
                        // service as the message.
                        string logoNumber = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                        order.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                        // Marking the entry Modified and saving at once stores this order before
                        // the next one is tried, so a later failure in the run cannot undo it.
                        ctx.Entry(order).State = System.Data.Entity.EntityState.Modified;
                        ctx.SaveChanges();
                        Helper.AddLogger.Debug($"Context.SaveChanges()");
                        // The same ChangeOrderStatusV2 route serves success and failure. Success
                        // sends the new LogoId and slip number; the catch sends 0 and the
                        // exception text.
                        ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangeOrderStatusV2/{1}/{2}?message={3}",
                                Helper.ServiceLink, order.WebId, order.LogoId, logoNumber));
                    }
                    catch (Exception ex)
                    {
                        // When the failure happens before SaveChanges, the order still has LogoId
                        // 0 in the database, so the next run selects it again.
                        ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangeOrderStatusV2/{1}/{2}?message={3}",
                                Helper.ServiceLink, order.WebId, 0, ex.Message));
                        Helper.AddLogger.Fatal("PostOrder(" + err + ") :" + ex.Message + "---" + ex.StackTrace);
                    }
                }
            }
        }
        #endregion

        #region PostInvoices
        /// <summary>
        /// Faturaları aktarır
        /// </summary>

        public static void PostInvoices()
        {
            // Sends each invoice at LogoId 0 for the current FirmNr as a sales invoice. It adds
            // e-archive details taken from the invoice's customer fields. It follows the
            // PostOrders pattern: a try per invoice, PostCustomer first, and ChangeInvoiceStatusV2
            // called on both success and failure.
            using (DbModel ctx = new DbModel())
            {
                foreach (
                    var inv in
                    ctx.Invoices.Where(p => p.LogoId == 0 && p.LogoCompanyNr == AgentLib.LogoHelper.FirmNr).ToList())
                {
                    try
                    {

                        // Here err only carries a connection error; the catch logs the exception
                        // object itself.
                        string err = string.Empty;

                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);

                        if (LogoHelper.UnityApp.CurrentFirm != inv.LogoCompanyNr)
                        {
                            LogoHelper.UnityApp.CompanyLogout();

                            if (!LogoHelper.UnityApp.CompanyLogin(inv.LogoCompanyNr, inv.LogoPeriodNr))
                                throw new Exception(string.Format("GetLastErrorString:'{0}', GetLastError:'{1}' ", LogoHelper.UnityApp.GetLastErrorString(), LogoHelper.UnityApp.GetLastError()));

                        }

                        // docdate is built as day.month.year with the day and month padded to two
                        // digits. Day 5 of month 3 becomes "05.03." followed by the four-digit
                        // year. It feeds DOC_DATE, DATE and the e-archive payment date.
                        string docdate = inv.Date.Date.Day.ToString().PadLeft(2, '0') + '.' + inv.Date.Date.Month.ToString().PadLeft(2, '0') + '.' + inv.Date.Date.Year.ToString();
                        // This uses the same hour, minute and second formula as PostOrders,
                        // without milliseconds.
                        string time = (inv.Date.Second * 256 + inv.Date.Minute * 65536 + inv.Date.Hour * 16777216).ToString();

                        // Department and factory stay 0 for every invoice.
                        int depNumber = 0, factoryNumber = 0;


                        Helper.AddLogger.Debug("PostCustomer");
                        // Unlike PostOrders, the separate CustomerName is passed as name, so a
                        // person card's NAME and SURNAME come from it.
                        PostCustomer(inv.CustomerCode, inv.CustomerTitle, inv.CustomerName, inv.CustomerPhone, inv.CustomerTc, inv.CustomerTax,
                           inv.CustomerTaxOffice, inv.CustomerPostCode, inv.CustomerAddress, inv.LogoCompanyNr, inv.CustomerCity, inv.CustomerDistinct, inv.CustomerEmail);
                        Helper.AddLogger.Debug("PostCustomer End");
                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doSalesInvoice);
                        UnityData.New();
                        // Genel Alanlar
                            UnityData.DataFields.FieldByName("NUMBER").Value = "~";

                        // TYPE is assigned as the text "8"; PostWaybills assigns the same text.
                        UnityData.DataFields.FieldByName("TYPE").Value = "8";
                        UnityData.DataFields.FieldByName("DOC_DATE").Value = docdate;
                        // DOC_NUMBER falls back to an empty string when ServiceNumber is null.
                        UnityData.DataFields.FieldByName("DOC_NUMBER").Value = inv.ServiceNumber ?? "";
                        UnityData.DataFields.FieldByName("DATE").Value = docdate;
                        UnityData.DataFields.FieldByName("TIME").Value = time;
                        Helper.AddLogger.Debug("Invoice 1 ");


                        UnityData.DataFields.FieldByName("ARP_CODE").Value = inv.CustomerCode;
                        if (!string.IsNullOrEmpty(inv.ShipLocCode))
                        {
                            UnityData.DataFields.FieldByName("ARP_CODE_SHPM").Value = inv.CustomerCode;
                            UnityData.DataFields.FieldByName("SHIPLOC_CODE").Value = inv.ShipLocCode;
                        }

                        // The carrier is written only when the Helper.TasiyiciKodu flag is on and
                        // a carrier is present.
                        if (Helper.TasiyiciKodu && !string.IsNullOrEmpty(inv.Carrier))
                        {
                            UnityData.DataFields.FieldByName("SHIPPING_AGENT").Value = inv.Carrier;
                        }


                        // EINVOICE is 1 when GetCustomerEInvoceStatus returns 1 and 2 for any
                        // other result. Unlike PostOrders, no version check applies here.
                        UnityData.DataFields.FieldByName("EINVOICE").Value = LogoHelper.GetCustomerEInvoceStatus(inv.CustomerCode, inv.LogoCompanyNr) == 1 ? 1 : 2;

                        // Profile lookup failures are swallowed as in PostOrders. On this object
                        // the field is named PROFILE_ID.
                        try
                        {
                            if (LogoHelper.GetCustomerProfileId(inv.CustomerCode, inv.LogoCompanyNr) > 0)
                            {


                                UnityData.DataFields.FieldByName("PROFILE_ID").Value = LogoHelper.GetCustomerProfileId(inv.CustomerCode, inv.LogoCompanyNr);

                            }
                        }
                        catch (Exception)
                        {
                        }


                        if (!string.IsNullOrEmpty(inv.SalesmanCode))
                            UnityData.DataFields.FieldByName("SALESMAN_CODE").Value = inv.SalesmanCode ?? "";

                        // A SendType of 0 is replaced by 2, and any other value passes through
                        // unchanged.
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_SENDMOD").Value = inv.SendType == 0 ? 2 : inv.SendType;
                        // Both of these fields are assigned again further down. The payment type
                        // takes inv.PaymentType and the payment date takes docdate, so those later
                        // values are the ones posted.
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTTYPE").Value = "4";//4: Kredi Kartı Fişi
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTDATE").Value = inv.Date;
                        Helper.AddLogger.Debug("Invoice 2 ");

                        // A company invoice sends the tax number. Otherwise TCKNO is CustomerTc
                        // when it has exactly 11 characters, and the fixed "11111111111" in every
                        // other case, including null. A Tc of "123" therefore sends the fixed
                        // value.
                        if (!string.IsNullOrEmpty(inv.CustomerTax))
                        {
                            UnityData.DataFields.FieldByName("EARCHIVEDETR_ISCOMP").Value = 1;
                            UnityData.DataFields.FieldByName("EARCHIVEDETR_TAXNR").Value = inv.CustomerTax;
                        }
                        else
                        {
                            UnityData.DataFields.FieldByName("EARCHIVEDETR_ISCOMP").Value = 0;
                            UnityData.DataFields.FieldByName("EARCHIVEDETR_TCKNO").Value = inv.CustomerTc?.Length == 11 ? inv.CustomerTc : "11111111111";

                        }


                        Helper.AddLogger.Debug("Invoice 3 ");
                        // Address, city, district and e-mail go through
                        // Helper.BosveNullIseNoktaYaz, while country, country code and town are
                        // fixed values.
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_ADDR1").Value = Helper.BosveNullIseNoktaYaz(inv.CustomerAddress);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_CITY").Value = Helper.BosveNullIseNoktaYaz(inv.CustomerCity);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_COUNTRYCODE").Value = "TR";//***** Ülke Kod
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_COUNTRY").Value = "TÜRKİYE";
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_DISTRICT").Value = Helper.BosveNullIseNoktaYaz(inv.CustomerDistinct);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_TOWN").Value = ".";
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_EMAILADDR").Value = Helper.BosveNullIseNoktaYaz(inv.CustomerEmail);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_ISPERCURR").Value = "1";
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTDATE").Value = docdate;
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTAGENT").Value = inv.Paymentor;
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTTYPE").Value = inv.PaymentType;
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INSTEADOFDESP").Value = 1; // EFATURA İRSALİYE OLARAK İSE 1 OLACAK
                        // The parsed name must yield two elements. An empty part is sent as "."
                        // and the rest are uppercased.
                        string[] ad = LogoHelper.ParsNameAndSurName(inv.CustomerName);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_NAME").Value = string.IsNullOrEmpty(ad[0]) ? "." : ad[0].ToUpper();
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_SURNAME").Value = string.IsNullOrEmpty(ad[1]) ? "." : ad[1].ToUpper();

                        // Division, warehouse and cost group come from the invoice header. The
                        // lines take their own Source for their warehouse fields.
                        UnityData.DataFields.FieldByName("DIVISION").Value = inv.Division;
                        UnityData.DataFields.FieldByName("DEPARTMENT").Value = depNumber;
                        UnityData.DataFields.FieldByName("FACTORY").Value = factoryNumber;
                        UnityData.DataFields.FieldByName("SOURCE_WH").Value = inv.Source;
                        UnityData.DataFields.FieldByName("SOURCE_COST_GRP").Value = inv.Source;
                        UnityData.DataFields.FieldByName("PAYMENT_CODE").Value = inv.PaymentPlan;

                        // The currency choice matches PostOrders. The branch here only selects the
                        // two currency modes and sets no rate or update flags.
                        if (inv.Currency == "Türk Lirası")
                        {
                            UnityData.DataFields.FieldByName("CURRSEL_TOTALS").Value = LogoHelper.GetParaBirimiGenel("İşlem Dövizi");
                            UnityData.DataFields.FieldByName("CURRSEL_DETAILS").Value = LogoHelper.GetParaBirimiSatir("İşlem Dövizi");
                        }
                        else
                        {
                            UnityData.DataFields.FieldByName("CURRSEL_TOTALS").Value = LogoHelper.GetParaBirimiGenel("İşlem Dövizi");
                            UnityData.DataFields.FieldByName("CURRSEL_DETAILS").Value = LogoHelper.GetParaBirimiSatir("Fiyatlandırma Dövizi");
                        }
                        Lines slsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        // Lines are read by InvoiceId. Invoice rows use the field names
                        // SOURCEINDEX, SOURCECOSTGRP and PRICE, where order rows use SOURCE_WH,
                        // SOURCE_COST_GRP and PC_PRICE.
                        foreach (var invLine in ctx.InvoiceLines.Where(p => p.InvoiceId == inv.Id).ToList())
                        {
                            Helper.AddLogger.Debug("Line 1 ");
                            slsLines.AppendLine();
                            slsLines[slsLines.Count - 1].FieldByName("TYPE").Value = invLine.LineType == 0 ? 4 : 0; //4 Hizmet 0 Malzeme
                            slsLines[slsLines.Count - 1].FieldByName("SOURCEINDEX").Value = invLine.Source;
                            slsLines[slsLines.Count - 1].FieldByName("SOURCECOSTGRP").Value = invLine.Source;
                            slsLines[slsLines.Count - 1].FieldByName("QUANTITY").Value = invLine.Quantity;
                            slsLines[slsLines.Count - 1].FieldByName("PRICE").Value = Helper.ObjToDouble(invLine.UnitPrice);
                            // DESCRIPTION is set only for non-empty text; otherwise the field is
                            // left untouched.
                            if (!string.IsNullOrEmpty(invLine.Description))
                                slsLines[slsLines.Count - 1].FieldByName("DESCRIPTION").Value = invLine.Description;
                            Helper.AddLogger.Debug("Line 2 ");
                            LogoHelper.LogoProductUnit product = LogoHelper.GetUnitCode(inv.LogoCompanyNr, invLine.ProductCode,invLine.LineType, invLine.ProductLogicalref);
                            // Only non-service lines must have a unit. A service line (LineType 0)
                            // with no unit posts with an empty MASTER_CODE and null unit fields,
                            // which the ?. accesses below allow.
                            if (product == null && invLine.LineType != 0)
                                throw new Exception(invLine.ProductCode + " Kodlu Malzemenin birim seti bulunamadı ");
                            Helper.AddLogger.Debug("Line 3 ");
                            slsLines[slsLines.Count - 1].FieldByName("MASTER_CODE").Value = product?.PRODUCT_CODE ?? "";
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CODE").Value = product?.CODE;
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV1").Value = product?.CONVFACT1;
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV2").Value = product?.CONVFACT2;
                            Helper.AddLogger.Debug("Line 4 ");
                            slsLines[slsLines.Count - 1].FieldByName("VAT_RATE").Value = invLine.Tax;
                            slsLines[slsLines.Count - 1].FieldByName("VAT_INCLUDED").Value = 0;
                            Helper.AddLogger.Debug("Line 5 ");

                            // An invoice line discount row sets DISCEXP_CALC 1, zero unit
                            // conversions, BILLED 1 and MULTI_ADD_TAX 0, and gives no
                            // DETAIL_LEVEL. The order discount rows used CALC_TYPE and
                            // DETAIL_LEVEL 0 instead.
                            if (invLine.DiscountTotal > 0)
                            {
                                slsLines.AppendLine();
                                slsLines[slsLines.Count - 1].FieldByName("TYPE").Value = 2;
                                slsLines[slsLines.Count - 1].FieldByName("DISCEXP_CALC").Value = 1;
                                slsLines[slsLines.Count - 1].FieldByName("QUANTITY").Value = 0;
                                slsLines[slsLines.Count - 1].FieldByName("TOTAL").Value = Helper.ObjToDouble(invLine.DiscountTotal);
                                slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV1").Value = 0;
                                slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV2").Value = 0;
                                slsLines[slsLines.Count - 1].FieldByName("BILLED").Value = 1;
                                slsLines[slsLines.Count - 1].FieldByName("MULTI_ADD_TAX").Value = 0;
                            }
                            // SALEMANCODE goes on whichever row is last: the discount row when one
                            // was just appended, otherwise the item row.
                            if (!string.IsNullOrEmpty(inv.SalesmanCode))
                                slsLines[slsLines.Count - 1].FieldByName("SALEMANCODE").Value = inv.SalesmanCode;
                        }
                        #region Genel İskonto

                        // The invoice-level discount is appended after all lines with DETAIL_LEVEL
                        // 1. Its other fields match the line discount rows.
                        if (inv.DiscountTotal > 0)
                        {
                            slsLines.AppendLine();
                            slsLines[slsLines.Count - 1].FieldByName("TYPE").Value = 2;
                            slsLines[slsLines.Count - 1].FieldByName("DETAIL_LEVEL").Value = 1;
                            slsLines[slsLines.Count - 1].FieldByName("DISCEXP_CALC").Value = 1;// Logodaki açıklamaya göre
                            slsLines[slsLines.Count - 1].FieldByName("QUANTITY").Value = 0;
                            slsLines[slsLines.Count - 1].FieldByName("TOTAL").Value = Helper.ObjToDouble(inv.DiscountTotal);
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV1").Value = 0;
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV2").Value = 0;
                            slsLines[slsLines.Count - 1].FieldByName("BILLED").Value = 1;
                            slsLines[slsLines.Count - 1].FieldByName("MULTI_ADD_TAX").Value = 0;
                        }

                        #endregion
                        // These header flags are set after the lines: AFFECT_COLLATRL is 1 and
                        // AFFECT_RISK is 0 for every invoice.
                        UnityData.DataFields.FieldByName("AFFECT_COLLATRL").Value = 1;
                        UnityData.DataFields.FieldByName("AFFECT_RISK").Value = 0;
                        // FillAccCodes runs once the header and all lines are in place, before the
                        // record is exported or posted.
                        UnityData.FillAccCodes();

                        // When a Post folder exists under the application directory, each invoice
                        // is exported before Post, whether or not Post then succeeds. The file
                        // name is efatura_ followed by WebId.
                        if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\Post"))
                            UnityData.ExportToXML("SALES_INVOICES",AppDomain.CurrentDomain.BaseDirectory + @"\Post\" + "efatura_" + inv.WebId + ".xml");

                        if (!UnityData.Post())
                        {

                           
                            // The error text is built before the XML export. The XML goes to the
                            // logs folder only when XmlLoglari is on.
                            string errorMsg = string.Format("Logo Hata Kodu:{0} Hata:{1}", UnityData.ErrorCode,
                                UnityData.ErrorDesc);
                            for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                            {
                                errorMsg = string.Format("{0}Veri Hatası{1}: {2}", errorMsg, i,
                                    UnityData.ValidateErrors[i].Error);
                            }
                            if (Helper.XmlLoglari)
                                UnityData.ExportToXML("SALES_INVOICES",AppDomain.CurrentDomain.BaseDirectory + @"\logs\" + "efatura_" + inv.WebId + ".xml");
                            throw new Exception(errorMsg);
                        }
                        // The success path matches PostOrders. LogoId comes from
                        // INTERNAL_REFERENCE and is saved at once, then ChangeInvoiceStatusV2
                        // receives the new id and the slip number.
                        string logoNumber = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                        inv.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                        ctx.Entry(inv).State = System.Data.Entity.EntityState.Modified;
                        ctx.SaveChanges();
                        Helper.AddLogger.Debug($"Context.SaveChanges()");

                        ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangeInvoiceStatusV2/{1}/{2}?message={3}", Helper.ServiceLink, inv.WebId, inv.LogoId, logoNumber));
                    }
                    catch (Exception ex)
                    {
                        ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangeInvoiceStatusV2/{1}/{2}?message={3}", Helper.ServiceLink, inv.WebId, 0, ex.Message));

                        // The whole exception is logged; invoices carry no stage marker in err.
                        Helper.AddLogger.Fatal(ex);
                    }
                }
            }
        }
        #endregion

        #region PostVirman
        /// <summary>
        /// Posts each pending payment whose lower-cased PaymentType is "virman" as an ARAP voucher
        /// with two balancing rows: the PaymentCode account is debited and the customer credited
        /// for the same amount. The try wraps the whole loop, so any thrown error stops the
        /// remaining payments of the run. A rejected Post does not throw. It is only logged, and
        /// the payment stays at LogoId 0 with no status sent.
        /// </summary>
        public static void PostVirman()
        {
            try
            {
                using (DbModel ctx = new DbModel())
                {
                    // PaymentType is compared after ToLower, so "Virman" and "VIRMAN" both match.
                    // The query also filters on LogoHelper.FirmNr and LogoId 0.
                    foreach (var payment in ctx.Payments.Where(p => p.LogoId == 0 && p.PaymentType.ToLower() == "virman" && p.LogoCompanyNr == AgentLib.LogoHelper.FirmNr).ToList())
                    {
                        string err = string.Empty;
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);

                        // The firm switch and its login failure work as in the document methods.
                        // Here the exception leaves the whole loop.
                        if (LogoHelper.UnityApp.CurrentFirm != payment.LogoCompanyNr)
                        {
                            LogoHelper.UnityApp.CompanyLogout();

                            if (!LogoHelper.UnityApp.CompanyLogin(payment.LogoCompanyNr, payment.LogoPeriodNr))
                                throw new Exception(string.Format("GetLastErrorString:'{0}', GetLastError:'{1}' ", LogoHelper.UnityApp.GetLastErrorString(), LogoHelper.UnityApp.GetLastError()));

                        }

                        // This formula adds milliseconds to the low part. For 09:05:30.250 it
                        // gives 250 + 7680 + 327680 + 150994944 = 151330554.
                        string time =
                        (
                                (payment.Date.Millisecond) +
                                (payment.Date.Second * 256) +
                                (payment.Date.Minute * 65536) +
                                (payment.Date.Hour * 16777216)).ToString();


                        // Every payment method passes an empty post code to PostCustomer, so the
                        // customer card gets the 99999 fallback when it is created.
                        PostCustomer(payment.CustomerCode, payment.CustomerTitle, payment.CustomerName, payment.CustomerPhone, payment.CustomerTc, payment.CustomerTax,
                            payment.CustomerTaxOffice, "", payment.CustomerAddress, payment.LogoCompanyNr, payment.CustomerCity, payment.CustomerDistinct, payment.CustomerEmail);
                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doARAPVoucher);
                        UnityData.New();

                        UnityData.DataFields.FieldByName("NUMBER").Value = "~";
                        UnityData.DataFields.FieldByName("DATE").Value = payment.Date;
                        UnityData.DataFields.FieldByName("TIME").Value = time;
                        // Every virman voucher uses TYPE 5 and CURRSEL_TOTALS 1, with the division
                        // taken from the payment.
                        UnityData.DataFields.FieldByName("TYPE").Value = 5;
                        UnityData.DataFields.FieldByName("CURRSEL_TOTALS").Value = 1;
                        UnityData.DataFields.FieldByName("DIVISION").Value = payment.Division;

                        Lines slsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        // The first row debits the account whose code is in PaymentCode, and the
                        // second credits the customer. The voucher therefore carries the amount
                        // once on each side.
                        slsLines.AppendLine();
                        /***********************/
                        slsLines[slsLines.Count - 1].FieldByName("ARP_CODE").Value = payment.PaymentCode;
                        slsLines[slsLines.Count - 1].FieldByName("TRANNO").Value = "~";
                        // The amount is sent as text with commas turned into dots. A value that
                        // prints as 1250,50 under a comma-decimal culture is sent as 1250.50. The
                        // other payment methods pass PaymentAmount without this conversion.
                        slsLines[slsLines.Count - 1].FieldByName("DEBIT").Value = payment.PaymentAmount.ToString().Replace(",", ".");//---Default
                        slsLines[slsLines.Count - 1].FieldByName("TC_AMOUNT").Value = payment.PaymentAmount.ToString().Replace(",", ".");//---Default
                        slsLines[slsLines.Count - 1].FieldByName("AFFECT_RISK").Value = 1;//--------Default

                        slsLines.AppendLine();
                        /***********************/
                        slsLines[slsLines.Count - 1].FieldByName("ARP_CODE").Value = payment.CustomerCode; //cari_kodu
                        slsLines[slsLines.Count - 1].FieldByName("TRANNO").Value = "~";
                        slsLines[slsLines.Count - 1].FieldByName("CREDIT").Value = payment.PaymentAmount.ToString().Replace(",", "."); //----Default;
                        slsLines[slsLines.Count - 1].FieldByName("TC_AMOUNT").Value = payment.PaymentAmount.ToString().Replace(",", ".");//---Default
                        slsLines[slsLines.Count - 1].FieldByName("AFFECT_RISK").Value = 1;//--------Default
                        // The header AFFECT_RISK is 0, while both rows carry 1.
                        UnityData.DataFields.FieldByName("AFFECT_RISK").Value = 0;
                        /*************************/




                        UnityData.DataFields.FieldByName("NOTES1").Value = payment.CustomerTitle; //Cari_Ad

                        // On success the payment is saved with its LogoId. ChangePaymentStatus
                        // then receives WebId, LogoId and the voucher number as path segments.
                        // This method makes no service call on failure.
                        if (UnityData.Post())
                        {
                            var number = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                            payment.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                            ctx.Entry(payment).State = System.Data.Entity.EntityState.Modified;
                            ctx.SaveChanges();
                            ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangePaymentStatus/{1}/{2}/{3}", Helper.ServiceLink, payment.WebId, payment.LogoId, number));
                        }
                        else
                        {
                            // The message uses the database error when ErrorCode is non-zero, and
                            // otherwise the validation list with each error's ID. When neither is
                            // present it stays empty, and the log shows only the prefix.
                            string errorMsg = string.Empty;
                            if (UnityData.ErrorCode != 0)
                            {
                                errorMsg = "DBError(" + UnityData.ErrorCode.ToString() + ")-" + UnityData.ErrorDesc + UnityData.DBErrorDesc;
                            }
                            else if (UnityData.ValidateErrors.Count > 0)
                            {
                                string xmlerrs = "XML ErrorList:";
                                for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                                {
                                    xmlerrs = xmlerrs + "(" + UnityData.ValidateErrors[i].ID.ToString() + ") - " + UnityData.ValidateErrors[i].Error;
                                }
                                errorMsg = xmlerrs;
                            }
                            if (Helper.XmlLoglari)
                                UnityData.ExportToXML("ARP_VOUCHERS", AppDomain.CurrentDomain.BaseDirectory + @"\logs\PostVirman_" + payment.WebId + ".xml");
                            Helper.AddLogger.Fatal("Virman Aktarım Hata:" + errorMsg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.AddLogger.Fatal(ex);
            }
        }
        #endregion

        #region PostCash
        /// <summary>
        /// 11 YANİ KASA TAHSİLATI
        /// </summary>
        public static void PostCash()
        {
            // Posts pending payments of type "cash" as safe-deposit transactions into the safe
            // whose code is in PaymentCode. Each has one ATTACHMENT_ARP row crediting the customer
            // and one nested PAYMENT_LIST entry. Error handling matches PostVirman: a thrown error
            // ends the run, while a rejected Post is only logged and retried on a later run.
            try
            {
                using (DbModel ctx = new DbModel())
                {
                    foreach (var payment in ctx.Payments.Where(p => p.LogoId == 0 && p.PaymentType.ToLower() == "cash" && p.LogoCompanyNr == AgentLib.LogoHelper.FirmNr).ToList())
                    {
                        string err = string.Empty;
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);
                        if (LogoHelper.UnityApp.CurrentFirm != payment.LogoCompanyNr)
                        {
                            LogoHelper.UnityApp.CompanyLogout();

                            if (!LogoHelper.UnityApp.CompanyLogin(payment.LogoCompanyNr, payment.LogoPeriodNr))
                                throw new Exception(string.Format("GetLastErrorString:'{0}', GetLastError:'{1}' ", LogoHelper.UnityApp.GetLastErrorString(), LogoHelper.UnityApp.GetLastError()));

                        }
                        // docdate is padded the same way as in PostInvoices: day 5 of month 3
                        // gives "05.03." plus the year.
                        string docdate =
                            payment.Date.Date.Day.ToString().PadLeft(2, '0') + '.' +
                            payment.Date.Date.Month.ToString().PadLeft(2, '0') + '.' +
                            payment.Date.Date.Year.ToString();

                        PostCustomer(payment.CustomerCode, payment.CustomerTitle, payment.CustomerName, payment.CustomerPhone, payment.CustomerTc, payment.CustomerTax,
                            payment.CustomerTaxOffice, "", payment.CustomerAddress, payment.LogoCompanyNr, payment.CustomerCity, payment.CustomerDistinct, payment.CustomerEmail);
                        // No NUMBER or TIME is assigned on this object, yet the number is still
                        // read back from NUMBER after a successful Post.
                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doSafeDepositTrans);
                        UnityData.New();

                        UnityData.DataFields.FieldByName("TYPE").Value = 11;

                        UnityData.DataFields.FieldByName("SD_CODE").Value = payment.PaymentCode;

                        // DATE and DOC_DATE take the docdate text, while the nested payment row's
                        // DATE takes the DateTime itself.
                        UnityData.DataFields.FieldByName("DATE").Value = docdate;

                        UnityData.DataFields.FieldByName("DIVISION").Value = payment.Division;

                        UnityData.DataFields.FieldByName("MASTER_TITLE").Value = payment.CustomerTitle;
                        UnityData.DataFields.FieldByName("DESCRIPTION").Value = payment.CustomerTitle;
                        // AMOUNT and TC_AMOUNT carry the same value, with TC_XRATE fixed at 1.
                        UnityData.DataFields.FieldByName("AMOUNT").Value = payment.PaymentAmount;
                        UnityData.DataFields.FieldByName("TC_XRATE").Value = 1;//--Default
                        UnityData.DataFields.FieldByName("TC_AMOUNT").Value = payment.PaymentAmount;


                        // The customer row lives in ATTACHMENT_ARP, not TRANSACTIONS. Its CREDIT
                        // equals the header AMOUNT.
                        Lines slsLines = UnityData.DataFields.FieldByName("ATTACHMENT_ARP").Lines;
                        slsLines.AppendLine();
                        /***********************/
                        slsLines[slsLines.Count - 1].FieldByName("ARP_CODE").Value = payment.CustomerCode;
                        slsLines[slsLines.Count - 1].FieldByName("TRANNO").Value = "~";
                        slsLines[slsLines.Count - 1].FieldByName("DESCRIPTION").Value = payment.CustomerTitle;//cari_ad
                        slsLines[slsLines.Count - 1].FieldByName("CREDIT").Value = payment.PaymentAmount;

                        // PAYMENT_LIST is a line collection inside the customer row, so it is
                        // reached through that row. Exactly one payment entry is added, covering
                        // the full amount.
                        Lines rlsLines = slsLines[slsLines.Count - 1].FieldByName("PAYMENT_LIST").Lines;
                        rlsLines.AppendLine();
                        rlsLines[rlsLines.Count - 1].FieldByName("DATE").Value = payment.Date;
                        // MODULENR 10, SIGN 1, TRCODE 1, TRRATE 1 and PAY_NO 1 are fixed for every
                        // cash payment. TOTAL repeats the payment amount, and PROCDATE and
                        // DISCOUNT_DUEDATE take docdate.
                        rlsLines[rlsLines.Count - 1].FieldByName("MODULENR").Value = 10;
                        rlsLines[rlsLines.Count - 1].FieldByName("SIGN").Value = 1;
                        rlsLines[rlsLines.Count - 1].FieldByName("TRCODE").Value = 1;
                        rlsLines[rlsLines.Count - 1].FieldByName("TOTAL").Value = payment.PaymentAmount;
                        rlsLines[rlsLines.Count - 1].FieldByName("PROCDATE").Value = docdate;
                        rlsLines[rlsLines.Count - 1].FieldByName("TRRATE").Value = 1;
                        rlsLines[rlsLines.Count - 1].FieldByName("DATA_REFERENCE").Value = 0;
                        rlsLines[rlsLines.Count - 1].FieldByName("DISCOUNT_DUEDATE").Value = docdate;
                        rlsLines[rlsLines.Count - 1].FieldByName("PAY_NO").Value = 1;
                        rlsLines[rlsLines.Count - 1].FieldByName("DISCTRDELLIST").Value = 0;
                        /***********************/
                        slsLines[slsLines.Count - 1].FieldByName("AFFECT_RISK").Value = 0;
                        // After the payment list is filled, the customer row also gets AFFECT_RISK
                        // 0, DOC_DATE and DISTRIBUTION_TYPE_FNO 0.
                        slsLines[slsLines.Count - 1].FieldByName("DOC_DATE").Value = docdate;
                        slsLines[slsLines.Count - 1].FieldByName("DISTRIBUTION_TYPE_FNO").Value = 0;


                        UnityData.DataFields.FieldByName("DOC_DATE").Value = docdate;
                        // The success and failure handling matches PostVirman. Only the log prefix
                        // and the exported file name differ.
                        if (UnityData.Post())
                        {
                            var number = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                            payment.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                            ctx.Entry(payment).State = System.Data.Entity.EntityState.Modified;
                            ctx.SaveChanges();
                            ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangePaymentStatus/{1}/{2}/{3}", Helper.ServiceLink, payment.WebId, payment.LogoId, number));
                        }
                        else
                        {
                            string errorMsg = string.Empty;
                            if (UnityData.ErrorCode != 0)
                            {
                                errorMsg = "DBError(" + UnityData.ErrorCode.ToString() + ")-" + UnityData.ErrorDesc + UnityData.DBErrorDesc;
                            }
                            else if (UnityData.ValidateErrors.Count > 0)
                            {
                                string xmlerrs = "XML ErrorList:";
                                for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                                {
                                    xmlerrs = xmlerrs + "(" + UnityData.ValidateErrors[i].ID.ToString() + ") - " + UnityData.ValidateErrors[i].Error;
                                }
                                errorMsg = xmlerrs;
                            }
                            if (Helper.XmlLoglari)
                                UnityData.ExportToXML("SD_TRANSACTIONS", AppDomain.CurrentDomain.BaseDirectory + @"\logs\PostCash_" + payment.WebId + ".xml");
                            Helper.AddLogger.Fatal("Kasa Aktarım Hata:" + errorMsg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.AddLogger.Fatal(ex);
            }
        }
        #endregion

        #region PostTransfer

        /// <summary>
        /// Posts pending payments of type "transfer" as TYPE 3 bank vouchers. One TRANSACTIONS row
        /// links the bank account in PaymentCode to the customer and debits the amount, with one
        /// nested PAYMENT_LIST entry. The loop and error handling match PostVirman.
        /// </summary>
        public static void PostTransfer()
        {
            try
            {
                using (DbModel ctx = new DbModel())
                {
                    foreach (var payment in ctx.Payments.Where(p => p.LogoId == 0 && p.PaymentType.ToLower() == "transfer" && p.LogoCompanyNr == AgentLib.LogoHelper.FirmNr).ToList())
                    {
                        string err = string.Empty;
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);
                        if (LogoHelper.UnityApp.CurrentFirm != payment.LogoCompanyNr)
                        {
                            LogoHelper.UnityApp.CompanyLogout();

                            if (!LogoHelper.UnityApp.CompanyLogin(payment.LogoCompanyNr, payment.LogoPeriodNr))
                                throw new Exception(string.Format("GetLastErrorString:'{0}', GetLastError:'{1}' ", LogoHelper.UnityApp.GetLastErrorString(), LogoHelper.UnityApp.GetLastError()));

                        }

                        PostCustomer(payment.CustomerCode, payment.CustomerTitle, payment.CustomerName, payment.CustomerPhone, payment.CustomerTc, payment.CustomerTax,
                            payment.CustomerTaxOffice, "", payment.CustomerAddress, payment.LogoCompanyNr, payment.CustomerCity, payment.CustomerDistinct, payment.CustomerEmail);
                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doBankVoucher);
                        UnityData.New();

                        // The header takes the payment date and division, and TOTAL_DEBIT equals
                        // the single row's DEBIT.
                        UnityData.DataFields.FieldByName("DATE").Value = payment.Date;
                        UnityData.DataFields.FieldByName("NUMBER").Value = "~";
                        UnityData.DataFields.FieldByName("DIVISION").Value = payment.Division;
                        UnityData.DataFields.FieldByName("TYPE").Value = 3;
                        UnityData.DataFields.FieldByName("TOTAL_DEBIT").Value = payment.PaymentAmount;
                        UnityData.DataFields.FieldByName("NOTES1").Value = payment.CustomerTitle;//Cari_Ad
                        // NOTES2 carries the payment description, while NOTES1 carries the
                        // customer title.
                        UnityData.DataFields.FieldByName("NOTES2").Value = payment.Description;
                        UnityData.DataFields.FieldByName("CURRSEL_TOTALS").Value = 1;//--Default

                        Lines slsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        slsLines.AppendLine();
                        slsLines[slsLines.Count - 1].FieldByName("TYPE").Value = 1; //-------Default
                        slsLines[slsLines.Count - 1].FieldByName("TRANNO").Value = "~";
                        slsLines[slsLines.Count - 1].FieldByName("BANKACC_CODE").Value = payment.PaymentCode;
                        slsLines[slsLines.Count - 1].FieldByName("ARP_CODE").Value = payment.CustomerCode; //cari_kodu
                        slsLines[slsLines.Count - 1].FieldByName("SOURCEFREF").Value = 1;
                        slsLines[slsLines.Count - 1].FieldByName("DATE").Value = payment.Date;//--Default
                        // The row's TRCODE 3 and MODULENR 7 match the header TYPE and the nested
                        // entry below. DEBIT, AMOUNT and TC_AMOUNT all carry the same amount.
                        slsLines[slsLines.Count - 1].FieldByName("TRCODE").Value = 3;//--Default
                        slsLines[slsLines.Count - 1].FieldByName("MODULENR").Value = 7;//--Default
                        slsLines[slsLines.Count - 1].FieldByName("DEBIT").Value = payment.PaymentAmount; //----Default;
                        slsLines[slsLines.Count - 1].FieldByName("AMOUNT").Value = payment.PaymentAmount; //--OPTIONAL
                        slsLines[slsLines.Count - 1].FieldByName("TC_AMOUNT").Value = payment.PaymentAmount;//---Default
                        slsLines[slsLines.Count - 1].FieldByName("BANK_PROC_TYPE").Value = 2;//--Default
                        slsLines[slsLines.Count - 1].FieldByName("DUE_DATE").Value = payment.Date;//--Default


                        // The nested entry uses payment.Date for every date field. Its MODULENR 7
                        // and TRCODE 3 repeat the parent row's values.
                        Lines rlsLines = slsLines[slsLines.Count - 1].FieldByName("PAYMENT_LIST").Lines;
                        rlsLines.AppendLine();
                        rlsLines[rlsLines.Count - 1].FieldByName("DATE").Value = payment.Date;
                        rlsLines[rlsLines.Count - 1].FieldByName("MODULENR").Value = 7;
                        rlsLines[rlsLines.Count - 1].FieldByName("SIGN").Value = 1;
                        rlsLines[rlsLines.Count - 1].FieldByName("TRCODE").Value = 3;
                        rlsLines[rlsLines.Count - 1].FieldByName("TOTAL").Value = payment.PaymentAmount;
                        rlsLines[rlsLines.Count - 1].FieldByName("PROCDATE").Value = payment.Date;
                        rlsLines[rlsLines.Count - 1].FieldByName("DISCOUNT_DUEDATE").Value = payment.Date;
                        rlsLines[rlsLines.Count - 1].FieldByName("DISCTRDELLIST").Value = 0;

                        // The row's DIVISION is fixed at 0, while the header DIVISION takes
                        // payment.Division.
                        slsLines[slsLines.Count - 1].FieldByName("BN_CRDTYPE").Value = 1;//--Default
                        slsLines[slsLines.Count - 1].FieldByName("DIVISION").Value = 0;//--Default


                        // The success path saves LogoId and calls ChangePaymentStatus, as in
                        // PostVirman. A rejection is only logged.
                        if (UnityData.Post())
                        {
                            var number = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                            payment.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                            ctx.Entry(payment).State = System.Data.Entity.EntityState.Modified;
                            ctx.SaveChanges();
                            ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangePaymentStatus/{1}/{2}/{3}", Helper.ServiceLink, payment.WebId, payment.LogoId, number));
                        }
                        else
                        {
                            string errorMsg = string.Empty;
                            if (UnityData.ErrorCode != 0)
                            {
                                errorMsg = "DBError(" + UnityData.ErrorCode.ToString() + ")-" + UnityData.ErrorDesc + UnityData.DBErrorDesc;
                            }
                            else if (UnityData.ValidateErrors.Count > 0)
                            {
                                string xmlerrs = "XML ErrorList:";
                                for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                                {
                                    xmlerrs = xmlerrs + "(" + UnityData.ValidateErrors[i].ID.ToString() + ") - " + UnityData.ValidateErrors[i].Error;
                                }
                                errorMsg = xmlerrs;
                            }

                            if (Helper.XmlLoglari)
                                UnityData.ExportToXML("BANK_VOUCHERS", AppDomain.CurrentDomain.BaseDirectory + @"\logs\PostTransfer_" + payment.WebId + ".xml");
                            Helper.AddLogger.Fatal("Banka Gelen Havale Aktarım Hata:" + errorMsg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.AddLogger.Fatal(ex);
            }
        }
        #endregion

        #region PostCreditCard
        /// <summary>
        /// Kredikartı fişi (Sayfa 11-5), Satıcı Kredi kartı (70) 
        /// </summary>
        public static void PostCreditCard()
        {
            // Posts pending payments of type "card" as TYPE 70 ARAP vouchers crediting the
            // customer. Each has one PAYMENT_LIST entry with TRCODE 70, and the bank account from
            // PaymentCode appears on both the row and the header. The loop and error handling
            // match PostVirman.
            try
            {
                using (DbModel ctx = new DbModel())
                {
                    foreach (var payment in ctx.Payments.Where(p => p.LogoId == 0 && p.PaymentType.ToLower() == "card" && p.LogoCompanyNr == AgentLib.LogoHelper.FirmNr).ToList())
                    {
                        string err = string.Empty;
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);

                        if (LogoHelper.UnityApp.CurrentFirm != payment.LogoCompanyNr)
                        {
                            LogoHelper.UnityApp.CompanyLogout();

                            if (!LogoHelper.UnityApp.CompanyLogin(payment.LogoCompanyNr, payment.LogoPeriodNr))
                                throw new Exception(string.Format("GetLastErrorString:'{0}', GetLastError:'{1}' ", LogoHelper.UnityApp.GetLastErrorString(), LogoHelper.UnityApp.GetLastError()));

                        }

                        // The time includes milliseconds, computed as in PostVirman.
                        string time =
                        (
                                (payment.Date.Millisecond) +
                                (payment.Date.Second * 256) +
                                (payment.Date.Minute * 65536) +
                                (payment.Date.Hour * 16777216)).ToString();

                        PostCustomer(payment.CustomerCode, payment.CustomerTitle, payment.CustomerName, payment.CustomerPhone, payment.CustomerTc, payment.CustomerTax,
                            payment.CustomerTaxOffice, "", payment.CustomerAddress, payment.LogoCompanyNr, payment.CustomerCity, payment.CustomerDistinct, payment.CustomerEmail);
                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doARAPVoucher);
                        UnityData.New();

                        Lines slsLines;

                        UnityData.DataFields.FieldByName("NUMBER").Value = "~";

                        UnityData.DataFields.FieldByName("DATE").Value = payment.Date;

                        UnityData.DataFields.FieldByName("TYPE").Value = 70;//70-Satıcı kredi Kartı

                        // NOTES1 joins the description and title with "-". A null description
                        // gives "-" followed by the title.
                        UnityData.DataFields.FieldByName("NOTES1").Value = payment.Description + "-" + payment.CustomerTitle;//Cari_Adı

                        // TOTAL_CREDIT, the row's CREDIT, TC_AMOUNT and BNLN_TC_AMOUNT all carry
                        // the same amount.
                        UnityData.DataFields.FieldByName("TOTAL_CREDIT").Value = payment.PaymentAmount;

                        UnityData.DataFields.FieldByName("CURRSEL_TOTALS").Value = 1;

                        UnityData.DataFields.FieldByName("DIVISION").Value = payment.Division;


                        slsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        slsLines.AppendLine();
                        slsLines[slsLines.Count - 1].FieldByName("ARP_CODE").Value = payment.CustomerCode; //cari_kodu					
                        slsLines[slsLines.Count - 1].FieldByName("TRANNO").Value = "~";
                        slsLines[slsLines.Count - 1].FieldByName("DESCRIPTION").Value = payment.Description;
                        slsLines[slsLines.Count - 1].FieldByName("CREDIT").Value = payment.PaymentAmount;

                        slsLines[slsLines.Count - 1].FieldByName("TC_AMOUNT").Value = payment.PaymentAmount;
                        slsLines[slsLines.Count - 1].FieldByName("BNLN_TC_AMOUNT").Value = payment.PaymentAmount;


                        Lines rlsLines = slsLines[slsLines.Count - 1].FieldByName("PAYMENT_LIST").Lines;
                        rlsLines.AppendLine();
                        rlsLines[rlsLines.Count - 1].FieldByName("DATE").Value = payment.Date;
                        // MODULENR is 5 here, against 10 for cash and 7 for transfers. TRCODE 70
                        // repeats the header TYPE.
                        rlsLines[rlsLines.Count - 1].FieldByName("MODULENR").Value = 5;
                        rlsLines[rlsLines.Count - 1].FieldByName("SIGN").Value = 1;//-------Default
                        rlsLines[rlsLines.Count - 1].FieldByName("TRCODE").Value = 70;
                        rlsLines[rlsLines.Count - 1].FieldByName("TOTAL").Value = payment.PaymentAmount;
                        rlsLines[rlsLines.Count - 1].FieldByName("PROCDATE").Value = payment.Date;
                        rlsLines[rlsLines.Count - 1].FieldByName("DISCOUNT_DUEDATE").Value = payment.Date;
                        rlsLines[rlsLines.Count - 1].FieldByName("PAY_NO").Value = 1;
                        slsLines[slsLines.Count - 1].FieldByName("BANKACC_CODE").Value = payment.PaymentCode;
                        /*************************/

                        /*************************/
                        UnityData.DataFields.FieldByName("ARP_CODE").Value = payment.CustomerCode; //cari_kodu
                        // The header receives TIME and the bank account only here, after the rows
                        // are built. The same PaymentCode is also on the row.
                        UnityData.DataFields.FieldByName("TIME").Value = time;
                        UnityData.DataFields.FieldByName("BANKACC_CODE").Value = payment.PaymentCode; //bankakodu
                        /***********************/

                        if (UnityData.Post())
                        {
                            var number = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                            payment.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                            ctx.Entry(payment).State = System.Data.Entity.EntityState.Modified;
                            ctx.SaveChanges();
                            ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangePaymentStatus/{1}/{2}/{3}", Helper.ServiceLink, payment.WebId, payment.LogoId, number));
                        }
                        else
                        {
                            string errorMsg = string.Empty;
                            if (UnityData.ErrorCode != 0)
                            {
                                errorMsg = "DBError(" + UnityData.ErrorCode.ToString() + ")-" + UnityData.ErrorDesc + UnityData.DBErrorDesc;
                            }
                            else if (UnityData.ValidateErrors.Count > 0)
                            {
                                string xmlerrs = "XML ErrorList:";
                                for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                                {
                                    xmlerrs = xmlerrs + "(" + UnityData.ValidateErrors[i].ID.ToString() + ") - " + UnityData.ValidateErrors[i].Error;
                                }
                                errorMsg = xmlerrs;
                            }

                            if (Helper.XmlLoglari)
                                UnityData.ExportToXML("ARP_VOUCHERS", AppDomain.CurrentDomain.BaseDirectory + @"\logs\PostCreditCard_" + payment.WebId + ".xml");
                            Helper.AddLogger.Fatal("Kredi Kartı Fişi Aktarım Hata:" + errorMsg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.AddLogger.Fatal(ex);
            }
        }
        #endregion

        #region PostWaybills
        /// <summary>
        /// İrsaliyeleri aktarır
        /// </summary>

        public static void PostWaybills()
        {
            // Sends each waybill at LogoId 0 for the current FirmNr as a sales dispatch with
            // e-archive and e-despatch details. It follows the PostInvoices pattern, but takes
            // warehouse and division from the waybill header for every line. Success is reported
            // to ChangeWaybillStatus and failure to ChangeWaybillStatusV2.
            using (DbModel ctx = new DbModel())
            {
                foreach (var irsaliye in ctx.Waybills.Where(p => p.LogoId == 0 && p.LogoCompanyNr == AgentLib.LogoHelper.FirmNr).ToList())
                {
                    try
                    {
                        string err = string.Empty;
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);

                        if (LogoHelper.UnityApp.CurrentFirm != irsaliye.LogoCompanyNr)
                        {
                            LogoHelper.UnityApp.CompanyLogout();

                            if (!LogoHelper.UnityApp.CompanyLogin(irsaliye.LogoCompanyNr, irsaliye.LogoPeriodNr))
                                throw new Exception(string.Format("GetLastErrorString:'{0}', GetLastError:'{1}' ", LogoHelper.UnityApp.GetLastErrorString(), LogoHelper.UnityApp.GetLastError()));

                        }

                        // This time includes milliseconds, and the same value feeds DOC_TIME, TIME
                        // and SHIP_TIME.
                        string time = (irsaliye.Date.Millisecond + irsaliye.Date.Second * 256 + irsaliye.Date.Minute * 65536 + irsaliye.Date.Hour * 16777216).ToString();
                        // whNumber and divNumber are copied once from the header. Every line below
                        // uses whNumber and not a source of its own.
                        int whNumber = irsaliye.Source, divNumber = irsaliye.Division,
                            depNumber = 0, factoryNumber = 0;
                        Helper.AddLogger.Debug("PostCustomer");
                        PostCustomer(irsaliye.CustomerCode, irsaliye.CustomerTitle, irsaliye.CustomerName, irsaliye.CustomerPhone, irsaliye.CustomerTc, irsaliye.CustomerTax,
                           irsaliye.CustomerTaxOffice, irsaliye.CustomerPostCode, irsaliye.CustomerAddress, irsaliye.LogoCompanyNr, irsaliye.CustomerCity, irsaliye.CustomerDistinct, irsaliye.CustomerEmail);
                        Helper.AddLogger.Debug("PostCustomer End");

                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doSalesDispatch);
                        UnityData.New();
                        // Genel Alanlar

                            UnityData.DataFields.FieldByName("NUMBER").Value = "~";


                        UnityData.DataFields.FieldByName("TYPE").Value = "8";
                        // This "2" is replaced by the computed EINVOICE a few lines below, so only
                        // that later value is posted.
                        UnityData.DataFields.FieldByName("EINVOICE").Value = "2";
                        // DOC_DATE, DATE and SHIP_DATE all take the waybill's DateTime.
                        UnityData.DataFields.FieldByName("DOC_DATE").Value = irsaliye.Date;
                        UnityData.DataFields.FieldByName("DOC_TIME").Value = time;
                        UnityData.DataFields.FieldByName("DOC_NUMBER").Value = irsaliye.ServiceNumber ?? "";
                        UnityData.DataFields.FieldByName("DATE").Value = irsaliye.Date;
                        UnityData.DataFields.FieldByName("TIME").Value = time;
                        UnityData.DataFields.FieldByName("SHIP_DATE").Value = irsaliye.Date;
                        UnityData.DataFields.FieldByName("SHIP_TIME").Value = time;

                        // A null carrier is sent as an empty string. Unlike invoices, no flag
                        // check applies.
                        UnityData.DataFields.FieldByName("SHIPPING_AGENT").Value = irsaliye.Carrier ?? "";

                        UnityData.DataFields.FieldByName("ARP_CODE").Value = irsaliye.CustomerCode;

                        UnityData.DataFields.FieldByName("EINVOICE").Value = LogoHelper.GetCustomerEInvoceStatus(irsaliye.CustomerCode, irsaliye.LogoCompanyNr) == 1 ? 1 : 2;
                        // EDESPATCH is 1 only when GetCustomerEDESPATCHStatus returns 1, and 0
                        // otherwise. EINVOICE uses 2 as its other value.
                        UnityData.DataFields.FieldByName("EDESPATCH").Value = (LogoHelper.GetCustomerEDESPATCHStatus(irsaliye.CustomerCode, irsaliye.LogoCompanyNr) == 1 ? 1 : 0);

                        if (!string.IsNullOrEmpty(irsaliye.SalesmanCode))
                            UnityData.DataFields.FieldByName("SALESMAN_CODE").Value = irsaliye.SalesmanCode ?? "";

                        UnityData.DataFields.FieldByName("EARCHIVEDETR_SENDMOD").Value = irsaliye.SendType == 0 ? 2 : irsaliye.SendType; // 2: Elektronik
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTTYPE").Value = "4";//4: Kredi Kartı Fişi
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTDATE").Value = irsaliye.Date;

                        // The TCKNO set in the else branch is overwritten further down by a rule
                        // that prefers an 11-character Tc, then the tax number, then the fixed
                        // value.
                        if (!string.IsNullOrEmpty(irsaliye.CustomerTax))
                        {
                            UnityData.DataFields.FieldByName("EARCHIVEDETR_ISCOMP").Value = 1;
                            UnityData.DataFields.FieldByName("EARCHIVEDETR_TAXNR").Value = irsaliye.CustomerTax;
                        }
                        else
                        {
                            UnityData.DataFields.FieldByName("EARCHIVEDETR_ISCOMP").Value = 0;
                            UnityData.DataFields.FieldByName("EARCHIVEDETR_TCKNO").Value = (irsaliye.CustomerTc?.Length == 11 ? irsaliye.CustomerTc : "11111111111");
                        }
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_ADDR1").Value = Helper.BosveNullIseNoktaYaz(irsaliye.CustomerAddress);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_CITY").Value = Helper.BosveNullIseNoktaYaz(irsaliye.CustomerCity);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_COUNTRYCODE").Value = "TR";//***** Ülke Kod
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_COUNTRY").Value = "TÜRKİYE";

                        UnityData.DataFields.FieldByName("EARCHIVEDETR_DISTRICT").Value = Helper.BosveNullIseNoktaYaz(irsaliye.CustomerDistinct);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_TOWN").Value = ".";
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_EMAILADDR").Value = Helper.BosveNullIseNoktaYaz(irsaliye.CustomerEmail);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_ISPERCURR").Value = "1";
                        // INTPAYMENTDATE and INTPAYMENTTYPE are assigned a second time here. The
                        // second values, the date and PaymentType, are the ones posted.
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTDATE").Value = irsaliye.Date;
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTAGENT").Value = irsaliye.Paymentor;
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INTPAYMENTTYPE").Value = irsaliye.PaymentType;
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_INSTEADOFDESP").Value = 1;
                        // The final TCKNO is Tc when it has 11 characters. Otherwise it is the
                        // fixed "11111111111" if CustomerTax is empty, or CustomerTax itself. A
                        // waybill with a null Tc and a ten-character tax therefore sends that tax
                        // here as well as in TAXNR.
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_TCKNO").Value = irsaliye.CustomerTc?.Length == 11 ? irsaliye.CustomerTc : string.IsNullOrEmpty(irsaliye.CustomerTax) ? "11111111111" : irsaliye.CustomerTax;

                        string[] ad = LogoHelper.ParsNameAndSurName(irsaliye.CustomerName);
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_NAME").Value = string.IsNullOrEmpty(ad[0]) ? "." : ad[0].ToUpper();
                        UnityData.DataFields.FieldByName("EARCHIVEDETR_SURNAME").Value = string.IsNullOrEmpty(ad[1]) ? "." : ad[1].ToUpper();

                        UnityData.DataFields.FieldByName("DIVISION").Value = divNumber;
                        UnityData.DataFields.FieldByName("DEPARTMENT").Value = depNumber;
                        UnityData.DataFields.FieldByName("FACTORY").Value = factoryNumber;
                        UnityData.DataFields.FieldByName("SOURCE_WH").Value = whNumber;
                        UnityData.DataFields.FieldByName("SOURCE_COST_GRP").Value = whNumber;

                        UnityData.DataFields.FieldByName("CURRSEL_TOTALS").Value = LogoHelper.GetParaBirimiGenel("İşlem Dövizi");
                        // Line currency always uses "Yerel Para Birimi"; waybills have no currency
                        // branch.
                        UnityData.DataFields.FieldByName("CURRSEL_DETAILS").Value = LogoHelper.GetParaBirimiSatir("Yerel Para Birimi");

                        Lines slsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        foreach (var irsLine in ctx.WaybillLines.Where(p => p.WaybillId == irsaliye.Id).ToList())
                        {
                            // discountTotal is reset for each line and then takes that line's own
                            // discount.
                            double discountTotal = 0;
                            slsLines.AppendLine();

                            slsLines[slsLines.Count - 1].FieldByName("TYPE").Value = irsLine.LineType == 0 ? 4 : 0; //4 Hizmet 0 Malzeme
                            slsLines[slsLines.Count - 1].FieldByName("SOURCEINDEX").Value = whNumber;
                            slsLines[slsLines.Count - 1].FieldByName("SOURCECOSTGRP").Value = whNumber;
                            slsLines[slsLines.Count - 1].FieldByName("QUANTITY").Value = irsLine.Quantity;
                            slsLines[slsLines.Count - 1].FieldByName("PRICE").Value = Helper.ObjToDouble(irsLine.UnitPrice);

                            discountTotal = irsLine.DiscountTotal;

                            LogoHelper.LogoProductUnit product = LogoHelper.GetUnitCode(irsaliye.LogoCompanyNr, irsLine.ProductCode, irsLine.LineType, irsLine.ProductLogicalref);
                            // Only non-service lines must have a unit. A service line without one
                            // posts with an empty MASTER_CODE and null unit fields.
                            if (product == null && irsLine.LineType != 0)
                                throw new Exception(irsLine.ProductCode + " Kodlu Malzemenin birim seti bulunamadı ");

                            slsLines[slsLines.Count - 1].FieldByName("MASTER_CODE").Value = product?.PRODUCT_CODE ?? "";
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CODE").Value = product?.CODE;
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV1").Value = product?.CONVFACT1;
                            slsLines[slsLines.Count - 1].FieldByName("UNIT_CONV2").Value = product?.CONVFACT2;

                            slsLines[slsLines.Count - 1].FieldByName("VAT_RATE").Value = irsLine.Tax;
                            slsLines[slsLines.Count - 1].FieldByName("VAT_INCLUDED").Value = 0;

                            // The line discount row has DETAIL_LEVEL 0 and CALC_TYPE 1 and is
                            // appended directly after its item.
                            if (discountTotal > 0)
                            {
                                slsLines.AppendLine();
                                slsLines[slsLines.Count - 1].FieldByName("MASTER_CODE").Value = "";
                                slsLines[slsLines.Count - 1].FieldByName("TYPE").Value = 2;
                                slsLines[slsLines.Count - 1].FieldByName("DETAIL_LEVEL").Value = 0;
                                slsLines[slsLines.Count - 1].FieldByName("CALC_TYPE").Value = 1; // Logodaki açıklamaya göre
                                slsLines[slsLines.Count - 1].FieldByName("QUANTITY").Value = 0;
                                slsLines[slsLines.Count - 1].FieldByName("TOTAL").Value = discountTotal;
                            }

                            // SALEMANCODE goes on the last row, which is the discount row when one
                            // was just appended.
                            if (!string.IsNullOrEmpty(irsaliye.SalesmanCode))
                                slsLines[slsLines.Count - 1].FieldByName("SALEMANCODE").Value = irsaliye.SalesmanCode;
                        }

                        #region İskontolar
                        if (irsaliye.DiscountTotal > 0)
                        {
                            slsLines.AppendLine();
                            slsLines[slsLines.Count - 1].FieldByName("MASTER_CODE").Value = "";
                            slsLines[slsLines.Count - 1].FieldByName("TYPE").Value = 2;
                            slsLines[slsLines.Count - 1].FieldByName("DETAIL_LEVEL").Value = 1;
                            slsLines[slsLines.Count - 1].FieldByName("QUANTITY").Value = 0;
                            // The waybill-level discount is sent as text through ToString, while
                            // the line discount is passed as a double.
                            slsLines[slsLines.Count - 1].FieldByName("TOTAL").Value = irsaliye.DiscountTotal.ToString();
                        }
                        #endregion
                        UnityData.DataFields.FieldByName("AFFECT_COLLATRL").Value = 1;
                        UnityData.DataFields.FieldByName("AFFECT_RISK").Value = 0;
                        UnityData.DataFields.FieldByName("NOTES1").Value = LogoHelper.GetDescription(irsaliye.Description, 1);
                        UnityData.DataFields.FieldByName("NOTES2").Value = LogoHelper.GetDescription(irsaliye.Description, 2);
                        UnityData.DataFields.FieldByName("NOTES3").Value = LogoHelper.GetDescription(irsaliye.Description, 3);
                        UnityData.DataFields.FieldByName("NOTES4").Value = LogoHelper.GetDescription(irsaliye.Description, 4);

                        // FillAccCodes runs after the header, lines and notes are complete, and
                        // before Post.
                        UnityData.FillAccCodes();

                        // Unlike invoices, a rejected waybill is not exported to XML. The message
                        // goes straight into the thrown exception.
                        if (!UnityData.Post())
                        {
                            string errorMsg = string.Format("Logo Hata Kodu:{0} Hata:{1}", UnityData.ErrorCode,
                                UnityData.ErrorDesc);
                            for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                            {
                                Debug.Write(UnityData.ValidateErrors[i].Error);
                                errorMsg = string.Format("{0}Veri Hatası{1}: {2}", errorMsg, i,
                                    UnityData.ValidateErrors[i].Error);
                            }

                            throw new Exception(errorMsg);
                        }
                        string logoNumber = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                        irsaliye.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                        ctx.Entry(irsaliye).State = System.Data.Entity.EntityState.Modified;
                        ctx.SaveChanges();
                        Helper.AddLogger.Debug("Context.SaveChanges()");
                        // Success uses the path form ChangeWaybillStatus/WebId/LogoId/number. The
                        // catch uses ChangeWaybillStatusV2 with the message as a query value.
                        ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangeWaybillStatus/{1}/{2}/{3}",
                                Helper.ServiceLink, irsaliye.WebId, irsaliye.LogoId, logoNumber));
                    }
                    catch (Exception ex)
                    {
                        ObdarenApi.GetApiJsonString(string.Format("{0}/API/ChangeWaybillStatusV2/{1}/{2}?message={3}",
                                Helper.ServiceLink, irsaliye.WebId, 0, ex.Message));
                        Helper.AddLogger.Fatal(ex);
                    }
                }
            }
        }
        #endregion

        #region PostScraps

        /// <summary>
        /// Hurda fişlerini aktarır
        /// </summary>

        public static void PostScraps()
        {
            // Posts every scrap record at LogoId 0 as a GROUP 3 material slip whose TYPE comes
            // from Helper.HurdaGirisFisi. It has no company filter, no company login and no
            // customer step, and it posts into whatever company the session is on. Results go to
            // Scraps/ChangeStatus through PostApiRequest with the slip number or error text.
            using (DbModel ctx = new DbModel())
            {
                foreach (var hurda in ctx.Scrap.Where(p => p.LogoId == 0).ToList())
                {
                    try
                    {
                        string err = string.Empty;
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);

         


                        // The time includes milliseconds, as in the payment methods.
                        string time =
                        (
                                (hurda.Date.Millisecond) +
                                (hurda.Date.Second * 256) +
                                (hurda.Date.Minute * 65536) +
                                (hurda.Date.Hour * 16777216)).ToString();


                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doMaterialSlip);
                        UnityData.New();

                        // Genel Alanlar
                        UnityData.DataFields.FieldByName("GROUP").Value = 3;
                        UnityData.DataFields.FieldByName("TYPE").Value = Helper.HurdaGirisFisi;
                        UnityData.DataFields.FieldByName("NUMBER").Value = "~";
                        UnityData.DataFields.FieldByName("DATE").Value = hurda.Date;
                        UnityData.DataFields.FieldByName("TIME").Value = time;
                        // SOURCE_WH comes from the scrap header, and each line falls back to it
                        // when its own Source is empty.
                        UnityData.DataFields.FieldByName("SOURCE_WH").Value = hurda.Source;
                        UnityData.DataFields.FieldByName("SOURCE_DEPARTMENT_NR").Value = 0;

                        Lines mlsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        // Lines come from the ScrapLines navigation of the loaded record, not from
                        // a query by id.
                        foreach (var mlsLine in hurda.ScrapLines)
                        {
                            mlsLines.AppendLine();
                            mlsLines[mlsLines.Count - 1].FieldByName("ITEM_CODE").Value = mlsLine.ProductCode;

                            mlsLines[mlsLines.Count - 1].FieldByName("LINE_TYPE").Value = 0;
                            mlsLines[mlsLines.Count - 1].FieldByName("QUANTITY").Value = mlsLine.Quantity;
                            // Material lines look up their unit with LineType 1 in
                            // UnityApp.CurrentFirm. A missing unit throws, so the ?. accesses
                            // below never meet null.
                            LogoHelper.LogoProductUnit product = LogoHelper.GetUnitCode(LogoHelper.UnityApp.CurrentFirm, mlsLine.ProductCode, 1, mlsLine.ProductLogicalRef);

                            if (product == null)
                                throw new Exception(mlsLine.ProductCode + " Kodlu Malzemenin birim seti bulunamadı ");

                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CODE").Value = product?.CODE;
                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CONV1").Value = product?.CONVFACT1;
                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CONV2").Value = product?.CONVFACT2;
                            // A null or empty line Source takes hurda.Source. A line Source of ""
                            // with header "2" writes "2" to both the cost group and the warehouse
                            // index.
                            mlsLines[mlsLines.Count - 1].FieldByName("SOURCECOSTGRP").Value = !string.IsNullOrEmpty(mlsLine.Source) ? mlsLine.Source : hurda.Source;
                            mlsLines[mlsLines.Count - 1].FieldByName("SOURCEINDEX").Value = !string.IsNullOrEmpty(mlsLine.Source) ? mlsLine.Source : hurda.Source;

                        }
                        // DOC_DATE and DOC_TIME are set after the lines and match DATE and TIME.
                        UnityData.DataFields.FieldByName("DOC_DATE").Value = hurda.Date;
                        UnityData.DataFields.FieldByName("DOC_TIME").Value = time;

                        if (!UnityData.Post())
                        {
                            // The rejected slip is exported only when a Hata folder exists. It
                            // uses the root name "XXX" and the file name Scraps_ followed by
                            // WebId.
                            if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Hata"))
                                UnityData.ExportToXML("XXX",AppDomain.CurrentDomain.BaseDirectory + "/Hata/Scraps_" + hurda.WebId + ".XML");
                            string errorMsg = string.Empty;
                            if (UnityData.ErrorCode != 0)
                            {
                                errorMsg = "DBError(" + UnityData.ErrorCode.ToString() + ")-" + UnityData.ErrorDesc + UnityData.DBErrorDesc;
                            }
                            else if (UnityData.ValidateErrors.Count > 0)
                            {
                                string xmlerrs = "XML ErrorList:";
                                for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                                {
                                    xmlerrs = xmlerrs + "(" + UnityData.ValidateErrors[i].ID.ToString() + ") - " + UnityData.ValidateErrors[i].Error;
                                }
                                errorMsg = xmlerrs;
                            }

                            // Every '/' in the message becomes '-' before the exception is thrown,
                            // so "a/b" becomes "a-b". The catch then posts that text to the
                            // service.
                            throw new Exception(errorMsg.Replace('/','-'));
                        }
                        // Besides LogoId, the slip number is stored on the record as LogoCode and
                        // also forms the body of the success request.
                        string logoNumber = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                        hurda.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                        hurda.LogoCode = logoNumber;
                        ctx.Entry(hurda).State = System.Data.Entity.EntityState.Modified;
                        ctx.SaveChanges();
                        Helper.AddLogger.Debug("Context.SaveChanges()");
                        ObdarenApi.PostApiRequest(string.Format("{0}/API/Scraps/ChangeStatus/{1}",
                            Helper.ServiceLink, hurda.WebId), hurda.LogoCode, true);
                    }
                    catch (Exception ex)
                    {
                        // The failure request sends the exception message and passes false, where
                        // the success path passes true.
                        ObdarenApi.PostApiRequest(string.Format("{0}/API/Scraps/ChangeStatus/{1}",
                            Helper.ServiceLink, hurda.WebId), ex.Message,false);
                        Helper.AddLogger.Fatal(ex);
                    }
                }
            }
        }
        #endregion

        #region PostSpents

        /// <summary>
        /// Sarf fişlerini aktarır
        /// </summary>

        public static void PostSpents()
        {
            // Follows the PostScraps flow for spent records, with TYPE 12 and the header Source
            // also written to SOURCE_COST_GRP. Results go to Spents/ChangeStatus, with no company
            // filter or login.
            using (DbModel ctx = new DbModel())
            {
                foreach (var harcama in ctx.Spents.Where(p => p.LogoId == 0).ToList())
                {
                    try
                    {
                        string err = string.Empty;
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);



                        // The time includes milliseconds, as in PostScraps.
                        string time =
                        (
                                (harcama.Date.Millisecond) +
                                (harcama.Date.Second * 256) +
                                (harcama.Date.Minute * 65536) +
                                (harcama.Date.Hour * 16777216)).ToString();


                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doMaterialSlip);
                        UnityData.New();

                        // Genel Alanlar
                        UnityData.DataFields.FieldByName("GROUP").Value = 3;
                        UnityData.DataFields.FieldByName("TYPE").Value = 12;
                        UnityData.DataFields.FieldByName("NUMBER").Value = "~";
                        UnityData.DataFields.FieldByName("DATE").Value = harcama.Date;
                        UnityData.DataFields.FieldByName("TIME").Value = time;
                        UnityData.DataFields.FieldByName("SOURCE_WH").Value = harcama.Source;
                        UnityData.DataFields.FieldByName("SOURCE_COST_GRP").Value = harcama.Source;
                        UnityData.DataFields.FieldByName("SOURCE_DEPARTMENT_NR").Value = 0;

                        Lines mlsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        // Lines come from the SpentLines navigation of the loaded record.
                        foreach (var mlsLine in harcama.SpentLines)
                        {
                            mlsLines.AppendLine();
                            mlsLines[mlsLines.Count - 1].FieldByName("ITEM_CODE").Value = mlsLine.ProductCode;

                            mlsLines[mlsLines.Count - 1].FieldByName("LINE_TYPE").Value = 0;
                            mlsLines[mlsLines.Count - 1].FieldByName("QUANTITY").Value = mlsLine.Quantity;
                            // The unit lookup uses LineType 1 in the current firm. A missing unit
                            // throws, which the catch reports.
                            LogoHelper.LogoProductUnit product = LogoHelper.GetUnitCode(LogoHelper.UnityApp.CurrentFirm, mlsLine.ProductCode, 1, mlsLine.ProductLogicalRef);

                            if (product == null)
                                throw new Exception(mlsLine.ProductCode + " Kodlu Malzemenin birim seti bulunamadı ");

                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CODE").Value = product?.CODE;
                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CONV1").Value = product?.CONVFACT1;
                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CONV2").Value = product?.CONVFACT2;
                            // A null or empty line Source falls back to harcama.Source for both
                            // fields.
                            mlsLines[mlsLines.Count - 1].FieldByName("SOURCECOSTGRP").Value = !string.IsNullOrEmpty(mlsLine.Source) ? mlsLine.Source : harcama.Source;
                            mlsLines[mlsLines.Count - 1].FieldByName("SOURCEINDEX").Value = !string.IsNullOrEmpty(mlsLine.Source) ? mlsLine.Source : harcama.Source;

                        }
                        UnityData.DataFields.FieldByName("DOC_DATE").Value = harcama.Date;
                        UnityData.DataFields.FieldByName("DOC_TIME").Value = time;

                        if (!UnityData.Post())
                        {
                            // A rejected slip is exported only when a Hata folder exists, under
                            // the file name Spents_ followed by WebId.
                            if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Hata"))
                                UnityData.ExportToXML("XXX", AppDomain.CurrentDomain.BaseDirectory + "/Hata/Spents_" + harcama.WebId + ".XML");
                            string errorMsg = string.Empty;
                            if (UnityData.ErrorCode != 0)
                            {
                                errorMsg = "DBError(" + UnityData.ErrorCode.ToString() + ")-" + UnityData.ErrorDesc + UnityData.DBErrorDesc;
                            }
                            else if (UnityData.ValidateErrors.Count > 0)
                            {
                                string xmlerrs = "XML ErrorList:";
                                for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                                {
                                    xmlerrs = xmlerrs + "(" + UnityData.ValidateErrors[i].ID.ToString() + ") - " + UnityData.ValidateErrors[i].Error;
                                }
                                errorMsg = xmlerrs;
                            }

                            // '/' becomes '-' in the message, as in PostScraps.
                            throw new Exception(errorMsg.Replace('/', '-'));
                        }
                        string logoNumber = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                        harcama.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                        // The slip number is kept as LogoCode and is the body of the success
                        // request.
                        harcama.LogoCode = logoNumber;
                        ctx.Entry(harcama).State = System.Data.Entity.EntityState.Modified;
                        ctx.SaveChanges();
                        Helper.AddLogger.Debug("Context.SaveChanges()");
                        ObdarenApi.PostApiRequest(string.Format("{0}/API/Spents/ChangeStatus/{1}",
                            Helper.ServiceLink, harcama.WebId), harcama.LogoCode, true);
                    }
                    catch (Exception ex)
                    {
                        ObdarenApi.PostApiRequest(string.Format("{0}/API/Spents/ChangeStatus/{1}",
                            Helper.ServiceLink, harcama.WebId), ex.Message, false);
                        Helper.AddLogger.Fatal(ex);
                    }
                }
            }
        }
        #endregion

        #region PartRequest

        /// <summary>
        /// Parça taleplerini aktarır
        /// </summary>

        public static void PostPartRequest()
        {
            // Posts every part request at LogoId 0 as a demand slip with header STATUS 2. Lines
            // are numbered from 1, and the final count is written to LINE_CNT. No company filter
            // or login applies. Results go to PartRequests/ChangeStatus with the slip number or
            // the error text.
            using (DbModel ctx = new DbModel())
            {
                foreach (var parca in ctx.PartRequests.Where(p => p.LogoId == 0 ).ToList())
                {
                    try
                    {
                        string err = string.Empty;
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);




                        // The time includes milliseconds, as in PostScraps.
                        string time =
                        (
                                (parca.Date.Millisecond) +
                                (parca.Date.Second * 256) +
                                (parca.Date.Minute * 65536) +
                                (parca.Date.Hour * 16777216)).ToString();


                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doDemand);
                        UnityData.New();

                        // Genel Alanlar
                        UnityData.DataFields.FieldByName("STATUS").Value = 2;
                        UnityData.DataFields.FieldByName("NUMBER").Value = "~";
                        UnityData.DataFields.FieldByName("DATE").Value = parca.Date;
                        UnityData.DataFields.FieldByName("TIME").Value = time;
                        // LineNumber starts at 1 and is incremented after each line, so it is one
                        // past the count when the loop ends.
                        int LineNumber = 1;
                        Lines mlsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        foreach (var mlsLine in parca.PartRequestLines)
                        {
                            mlsLines.AppendLine();
                            mlsLines[mlsLines.Count - 1].FieldByName("ITEM_CODE").Value = mlsLine.ProductCode;

                            mlsLines[mlsLines.Count - 1].FieldByName("LINE_TYPE").Value = 0;
                            mlsLines[mlsLines.Count - 1].FieldByName("LINE_NO").Value = LineNumber;
                            // AMOUNT and MEET_AMOUNT both take the full quantity, with MEET_TYPE 2
                            // fixed for every line.
                            mlsLines[mlsLines.Count - 1].FieldByName("AMOUNT").Value = mlsLine.Quantity;
                            mlsLines[mlsLines.Count - 1].FieldByName("MEET_AMOUNT").Value = mlsLine.Quantity;
                            mlsLines[mlsLines.Count - 1].FieldByName("MEET_TYPE").Value = 2;
                            // Both dates use the custom format "dd.MM.yyyy", in which the dots are
                            // literal. Day 5 of month 3 gives "05.03." followed by the year.
                            mlsLines[mlsLines.Count - 1].FieldByName("PROCURE_DATE").Value = parca.Date.ToString("dd.MM.yyyy");
                            mlsLines[mlsLines.Count - 1].FieldByName("FICHE_DATE").Value = parca.Date.ToString("dd.MM.yyyy");
                            // Here the line's own SourceIn and SourceOut win, and the header
                            // values are the fallback. PostTransferRequest uses the opposite
                            // order.
                            mlsLines[mlsLines.Count - 1].FieldByName("SOURCE_INDEX").Value = string.IsNullOrEmpty(mlsLine.SourceIn) ? parca.SourceIn : mlsLine.SourceIn;
                            mlsLines[mlsLines.Count - 1].FieldByName("REAL_SRC_INDEX").Value = string.IsNullOrEmpty(mlsLine.SourceOut) ? parca.SourceOut : mlsLine.SourceOut;
                            // The line STATUS is fixed at 3 and INVUSE_PARAM at 1, independent of
                            // the request.
                            mlsLines[mlsLines.Count - 1].FieldByName("STATUS").Value = 3;
                            mlsLines[mlsLines.Count - 1].FieldByName("INVUSE_PARAM").Value = 1; 


                            // The unit lookup uses LineType 1 in the current firm, and a missing
                            // unit throws.
                            LogoHelper.LogoProductUnit product = LogoHelper.GetUnitCode(LogoHelper.UnityApp.CurrentFirm, mlsLine.ProductCode, 1, mlsLine.ProductLogicalRef);

                            if (product == null)
                                throw new Exception(mlsLine.ProductCode + " Kodlu Malzemenin birim seti bulunamadı ");

                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CODE").Value = product?.CODE;
                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CONV1").Value = product?.CONVFACT1;
                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CONV2").Value = product?.CONVFACT2;


                            LineNumber++;
                        }
                        // The pre-decrement yields the line count. Three lines leave LineNumber at
                        // 4, so LINE_CNT is 3; a request with no lines gives 0.
                        UnityData.DataFields.FieldByName("LINE_CNT").Value = --LineNumber;

                        if (!UnityData.Post())
                        {
                            // A rejected demand is exported only when a Hata folder exists, under
                            // the root DEMAND_FICHES and the file name Demand_ followed by WebId.
                            if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Hata"))
                                UnityData.ExportToXML("DEMAND_FICHES", AppDomain.CurrentDomain.BaseDirectory + "/Hata/Demand_" + parca.WebId + ".XML");
                            string errorMsg = string.Empty;
                            if (UnityData.ErrorCode != 0)
                            {
                                errorMsg = "DBError(" + UnityData.ErrorCode.ToString() + ")-" + UnityData.ErrorDesc + UnityData.DBErrorDesc;
                            }
                            else if (UnityData.ValidateErrors.Count > 0)
                            {
                                string xmlerrs = "XML ErrorList:";
                                for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                                {
                                    xmlerrs = xmlerrs + "(" + UnityData.ValidateErrors[i].ID.ToString() + ") - " + UnityData.ValidateErrors[i].Error;
                                }
                                errorMsg = xmlerrs;
                            }

                            throw new Exception(errorMsg.Replace('/', '-'));
                        }
                        string logoNumber = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                        parca.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                        // The entry is marked Modified before LogoCode is assigned. Because the
                        // whole entity is marked modified, SaveChanges still writes the new
                        // LogoCode.
                        ctx.Entry(parca).State = System.Data.Entity.EntityState.Modified;
                        parca.LogoCode = logoNumber;
                        ctx.SaveChanges();
                        Helper.AddLogger.Debug("Context.SaveChanges()");
                        ObdarenApi.PostApiRequest(string.Format("{0}/API/PartRequests/ChangeStatus/{1}",
                            Helper.ServiceLink, parca.WebId), parca.LogoCode, true);
                    }
                    catch (Exception ex)
                    {
                        ObdarenApi.PostApiRequest(string.Format("{0}/API/PartRequests/ChangeStatus/{1}",
                            Helper.ServiceLink, parca.WebId), ex.Message, false);
                        Helper.AddLogger.Fatal(ex);
                    }
                }
            }
        }
        #endregion



        #region Transfer

        /// <summary>
        /// Ambar transferlerini aktarır
        /// </summary>

        public static void PostTransferRequest()
        {
            // Posts every transfer request at LogoId 0 as a GROUP 3 material slip of TYPE 25 that
            // moves stock from SourceOut to SourceIn. Header values win over line values, and a
            // line supplies a warehouse only when the header leaves it empty. Results go to
            // Transfers/ChangeStatus, with no company filter or login.
            using (DbModel ctx = new DbModel())
            {
                foreach (var transfer in ctx.TransferRequests.Where(p => p.LogoId == 0).ToList())
                {
                    try
                    {
                        string err = string.Empty;
                        LogoHelper.CheckObjectMemorySize();
                        if (LogoHelper.UnityApp == null || !LogoHelper.IsConnected)
                            LogoHelper.Connect(ref err);
                        if (!string.IsNullOrEmpty(err))
                            throw new Exception(err);




                        // The time includes milliseconds, as in PostScraps.
                        string time =
                        (
                                (transfer.Date.Millisecond) +
                                (transfer.Date.Second * 256) +
                                (transfer.Date.Minute * 65536) +
                                (transfer.Date.Hour * 16777216)).ToString();


                        UnityObjects.Data UnityData = LogoHelper.UnityApp.NewDataObject(UnityObjects.DataObjectType.doMaterialSlip);
                        UnityData.New();

                        // Genel Alanlar
                        UnityData.DataFields.FieldByName("GROUP").Value = 3;
                        UnityData.DataFields.FieldByName("TYPE").Value = 25;
                        UnityData.DataFields.FieldByName("NUMBER").Value = "~";
                        UnityData.DataFields.FieldByName("DATE").Value = transfer.Date;
                        UnityData.DataFields.FieldByName("TIME").Value = time;

                        // Header source and destination are written only when present. An empty
                        // header value leaves each line to carry its own.
                        if (!string.IsNullOrEmpty(transfer.SourceOut))
                        {
                            UnityData.DataFields.FieldByName("SOURCE_WH").Value = transfer.SourceOut;
                            UnityData.DataFields.FieldByName("SOURCE_COST_GRP").Value = transfer.SourceOut;
                        }
                        if (!string.IsNullOrEmpty(transfer.SourceIn))
                        {
                            UnityData.DataFields.FieldByName("DEST_WH").Value = transfer.SourceIn;
                            UnityData.DataFields.FieldByName("DEST_COST_GRP").Value = transfer.SourceIn;
                        }


                        Lines mlsLines = UnityData.DataFields.FieldByName("TRANSACTIONS").Lines;
                        foreach (var mlsLine in transfer.TransferRequestLines)
                        {
                            mlsLines.AppendLine();
                            mlsLines[mlsLines.Count - 1].FieldByName("ITEM_CODE").Value = mlsLine.ProductCode;

                            mlsLines[mlsLines.Count - 1].FieldByName("LINE_TYPE").Value = 0;
                            mlsLines[mlsLines.Count - 1].FieldByName("QUANTITY").Value = mlsLine.Quantity;
                            // The unit lookup uses LineType 1 in the current firm, and a missing
                            // unit throws.
                            LogoHelper.LogoProductUnit product = LogoHelper.GetUnitCode(LogoHelper.UnityApp.CurrentFirm, mlsLine.ProductCode, 1, mlsLine.ProductLogicalRef);

                            if (product == null)
                                throw new Exception(mlsLine.ProductCode + " Kodlu Malzemenin birim seti bulunamadı ");

                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CODE").Value = product?.CODE;
                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CONV1").Value = product?.CONVFACT1;
                            mlsLines[mlsLines.Count - 1].FieldByName("UNIT_CONV2").Value = product?.CONVFACT2;
                            // A set transfer.SourceOut overrides the line's SourceOut. Header "1"
                            // with line "3" writes "1", and an empty header with line "3" writes
                            // "3". Destinations follow the same rule with SourceIn.
                            mlsLines[mlsLines.Count - 1].FieldByName("SOURCECOSTGRP").Value = string.IsNullOrEmpty(transfer.SourceOut) ? mlsLine.SourceOut : transfer.SourceOut;
                            mlsLines[mlsLines.Count - 1].FieldByName("SOURCEINDEX").Value = string.IsNullOrEmpty(transfer.SourceOut) ? mlsLine.SourceOut : transfer.SourceOut;
                            mlsLines[mlsLines.Count - 1].FieldByName("DESTCOSTGRP").Value = string.IsNullOrEmpty(transfer.SourceIn) ? mlsLine.SourceIn : transfer.SourceIn;
                            mlsLines[mlsLines.Count - 1].FieldByName("DESTINDEX").Value = string.IsNullOrEmpty(transfer.SourceIn) ? mlsLine.SourceIn : transfer.SourceIn;

                        }
                        UnityData.DataFields.FieldByName("DOC_DATE").Value = transfer.Date;
                        UnityData.DataFields.FieldByName("DOC_TIME").Value = time;

                        // When a Post folder exists, each slip is exported before Post, whatever
                        // the result. A rejected slip is exported again to Hata when that folder
                        // exists.
                        if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Post"))
                            UnityData.ExportToXML("MATERIAL_SLIPS",AppDomain.CurrentDomain.BaseDirectory + "/Post/Transfers_" + transfer.WebId + ".XML");
                        if (!UnityData.Post())
                        {
                            if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Hata"))
                                UnityData.ExportToXML("MATERIAL_SLIPS",AppDomain.CurrentDomain.BaseDirectory + "/Hata/Transfers_" + transfer.WebId + ".XML");
                            string errorMsg = string.Empty;
                            if (UnityData.ErrorCode != 0)
                            {
                                errorMsg = "DBError(" + UnityData.ErrorCode.ToString() + ")-" + UnityData.ErrorDesc + UnityData.DBErrorDesc;
                            }
                            else if (UnityData.ValidateErrors.Count > 0)
                            {
                                string xmlerrs = "XML ErrorList:";
                                for (int i = 0; i < UnityData.ValidateErrors.Count; i++)
                                {
                                    xmlerrs = xmlerrs + "(" + UnityData.ValidateErrors[i].ID.ToString() + ") - " + UnityData.ValidateErrors[i].Error;
                                }
                                errorMsg = xmlerrs;
                            }

                            // '/' becomes '-' in the message, as in the other material slips.
                            throw new Exception(errorMsg.Replace('/', '-'));
                        }
                        string logoNumber = Convert.ToString(UnityData.DataFields.FieldByName("NUMBER").Value);
                        transfer.LogoId = Helper.ObjToInt(UnityData.DataFields.FieldByName("INTERNAL_REFERENCE").Value);
                        ctx.Entry(transfer).State = System.Data.Entity.EntityState.Modified;
                        // LogoCode is assigned after the entry is marked Modified and is still
                        // saved, as in PostPartRequest.
                        transfer.LogoCode = logoNumber;
                        ctx.SaveChanges();
                        Helper.AddLogger.Debug("Context.SaveChanges()");
                        ObdarenApi.PostApiRequest(string.Format("{0}/API/Transfers/ChangeStatus/{1}",
                            Helper.ServiceLink, transfer.WebId), transfer.LogoCode, true);
                    }
                    catch (Exception ex)
                    {
                        // The failure request sends the exception text and passes false, where the
                        // success request passes true.
                        ObdarenApi.PostApiRequest(string.Format("{0}/API/Transfers/ChangeStatus/{1}",
                            Helper.ServiceLink, transfer.WebId), ex.Message, false);
                        Helper.AddLogger.Fatal(ex);
                    }
                }
            }
        }
        #endregion
    }
}
