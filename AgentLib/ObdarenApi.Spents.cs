using Microsoft.Win32;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Web;

namespace AgentLib
{
    public partial class ObdarenApi
    {
        /// <summary>
        /// Downloads spent-material slips into the local table. Exceptions are logged and the
        /// method returns normally.
        /// </summary>
        public static void GetSpents()
        {
            try
            {
                var json = GetApiJsonString(Helper.ServiceLink + "/API/Spents/" + Helper.ServiceSecretKey);
                if (string.IsNullOrEmpty(json)) return;
                json = WebUtility.HtmlDecode(json);
                var jsonList = JsonConvert.DeserializeObject<List<dynamic>>(json);

                Helper.JsonSave("GetSpents", json);
                using (var context = new DbModel())
                {
                    // Untransferred slips (LogoId 0) are wiped and recreated. Transferred ones
                    // stay and block re-import through the WebId check.
                    context.Spents.RemoveRange(context.Spents.Where(w => w.LogoId == 0).ToList());
                    context.SaveChanges();

                    foreach (var item in jsonList)
                    {
                        Spent spent = new Spent();
                        spent.WebId = Helper.ObjToInt(item.id.Value);
                        spent.Code = Helper.ObjToStr(item.code.Value);
                        spent.Service = Helper.ObjToStr(item.service.Value);
                        spent.Source = Helper.ObjToStr(item.warehouse.Value);
                        spent.Date = Convert.ToDateTime(item.created_at.Value);
                        // Lines are attached to the header before it is added, so they are
                        // inserted with it in the same save.
                        foreach (var subItem in item.lines)
                        {
                            spent.SpentLines.Add(new SpentLine
                            {
                                ProductLogicalRef = Helper.ObjToStr(subItem.product_id.Value),
                                ProductCode = Helper.ObjToStr(subItem.product.Value),
                                Quantity = Helper.ObjToDouble(subItem.quantity.Value),
                                Serial = Helper.ObjToStr(subItem.serial.Value),
                                Description = Helper.ObjToStr(subItem.description.Value),
                                Source = Helper.ObjToStr(subItem.warehouse.Value),                                
                            });
                        }
                        // Only committed rows are checked, so a repeated id inside one response is
                        // not caught here.
                        if (!(context.Spents.Any(p => p.WebId == spent.WebId)))
                        {
                            context.Spents.Add(spent);
                        }
                    }
                    // One save covers all added slips. If it throws, none of them are stored.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Helper.AddLogger.Fatal(Helper.GetErrorMessage("GetSpents Hata:", ex));
            }
        }
    }
}
