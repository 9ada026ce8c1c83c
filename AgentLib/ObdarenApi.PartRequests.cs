/*
 * Fetches part requests from a remote API as JSON and copies them into the local database. It
 * stores the raw response through Helper.JsonSave, deletes local requests whose LogoId is 0, then
 * adds each fetched request with its lines unless a row with that WebId is already stored. All
 * errors are logged and not rethrown.
 */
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
                string json = GetApiJsonString(Helper.ServiceLink + "/API/PartRequests/" + Helper.ServiceSecretKey);
                // An empty or null response ends the run before the database is touched, so
                // existing rows stay as they are.
                if (string.IsNullOrEmpty(json))
                    return;
                // HTML entities are decoded before parsing, so escaped characters in the payload
                // reach the stored fields as plain text.
                json = System.Net.WebUtility.HtmlDecode(json);
                var requests = JsonConvert.DeserializeObject<List<dynamic>>(json);
                Helper.JsonSave("GetPartRequests", json);

                using (var db = new DbModel())
                {
                    // Only rows with LogoId 0 are purged and rebuilt from the feed. For example, a
                    // stored WebId 5 with LogoId 0 is deleted and added again if the feed still
                    // contains id 5.
                    db.PartRequests.RemoveRange(db.PartRequests.Where(d => d.LogoId == 0).ToList());
                    // This save commits the purge on its own, so a failure in the loop below
                    // leaves the deletions in place with no new rows.
                    db.SaveChanges();

                    foreach (var item in requests)
                    {
                        var partRequest = new PartRequest()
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
                            partRequest.PartRequestLines.Add(new PartRequestLine
                            {
                                ProductLogicalRef = Helper.ObjToStr(line.product_id.Value),
                                ProductCode = Helper.ObjToStr(line.product.Value),
                                Quantity = Helper.ObjToDouble(line.quantity.Value),
                                Serial = Helper.ObjToStr(line.serial.Value),
                                Description = Helper.ObjToStr(line.description.Value),
                                SourceIn = Helper.ObjToStr(line.warehouse_in.Value),
                                SourceOut = Helper.ObjToStr(line.warehouse_out.Value),
                            });
                        }
                        // This check queries the database and skips requests whose WebId survived
                        // the purge.
                        if (!db.PartRequests.Any(p => p.WebId == partRequest.WebId))
                        {
                            db.PartRequests.Add(partRequest);
                        }
                    }
                    db.SaveChanges();
                }
            }
            catch (Exception Ex)
            {
                // Any failure, including a missing JSON field or an unparsable date, is only
                // logged, so the caller cannot tell the import failed.
                Helper.AddLogger.Fatal(Helper.GetErrorMessage("GetSpents Hata:", Ex));
            }
        }
        #endregion
    }
}
