/*
 * Pulls transfer requests from the web service and stores new ones in the local database.
 * GetTransferRequests reads JSON from the service link plus the secret key, HTML-decodes it,
 * parses it into dynamic objects and hands the decoded text to Helper.JsonSave. Inside one DbModel
 * it first deletes stored requests whose LogoId is 0. It then builds a TransferRequest with its
 * lines for each item and adds it only when no stored request has the same WebId. Any exception is
 * logged as fatal and swallowed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Media;
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using System.Timers;
using NLog;
using Microsoft.Win32.TaskScheduler;


namespace AgentLib
{
    public partial class ObdarenApi
    {
        #region Transfers

        public static void GetTransferRequests()
        {
            try
            {
                string json = GetApiJsonString(Helper.ServiceLink + "/API/Transfers/" + Helper.ServiceSecretKey);
                // A null or empty response ends the call before the database is opened, so stored
                // requests stay untouched.
                if (string.IsNullOrEmpty(json))
                    return;
                // Decoding runs before parsing, so entities such as &quot; in the payload become
                // real characters the JSON parser can read.
                json = WebUtility.HtmlDecode(json);
                var list = JsonConvert.DeserializeObject<List<dynamic>>(json);
                Helper.JsonSave("GetTransfers", json);
                using (DbModel db = new DbModel())
                {
                    // This purge is committed by its own SaveChanges, so it persists even if
                    // building the new requests later throws.
                    var requestsWithoutLogo = db.TransferRequests.Where(q => q.LogoId == 0).ToList();
                    if (requestsWithoutLogo.Any())
                    {
                        db.TransferRequests.RemoveRange(requestsWithoutLogo);
                        db.SaveChanges();
                    }
                    foreach (var item in list)
                    {
                        TransferRequest request = new TransferRequest()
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
                            request.TransferRequestLines.Add(new TransferRequestLine
                            {
                                ProductLogicalRef = Helper.ObjToStr(line.product_id.Value),
                                ProductCode = Helper.ObjToStr(line.product.Value),
                                Quantity = Helper.ObjToDouble(line.quantity.Value),
                                Serial = Helper.ObjToStr(line.serial.Value),
                                Description = Helper.ObjToStr(line.description.Value),
                                SourceIn = Helper.ObjToStr(line.warehouse_in.Value),
                                SourceOut = Helper.ObjToStr(line.warehouse_out.Value)
                            });
                        }
                        // An item whose WebId is already in the table is skipped, so changes to
                        // its fields or lines are not applied.
                        if (!db.TransferRequests.Any(p => p.WebId == request.WebId))
                        {
                            db.TransferRequests.Add(request);
                        }
                    }
                    // One save commits all added requests together with their lines.
                    db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                // The caller sees no exception, and failures appear only in the log.
                Helper.AddLogger.Fatal(Helper.GetErrorMessage("GetTransfers Hata:", e));
            }
        }
        #endregion
    }
}
