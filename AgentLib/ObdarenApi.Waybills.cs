/*
 * Copies waybills from the web service into the local database. GetWaybills fetches a JSON list
 * from a URL built from Helper.ServiceLink and Helper.ServiceSecretKey, keeps a raw copy through
 * Helper.JsonSave, and deletes the local waybills that have LogoId 0 for the current
 * LogoHelper.FirmNr. It then maps each entry and its lines to Waybill and WaybillLine entities and
 * inserts each waybill unless its WebId is already stored. Exceptions are logged, not rethrown.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace AgentLib
{
    public partial class ObdarenApi
    {


        #region Waybills

        public static void GetWaybills()
        {
            try
            {
                string data = GetApiJsonString(Helper.ServiceLink + "/API/Waybills/" + Helper.ServiceSecretKey + "/1");
                // A null or empty response returns before the delete, so local data stays as it
                // was.
                if (string.IsNullOrEmpty(data))
                    return;
                // HTML entities are decoded before parsing, so both the parsed objects and the
                // saved copy use the decoded text.
                data = WebUtility.HtmlDecode(data);

                var waybills = Newtonsoft.Json.JsonConvert.DeserializeObject<List<dynamic>>(data);
                Helper.JsonSave("GetWaybills", data);
                using (var dbModel = new DbModel())
                {
                    // Only rows with LogoId 0 for the current firm are removed; rows with any
                    // other LogoId stay. This delete is committed on its own before the loop, so
                    // if the loop fails partway, only some of the removed rows are replaced.
                    dbModel.Waybills.RemoveRange(dbModel.Waybills.Where(p => p.LogoId == 0 && p.LogoCompanyNr == LogoHelper.FirmNr));
                    dbModel.SaveChanges();
                }
                foreach (var item in waybills)
                {
                    // PaymentDate falls back to date when payment_date is null. The other fields
                    // are converted by the Helper.ObjTo* methods with no fallback.
                    Waybill model = new Waybill
                    {
                        Date = Helper.ObjToDateTime(item.date.Value),
                        WebId = Helper.ObjToInt(item.id.Value),
                        CustomerCode = Helper.ObjToStr(item.customer_code.Value),
                        CustomerTitle = Helper.ObjToStr(item.customer_title.Value),
                        CustomerName = Helper.ObjToStr(item.customer_name.Value),
                        CustomerAddress = Helper.ObjToStr(item.customer_address.Value),
                        CustomerPhone = Helper.ObjToStr(item.customer_phone.Value),
                        CustomerTc = Helper.ObjToStr(item.customer_tckNo.Value),
                        CustomerTax = Helper.ObjToStr(item.customer_taxNo.Value),
                        CustomerTaxOffice = Helper.ObjToStr(item.customer_taxOffice.Value),
                        CustomerPostCode = Helper.ObjToStr(item.customer_postcode.Value),
                        DiscountTotal = Helper.ObjToDouble(item.discount_total.Value),
                        Description = Helper.ObjToStr(item.description.Value),
                        PaymentType = Helper.ObjToInt(item.payment_type.Value),
                        PaymentDate = Helper.ObjToDateTime(item.payment_date.Value ?? item.date.Value),
                        Paymentor = Helper.ObjToStr(item.paymentor.Value),
                        SendType = Helper.ObjToInt(item.send_type.Value),
                        CustomerCity = Helper.ObjToStr(item.customer_city.Value),
                        CustomerDistinct = Helper.ObjToStr(item.customer_district.Value),
                        CustomerEmail = Helper.ObjToStr(item.customer_email.Value),
                        ServiceNumber = Helper.ObjToStr(item.service_number.Value),
                        Carrier = Helper.ObjToStr(item.carrier.Value),
                        Division = Helper.ObjToInt(item.division.Value),
                        Source = Helper.ObjToInt(item.source.Value),
                        LogoCompanyNr = Helper.ObjToInt(item.erp_companynr.Value),
                        LogoPeriodNr = Helper.ObjToInt(item.erp_periodnr.Value)
                    };
                    if (item.lines.Count > 0)
                    {

                        // Lines are added to the model's WaybillLines collection, so they are
                        // inserted with their header by the one SaveChanges below.
                        foreach (dynamic line in item.lines)
                        {
                            model.WaybillLines.Add(new WaybillLine()
                            {
                                LineType = Helper.ObjToInt(line.product_type.Value),
                                ProductCode = Helper.ObjToStr(line.product_code.Value),
                                ProductLogicalref = Helper.ObjToStr(line.product_erp_code.Value),
                                Quantity = Helper.ObjToDouble(line.quantity.Value),
                                Unit = Helper.ObjToStr(line.unit.Value),
                                UnitPrice = Helper.ObjToDouble(line.unit_price.Value),
                                Tax = Helper.ObjToInt(line.tax.Value),
                                Source = Helper.ObjToInt(line.source.Value),
                                Description = Helper.ObjToStr(line.description.Value),
                                DiscountTotal = Helper.ObjToDouble(line.discount_total.Value),
                            });
                        }
                    }
                    // Each waybill gets a fresh context and its own SaveChanges, so waybills saved
                    // before a later failure stay saved.
                    using (DbModel checkDb = new DbModel())
                    {
                        // A waybill whose WebId is already stored is skipped together with its
                        // lines. This includes one kept by the earlier delete because its LogoId
                        // is not 0.
                        if (checkDb.Waybills.Where(p => p.WebId == model.WebId).ToList().Any())
                            continue;
                        checkDb.Waybills.Add(model);
                        checkDb.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether in the request, parsing or the database, ends the loop here
                // and is logged to the fatal log.
                Helper.AddLogger.Fatal(Helper.GetErrorMessage("Fatura Okunurken hata", ex));
            }
        }
        #endregion
    }
}
