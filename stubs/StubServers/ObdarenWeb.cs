// Stand-in for the Obdaren web application (Helper.ServiceLink): serves the documents of a JSON file
// that are not yet transferred, records every status call and every other POST, and answers
// GET /stub/log with all it has recorded.
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Web;

namespace StubServers;

public class ObdarenWeb
{
    // list address → the file's array of that kind
    private static readonly Dictionary<string, string> Kinds = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Orders"] = "orders", ["Invoices"] = "invoices", ["Waybills"] = "waybills", ["Payments"] = "payments",
        ["Scraps"] = "scraps", ["Spents"] = "spents", ["PartRequests"] = "part_requests", ["Transfers"] = "transfers"
    };

    // status address → kind of document it reports
    private static readonly Dictionary<string, string> StatusCalls = new(StringComparer.OrdinalIgnoreCase)
    {
        ["ChangeOrderStatusV2"] = "orders", ["ChangeInvoiceStatusV2"] = "invoices", ["ChangeWaybillStatus"] = "waybills",
        ["ChangeWaybillStatusV2"] = "waybills", ["ChangePaymentStatus"] = "payments"
    };

    private readonly JsonObject _data;
    private readonly HttpListener _listener = new();
    private readonly JsonArray _log = new();
    private readonly HashSet<string> _transferred = new();

    public ObdarenWeb(int port, string dataFile)
    {
        _data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
        _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
    }

    public void Start()
    {
        _listener.Start();
        new Thread(() =>
        {
            while (_listener.IsListening)
            {
                var ctx = _listener.GetContext();
                lock (_log)
                    Answer(ctx);
            }
        }) { IsBackground = true }.Start();
    }

    private void Answer(HttpListenerContext ctx)
    {
        var request = ctx.Request;
        var parts = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
        var status = 200;
        string body;
        if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/stub/log")
            body = _log.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        else if (request.HttpMethod == "GET" && parts.Length >= 3 && parts[0] == "API" && Kinds.TryGetValue(parts[1], out var kind))
        {
            if (parts[2] != (string)_data["secret_key"])
            {
                status = 401;
                body = "{\"error\":\"invalid key\"}";
            }
            else
                body = new JsonArray(((JsonArray)_data[kind]).Where(d => !_transferred.Contains(kind + "/" + d["id"]))
                    .Select(d => d.DeepClone()).ToArray()).ToJsonString();
        }
        else if (request.HttpMethod == "GET" && parts.Length >= 4 && parts[0] == "API" && StatusCalls.TryGetValue(parts[1], out kind))
        {
            Record(request, null);
            if (parts[3] != "0")
                _transferred.Add(kind + "/" + parts[2]);
            body = "{\"status\":\"ok\"}";
        }
        else if (request.HttpMethod == "POST")
        {
            var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
            Record(request, form);
            if (parts.Length == 4 && parts[2] == "ChangeStatus" && Kinds.TryGetValue(parts[1], out kind) && form["erp_status"] == "1")
                _transferred.Add(kind + "/" + parts[3]);
            body = "{\"status\":\"ok\"}";
        }
        else
        {
            status = 404;
            body = "{\"error\":\"not found\"}";
        }
        var bytes = Encoding.UTF8.GetBytes(body);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.OutputStream.Write(bytes);
        ctx.Response.Close();
    }

    private void Record(HttpListenerRequest request, System.Collections.Specialized.NameValueCollection form)
    {
        var entry = new JsonObject { ["method"] = request.HttpMethod, ["path"] = request.Url.AbsolutePath };
        var query = HttpUtility.ParseQueryString(request.Url.Query);
        foreach (var (name, values) in new[] { ("query", query), ("form", form) })
            if (values != null && values.Count > 0)
                entry[name] = new JsonObject(values.AllKeys.Where(k => k != null).Select(k => KeyValuePair.Create(k, (JsonNode)values[k])));
        _log.Add(entry);
    }
}
