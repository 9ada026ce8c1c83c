// Starts the stand-ins named on the command line, each on 127.0.0.1 at its own port:
//   --sql PORT DBFILE USER PASSWORD [SEEDFILE]   SQL Server (TDS) handing the SQL on to SQLite
//   --web PORT DOCUMENTS.json                     the Obdaren web application
//   --earchive PORT GIB-USERS.txt                 Logo's e-Archive web service (GIB user check)
// Stops on Ctrl+C or SIGTERM.
using StubServers;

var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.Set();

int port;
for (int i = 0; i < args.Length; i++)
{
    string Next() => i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : null;
    switch (args[i])
    {
        case "--sql":
            port = int.Parse(Next());
            new TdsServer(port, Next(), Next(), Next(), Next()).Start();
            Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}");
            break;
        case "--web":
            port = int.Parse(Next());
            new ObdarenWeb(port, Next()).Start();
            Console.WriteLine($"Obdaren web stand-in on 127.0.0.1:{port}");
            break;
        case "--earchive":
            port = int.Parse(Next());
            new EArchive(port, Next()).Start();
            Console.WriteLine($"e-Archive stand-in on 127.0.0.1:{port}");
            break;
        default:
            Console.Error.WriteLine("Unknown option " + args[i]);
            return 2;
    }
}
Console.Out.Flush();
stop.Wait();
return 0;
