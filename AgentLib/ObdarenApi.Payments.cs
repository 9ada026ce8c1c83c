/*
 * Pulls the payment list from the web service, stores the raw JSON and mirrors the payments into
 * the local database. Local payments of the current firm whose LogoId is 0 are deleted first and
 * then rebuilt from the response. Each incoming item is inserted unless its WebId already exists
 * locally, or its amount or code is empty. Any exception is logged as fatal and not rethrown.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Net;

namespace AgentLib
{
    public partial class ObdarenApi
    {
        public static void GetPayments()
        {
            try
            {
                string jsonString = GetApiJsonString(Helper.ServiceLink + "/API/Payments/" + Helper.ServiceSecretKey);
                // An empty response returns before any database work, so the delete below runs
                // only when data arrived.
                if (string.IsNullOrEmpty(jsonString)) return;
                jsonString = WebUtility.HtmlDecode(jsonString);
                List<dynamic> payments = JsonConvert.DeserializeObject<List<dynamic>>(jsonString);
                // The JSON is saved only after it parsed, so malformed text throws before it is
                // stored.
                Helper.JsonSave("GetPayments", jsonString);

                using (var db = new AgentLib.DbModel())
                {

                    // Rows with any other LogoId are kept, and the WebId check below then skips
                    // their incoming copies.
                    db.Payments.RemoveRange(db.Payments.Where(p => p.LogoId == 0 && p.LogoCompanyNr == LogoHelper.FirmNr));
                    db.SaveChanges();


                    foreach (var p in payments)
                    {
                        // A property missing from an item makes the dynamic member null, so
                        // reading its Value throws and ends the whole loop.
                        var d = new Payment()
                        {
                            Date = Helper.ObjToDateTime(p.date.Value),
                            WebId = Helper.ObjToInt(p.id.Value),
                            LogoCompanyNr = Helper.ObjToInt(p.erp_companynr.Value),
                            LogoPeriodNr = Helper.ObjToInt(p.erp_periodnr.Value),
                            CustomerCode = Helper.ObjToStr(p.customer_code.Value),
                            CustomerTitle = Helper.ObjToStr(p.customer_title.Value),
                            CustomerName = Helper.ObjToStr(p.customer_name.Value),
                            CustomerAddress = Helper.ObjToStr(p.customer_address.Value),
                            CustomerPhone = Helper.ObjToStr(p.customer_phone.Value),
                            CustomerTc = Helper.ObjToStr(p.customer_tckNo.Value),
                            CustomerTax = Helper.ObjToStr(p.customer_taxNo.Value),
                            CustomerTaxOffice = Helper.ObjToStr(p.customer_taxOffice.Value),
                            Description = Helper.ObjToStr(p.description.Value),
                            PaymentAmount = Helper.ObjToDouble(p.payment_amount.Value),
                            PaymentCode = Helper.ObjToStr(p.payment_code.Value),
                            PaymentType = Helper.ObjToStr(p.payment_type.Value),
                            CustomerCity = Helper.ObjToStr(p.customer_city.Value),
                            CustomerDistinct = Helper.ObjToStr(p.customer_district.Value),
                            CustomerEmail = Helper.ObjToStr(p.customer_email.Value),
                            Division = Helper.ObjToInt(p.division.Value),
                        };
                        // The lookup spans every firm, not just the current one.
                        if (db.Payments.Where(x => x.WebId == d.WebId).ToList().Any())
                        {

                            continue;
                        }
                        // An item with amount 0 or an empty payment code is dropped.
                        if (d.PaymentAmount > 0 && d.PaymentCode.Length > 0)
                        {

                            db.Payments.Add(d);
                            // Saving per item keeps earlier inserts if a later item fails, and
                            // lets the WebId check catch ids repeated within one response.
                            db.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.AddLogger.Fatal(Helper.GetErrorMessage("Tahsilatlar Okunurken hata", ex));
            }
        }
    }
}
