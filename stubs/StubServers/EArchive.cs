// Stand-in for Logo's e-Archive web service (SOAP 1.1, namespace http://www.diyalogo.com.tr/sendEArchiveXml):
// answers getValidateGIBUser from a list of registered e-invoice users (tax number, sender labels,
// postbox labels); any other number is "UNKNOWN". Other operations are called by no job.
using System.Net;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace StubServers;

public class EArchive
{
    private const string Ns = "http://www.diyalogo.com.tr/sendEArchiveXml";
    private readonly HttpListener _listener = new();
    private readonly Dictionary<string, (string Sender, string Postbox)> _users = new();

    public EArchive(int port, string usersFile)
    {
        foreach (var line in File.ReadAllLines(usersFile).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
        {
            var f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            _users[f[0]] = (f[1], f[2]);
        }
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
                var request = XDocument.Load(ctx.Request.InputStream);
                var vkn = request.Descendants(XName.Get("VKN", Ns)).FirstOrDefault()?.Value ?? "";
                var info = _users.TryGetValue(vkn, out var user)
                    ? $"<PKN>{SecurityElement.Escape(user.Postbox)}</PKN><GBN>{SecurityElement.Escape(user.Sender)}</GBN>"
                    : "<GBN>UNKNOWN</GBN>";
                Console.WriteLine($"GIB> {vkn}: {info}");
                var body = Encoding.UTF8.GetBytes(
                    "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                    $"<getValidateGIBUserResponse xmlns=\"{Ns}\"><getValidateGIBUserResult>{info}</getValidateGIBUserResult>" +
                    "</getValidateGIBUserResponse></s:Body></s:Envelope>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(body);
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }
}
