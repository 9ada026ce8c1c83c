using Newtonsoft.Json;
using NLog;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace AgentLib
{
    public partial class ObdarenApi
    {
              
        #region -> Parça Talepleri
        /// <summary>
        /// Obdarenten parça taleplerini çeker
        /// </summary>
        public static void GetPartRequests()
        {
            try
            {
                string resultAlPartRequests = GetApiJsonString(Helper.ServiceLink + "/API/PartRequests/" + Helper.ServiceSecretKey);
                if (string.IsNullOrEmpty(resultAlPartRequests))
                    return;
                resultAlPartRequests = System.Net.WebUtility.HtmlDecode(resultAlPartRequests);
                var requests = JsonConvert.DeserializeObject<List<dynamic>>(resultAlPartRequests);
                Helper.JsonSave("GetScraps", resultAlPartRequests);

                using (var Data = new DbModel())
                {
                    Data.PartRequests.RemoveRange(Data.PartRequests.Where(d => d.LogoId == 0).ToList());
                    Data.SaveChanges();

                    foreach (var item in requests)
                    {
                        var scrap = new PartRequest()
                        {
                            WebId = Helper.ObjToInt(item.id.Value),
                            Code = Helper.ObjToStr(item.code.Value),
                            Service = Helper.ObjToStr(item.service.Value),
                            SourceIn = Helper.ObjToStr(item.warehouse_in.Value),
                            SourceOut = Helper.ObjToStr(item.warehouse_out.Value),
                            Date = Convert.ToDateTime(item.created_at.Value)
                        };

                        foreach (var line in item.lines)
                        {
                            scrap.PartRequestLines.Add(new PartRequestLine
                            {
                                ProductLogicalRef = Helper.ObjToStr(line.product_id.Value),
                                ProductCode = Helper.ObjToStr(line.product.Value),
                                Quantity = Helper.ObjToInt(line.quantity.Value),
                                Serial = Helper.ObjToStr(line.serial.Value),
                                Description = Helper.ObjToStr(line.description.Value),
                                SourceIn = Helper.ObjToStr(line.warehouse_in.Value),
                                SourceOut = Helper.ObjToStr(line.warehouse_out.Value),
                            });
                        }
                        if (!Data.PartRequests.Any(p => p.WebId == scrap.WebId))
                        {
                            Data.PartRequests.Add(scrap);
                        }
                    }
                    Data.SaveChanges();
                }
            }
            catch (Exception Ex)
            {
                Helper.AddLogger.Fatal(Helper.GetErrorMessage("GetSpents Hata:", Ex));
            }
        }
        #endregion
    }
}
