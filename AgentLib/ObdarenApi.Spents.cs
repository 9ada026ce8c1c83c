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
        public static void GetSpents()
        {
            try
            {
                var ObdarenApiJsonString = GetApiJsonString(Helper.ServiceLink + "/API/Spents/" + Helper.ServiceSecretKey);
                if (string.IsNullOrEmpty(ObdarenApiJsonString)) return;
                ObdarenApiJsonString = WebUtility.HtmlDecode(ObdarenApiJsonString);
                var ObdarenApiData = JsonConvert.DeserializeObject<List<dynamic>>(ObdarenApiJsonString);

                Helper.JsonSave("GetScraps", ObdarenApiJsonString);
                using (var context = new DbModel())
                {
                    context.Spents.RemoveRange(context.Spents.Where(w => w.LogoId == 0).ToList());
                    context.SaveChanges();

                    foreach (var item in ObdarenApiData)
                    {
                        Spent scrap = new Spent();
                        scrap.WebId = Helper.ObjToInt(item.id.Value);
                        scrap.Code = Helper.ObjToStr(item.code.Value);
                        scrap.Service = Helper.ObjToStr(item.service.Value);
                        scrap.Source = Helper.ObjToStr(item.warehouse.Value);
                        scrap.Date = Convert.ToDateTime(item.created_at.Value);
                        foreach (var subItem in item.lines)
                        {
                            scrap.SpentLines.Add(new SpentLine
                            {
                                ProductLogicalRef = Helper.ObjToStr(subItem.product_id.Value),
                                ProductCode = Helper.ObjToStr(subItem.product.Value),
                                Quantity = Helper.ObjToInt(subItem.quantity.Value),
                                Serial = Helper.ObjToStr(subItem.serial.Value),
                                Description = Helper.ObjToStr(subItem.description.Value),
                                Source = Helper.ObjToStr(subItem.warehouse.Value),                                
                            });
                        }
                        if (!(context.Spents.Any(p => p.WebId == scrap.WebId)))
                        {
                            context.Spents.Add(scrap);
                        }
                    }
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
