/*
 * Wraps three RestSharp HTTP calls: a GET that returns the response body as text, a form POST that
 * sends a status flag and message, and a POST that puts a batch of records with type, page and app
 * labels into one JSON form field. Exceptions are logged through AddLogger.Fatal and not rethrown,
 * so callers get an empty string, false or nothing instead.
 */
using static AgentLib.Helper;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace AgentLib
{
   public partial class ObdarenApi
    {
       public static string GetApiJsonString(string url)
       {
            try
            {
                var client = new RestClient(url);
                client.Encoding = System.Text.Encoding.UTF8;
                var request = new RestRequest(Method.GET);
                IRestResponse response = client.Execute(request);
                // The status enum is compared by its name, so only 200 counts as success; any
                // other code, including other 2xx codes, throws into the catch below.
                switch (response.StatusCode.ToString())
                {


                    case "OK":
                        return response.Content;
                    default:
                        throw new Exception(response.ErrorMessage + " " + response.ErrorException);

                }
            }
            catch (Exception Ex)
            {
                AddLogger.Fatal("GetApiJsonString:" + Ex.Message);
                // An empty string stands for every failure, so callers cannot tell it apart from
                // an empty 200 body.
                return "";
            }

        }

       public static bool PostApiRequest(string url,string erp_response,bool erp_status)
       {
            try
            {
                var client = new RestClient(url);
                client.Encoding = System.Text.Encoding.UTF8;
                var request = new RestRequest(Method.POST);
                // The flag goes out as "1" for true and "0" for false.
                request.AddParameter("erp_status", erp_status == true ? "1" : "0");
                request.AddParameter("erp_response", erp_response );
                IRestResponse response = client.Execute(request);
                switch(response.StatusCode.ToString())
                {


                    case "OK":
                        return true;
                    default:
                        throw new Exception(response.ErrorMessage + " " + response.ErrorException);

                }
            }
            catch (Exception Ex)
            {
                AddLogger.Fatal("PostApiRequest:" + Ex.Message);
                return false;
            }
        }

        public static void PostRawDataToEndpoint(IEnumerable<Dictionary<string, object>> data,   string type,string page, string endpoint,string app)
        {
            try
            {
                var client = new RestClient(endpoint);
                var request = new RestRequest();
                request.Method = Method.POST;

                dynamic input = new System.Dynamic.ExpandoObject();
                input.type = type;
                input.page = page;
                input.app = app;
                input.data = data;



                // The whole object is sent as one JSON string in a single "data" form parameter,
                // shaped like {"type":..,"page":..,"app":..,"data":[{..},..]}.
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(input);
                request.AddParameter("data", json);
                Helper.AddLogger.Info("Giden sayfa " + page + " Endpoint : " + endpoint + " Type : " + type);
                IRestResponse response = client.Execute(request);
                // The status code is not checked here; the body is logged whatever the outcome.
                AddLogger.Info(response.Content);

            }

            catch (Exception Ex)
            {
                Helper.AddLogger.Fatal("PostRawDataToEndpoint() Hata : " + Ex.Message);
            }
        }

    }
}
