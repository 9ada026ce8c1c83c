/*
 * Pulls invoices from a remote web service into the local database. GetInvoices fetches a JSON
 * array and HTML-decodes it, then parses it and stores a copy of the text through Helper.JsonSave.
 * Inside one DbModel context it deletes this firm's local invoices whose LogoId is 0, then builds
 * an Invoice with its lines for each fetched item and adds it. Each invoice is saved on its own,
 * so one bad item does not undo the ones already stored. Errors are logged, never rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;
using System.Net;

namespace AgentLib
{
    public partial class ObdarenApi
    {
        public static void GetInvoices()
        {
            try
            {
                // The request path is Helper.ServiceLink, the service key and a trailing segment
                // of 1.
                string responseData = GetApiJsonString(Helper.ServiceLink + "/API/Invoices/" + Helper.ServiceSecretKey + "/1");

                // A null or empty response ends the call before any local rows are deleted.
                if (string.IsNullOrEmpty(responseData))
                    return;


                 // Entities such as &amp; are turned back into plain characters before the JSON
                 // parser sees the text.
                 responseData = WebUtility.HtmlDecode(responseData);

                var result = JsonConvert.DeserializeObject<List<dynamic>>(responseData);
 
                // This runs after deserialization, so a response that fails to parse is never
                // saved and goes straight to the outer catch.
                Helper.JsonSave("GetInvoices", responseData);

                using (var db = new DbModel())
                {
                    


                    // Only rows with LogoId 0 for the current LogoHelper.FirmNr are removed. Rows
                    // with any other LogoId stay, and the WebId check below then keeps them from
                    // being added again.
                    db.Invoices.RemoveRange(db.Invoices.Where(p => p.LogoId == 0 && p.LogoCompanyNr == (LogoHelper.FirmNr)));
                    db.SaveChanges();

 

                    // Each item has its own try, so a failure affects only that invoice.
                    foreach (var item in result)
                    {
                        try
                        {
                            Invoice invoice = new Invoice();


                            invoice.DocNumber = Helper.ObjToStr(item.doc_number.Value);
                            invoice.Date = Helper.ObjToDateTime(item.date.Value);
                            invoice.WebId = Helper.ObjToInt(item.id.Value);

                            invoice.Division = Helper.ObjToInt(item.division.Value);
                            invoice.Source = Helper.ObjToInt(item.source.Value);

                            invoice.LogoCompanyNr = Helper.ObjToInt(item.erp_companynr.Value);
                            invoice.LogoPeriodNr = Helper.ObjToInt(item.erp_periodnr.Value);


                            invoice.CustomerCode = Helper.ObjToStr(item.customer_code.Value);

                            invoice.CustomerTitle = Helper.ObjToStr(item.customer_title.Value);

                            invoice.CustomerName = Helper.ObjToStr(item.customer_name.Value);

                            invoice.CustomerAddress = Helper.ObjToStr(item.customer_address.Value);


                            invoice.CustomerPhone = Helper.ObjToStr(item.customer_phone.Value);

                            invoice.CustomerTc = Helper.ObjToStr(item.customer_tckNo.Value);

                            invoice.CustomerTax = Helper.ObjToStr(item.customer_taxNo.Value);

                            invoice.CustomerTaxOffice = Helper.ObjToStr(item.customer_taxOffice.Value);

                            invoice.CustomerPostCode = Helper.ObjToStr(item.customer_postcode.Value);

                            invoice.DiscountTotal = Helper.ObjToDouble(item.discount_total.Value);

                            invoice.Description = Helper.ObjToStr(item.description.Value);

                            invoice.Currency = Helper.ObjToStr(item.currency.Value);

                            invoice.PaymentType = Helper.ObjToInt(item.payment_type.Value);

                            // When payment_date holds a JSON null, its Value is null and the
                            // invoice date is used instead.
                            invoice.PaymentDate = Helper.ObjToDateTime(item.payment_date.Value ?? item.date.Value);

                            invoice.Paymentor = Helper.ObjToStr(item.paymentor.Value);

                            invoice.SendType = Helper.ObjToInt(item.send_type.Value);

                            invoice.CustomerCity = Helper.ObjToStr(item.customer_city.Value);

                            invoice.CustomerDistinct = Helper.ObjToStr(item.customer_district.Value);


                            invoice.CustomerEmail = Helper.ObjToStr(item.customer_email.Value);


                            invoice.ServiceNumber = Helper.ObjToStr(item.service_number.Value);

                            invoice.PaymentPlan = Helper.ObjToStr(item.payment_plan.Value);

                            invoice.ShipLocCode = Helper.ObjToStr(item.shipment_address.Value);

                            invoice.Carrier = Helper.ObjToStr(item.carrier.Value);


                            // An invoice with an empty lines array is still stored, just without
                            // lines.
                            if (item.lines.Count > 0)
                            {
                                foreach (var line in item.lines)
                                {
                                    InvoiceLine invoiceLine = new InvoiceLine();


                                    invoiceLine.LineType = Helper.ObjToInt(line.product_type.Value);

                                    invoiceLine.ProductCode = Helper.ObjToStr(line.product_code.Value);

                                    invoiceLine.Quantity = Helper.ObjToDouble(line.quantity.Value);

                                    invoiceLine.Unit = Helper.ObjToStr(line.unit.Value);

                                    invoiceLine.UnitPrice = Helper.ObjToDouble(line.unit_price.Value);

                                    invoiceLine.Tax = Helper.ObjToInt(line.tax.Value);

                                    invoiceLine.Source = Helper.ObjToInt(line.source.Value);

                                    invoiceLine.Description = Helper.ObjToStr(line.description.Value);

                                    invoiceLine.DiscountTotal = Helper.ObjToDouble(line.discount_total.Value);

                                    invoiceLine.Warehouse = Helper.ObjToInt(line.warehouse.Value);

                                    invoice.InvoiceLines.Add(invoiceLine);

                                    // This is set after the Add, but the collection holds the same
                                    // object, so the value is still saved with the line.
                                    invoiceLine.ProductLogicalref = Helper.ObjToStr(line.product_erp_code.Value);
                                }
                            }


                            // The duplicate check runs only after the whole object is built, and
                            // it matches WebId across all firms. A skipped invoice is never
                            // attached to the context.
                            if (db.Invoices.Where(p => p.WebId == invoice.WebId).ToList().Any())
                                continue;

                            db.Invoices.Add(invoice);
                            // Saving per invoice means a later failure cannot roll back invoices
                            // that were already stored.
                            db.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            Helper.AddLogger.Fatal(string.Format("{0} ID li Fatura kaydedilemedi.-{1}", item.id, ex.Message));
                            // The failed invoice and its lines stay in the Added state. Detaching
                            // them keeps the next SaveChanges from trying to insert them again and
                            // failing every following item.
                            foreach (var entry in db.ChangeTracker.Entries().Where(p => p.State == System.Data.Entity.EntityState.Added).ToList())
                                entry.State = System.Data.Entity.EntityState.Detached;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catches failures in the fetch, the parse, the delete and its save. A parse
                // failure happens before the delete, so local data is left untouched.
                Helper.AddLogger.Fatal(Helper.GetErrorMessage("Fatura Okunurken hata", ex));
            }
        }

    }
}
