/*
 * Fetches scrap records from the remote service as JSON, keeps a copy of the raw text, and imports
 * them into the local database. GetScraps decodes HTML entities, deserializes the text into
 * dynamic rows, then deletes stored scraps whose LogoId is 0. For each row it builds a Scrap with
 * its ScrapLines and adds it only if no stored scrap has the same WebId.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Newtonsoft.Json.Linq;
using System.Net;
using NLog;
using System.Data;
namespace AgentLib
{
    public partial class ObdarenApi
    {

        public static void GetScraps()
        {
            try
            {
                var json = GetApiJsonString(Helper.ServiceLink + "/API/Scraps/" + Helper.ServiceSecretKey);
                // A null or empty response ends the call before any database change.
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                json = WebUtility.HtmlDecode(json);
                var jsonList = JsonConvert.DeserializeObject<List<dynamic>>(json);
                Helper.JsonSave("GetScraps", json);
                using (var db = new DbModel())
                {
                    // Deleting and saving first lets those scraps be re-imported below, while
                    // scraps with any other LogoId stay and block their WebId.
                    db.Scrap.RemoveRange(db.Scrap.Where(d => d.LogoId == 0).ToList());
                    db.SaveChanges();
                    foreach (var jsonRow in jsonList)
                    {
                        var scrap = new Scrap
                        {
                            WebId = Helper.ObjToInt(jsonRow.id.Value),
                            Code = Helper.ObjToStr(jsonRow.code.Value),
                            Service = Helper.ObjToStr(jsonRow.service.Value),
                            Source = Helper.ObjToStr(jsonRow.warehouse.Value),
                            Date = Convert.ToDateTime(jsonRow.created_at.Value)
                        };
                        foreach (var item in jsonRow.lines)
                        {
                            scrap.ScrapLines.Add(new ScrapLine
                            {
                                ProductLogicalRef = Helper.ObjToStr(item.product_id.Value),
                                ProductCode = Helper.ObjToStr(item.product.Value),
                                Quantity = Helper.ObjToDouble(item.quantity.Value),
                                Serial = Helper.ObjToStr(item.serial.Value),
                                Description = Helper.ObjToStr(item.description.Value),
                                Source = Helper.ObjToStr(item.warehouse.Value)
                            });
                        }
                        // A row whose WebId is already stored is skipped together with its lines.
                        if (!db.Scrap.Any(p => p.WebId == scrap.WebId))
                        {
                            db.Scrap.Add(scrap);
                        }
                    }
                    db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown; a failure inside the loop leaves the earlier
                // deletion committed and adds no new scraps.
                Helper.AddLogger.Fatal(Helper.GetErrorMessage("Hurda Giriş Hata:", e));
            }
        }
    }
}
