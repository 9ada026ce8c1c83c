using System;
using System.Linq;
using System.Net;
using System.Collections.Generic;

using Newtonsoft.Json;
using RestSharp;

namespace AgentLib
{
    public partial class ObdarenApi
    {

        public static void GetOrders()
        {
            try
            {
                var response = GetApiJsonString(Helper.ServiceLink + "/API/Orders/" + Helper.ServiceSecretKey + "/1");

                if (string.IsNullOrEmpty(response))
                    return;

                response = System.Net.WebUtility.HtmlDecode(response);

                var orders = JsonConvert.DeserializeObject<List<dynamic>>(response);

                Helper.JsonSave("GetOrders", response);

                using (var db = new DbModel())
                {
                    db.Orders.RemoveRange(db.Orders.Where(p => p.LogoId == 0 && p.LogoCompanyNr == LogoHelper.FirmNr));
                    db.SaveChanges();
                }

                foreach (var item in orders)
                {
                    Order order = new Order
                    {
                        Source = Helper.ObjToInt(item.source.Value),
                        DocNumber = Helper.ObjToStr(item.doc_number.Value),
                        Date = Helper.ObjToDateTime(item.date.Value),
                        WebId = Helper.ObjToInt(item.id.Value),
                        Division = Helper.ObjToInt(item.division.Value),
                        LogoCompanyNr = Helper.ObjToInt(item.erp_companynr.Value),
                        LogoPeriodNr = Helper.ObjToInt(item.erp_periodnr.Value),
                        CustomerCode = Helper.ObjToStr(item.customer_code.Value),
                        CustomerTitle = Helper.ObjToStr(item.customer_title.Value),
                        CustomerAddress = Helper.ObjToStr(item.customer_address.Value),
                        CustomerPhone = Helper.ObjToStr(item.customer_phone.Value),
                        CustomerTc = Helper.ObjToStr(item.customer_tckNo.Value),
                        CustomerTax = Helper.ObjToStr(item.customer_taxNo.Value),
                        CustomerTaxOffice = Helper.ObjToStr(item.customer_taxOffice.Value),
                        CustomerPostCode = Helper.ObjToStr(item.customer_postcode.Value),
                        DiscountTotal = Helper.ObjToDouble(item.discount_total.Value),
                        Description = Helper.ObjToStr(item.description.Value),
                        SalesmanCode = Helper.ObjToStr(item.salesman.Value),
                        Currency = Helper.ObjToStr(item.currency.Value),
                        CurrencyRate = Helper.ObjToDouble(item.currency_rate.Value),
                        PaymentPlan = Helper.ObjToStr(item.payment_plan.Value),
                        ShipLocCode = Helper.ObjToStr(item.shipment_address),
                    };

                    if (item.lines.Count > 0)
                    {
                        foreach (var jline in item.lines)
                        {
                            OrderLine line = new OrderLine
                            {
                                LineType = Helper.ObjToInt(jline.product_type.Value),
                                ProductCode = Helper.ObjToStr(jline.product_code.Value),
                                Quantity = Helper.ObjToDouble(jline.quantity.Value),
                                Unit = Helper.ObjToStr(jline.unit.Value),
                                UnitPrice = Helper.ObjToDouble(jline.unit_price.Value),
                                Tax = Helper.ObjToInt(jline.tax.Value),
                                Source = Helper.ObjToInt(jline.source.Value),
                                Warehouse = Helper.ObjToInt(jline.warehouse.Value),
                                Description = Helper.ObjToStr(jline.description.Value),
                                DiscountTotal = Helper.ObjToDouble(jline.discount_total.Value),
                                CurrencyRate = Helper.ObjToDouble(jline.currency_rate.Value),
                                Currency = Helper.ObjToStr(jline.currency.Value),
                                ProductLogicalref = Helper.ObjToStr(jline.product_erp_code.Value),
                            };
                            order.OrderLines.Add(line);
                        }
                    }

                    using (DbModel db = new DbModel())
                    {
                        if (!db.Orders.Where(p => p.WebId == order.WebId).ToList().Any())
                        {
                            db.Orders.Add(order);
                            db.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.AddLogger.Fatal(Helper.GetErrorMessage("Siparişler Okunurken hata", ex));
            }
        }
    }
}
