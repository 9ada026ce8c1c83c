/*
 * Runs an HTTP endpoint and two timers, one driving a periodic data transfer and one launching an
 * external update checker. StartService builds the WebServer with SendResponse as its handler. It
 * then starts MyTimer, whose ticks run StartTransfer on a background task, and UpdateTimer, which
 * launches the checker each minute. StopService undoes this and then calls LogoHelper.DisConnect.
 * Status, Ws and the timers are static state shared by these methods, so StartService first tears
 * down a running instance before replacing it.
 */
using System;
using System.IO;
using System.Net;
using System.ServiceProcess;
using NLog;
using System.Threading.Tasks;
using System.Web;
using Microsoft.Win32;

namespace AgentLib
{
    public static class Agent
    {
        /// <summary>
        /// True from a successful Ws.Run until StopService; StartService reads it through
        /// CheckStatus to decide whether an old server and old timers must be stopped first.
        /// </summary>
        public static bool Status;
        public static WebServer Ws;
        public static System.Timers.Timer MyTimer;
        public static System.Timers.Timer UpdateTimer;
        /// <summary>
        /// Guard that keeps transfer runs from overlapping: set when a tick starts StartTransfer,
        /// cleared when that task finishes.
        /// </summary>
        private static bool _isActive;
        /// <summary>
        /// Starts true and is set false only by GetServiceStatus when querying the service fails;
        /// nothing here sets it back to true.
        /// </summary>
        public static bool CheckService = true;

        /// <summary>
        /// Static constructor: Helper.GetSqlSettings runs once, before the first access to any
        /// Agent member, including StartService.
        /// </summary>
        static Agent()
        {
            Helper.GetSqlSettings();
        }

        public static int CheckStatus()
        {
            return Status ? 1 : 0;
        }
        /// <summary>
        /// Handler passed to WebServer: reads the whole body as form-encoded text and picks out
        /// seven known keys. For POST only, it either runs the query inline or queues it, and
        /// returns the text sent back to the client.
        /// </summary>
        public static string SendResponse(HttpListenerRequest request)
        {
            var method = request.HttpMethod;
            var body = new StreamReader(request.InputStream, request.ContentEncoding).ReadToEnd();
            var query = string.Empty;
            var api = string.Empty;
            var type = string.Empty;
            var endpoint = string.Empty;
            var limit = string.Empty;
            var interval = string.Empty;
            var app = string.Empty;

            // ParseQueryString decodes key=value pairs. Unknown keys are ignored, missing ones
            // leave their field empty, and a key sent twice yields its values joined by commas.
            var formData = HttpUtility.ParseQueryString(body);

            foreach (var key in formData.AllKeys)
            {
                if (key == "query")
                    query = formData[key];
                if (key == "api")
                    api = formData[key];
                if (key == "type")
                    type = formData[key];
                if (key == "endpoint")
                    endpoint = formData[key];
                if (key == "limit")
                    limit = formData[key];
                if (key == "interval")
                    interval = formData[key];
                if (key == "app")
                    app = formData[key];
            }

            // The body is parsed for every method, but only POST does any work; any other method
            // gets the plain "Invalid method." text.
            if (method == "POST")
            {
                // query and api must both be non-empty; the first missing one decides which error
                // JSON is returned.
                if (string.IsNullOrEmpty(query))
                    return Helper.GetErrorJson("Invalid query");
                if (string.IsNullOrEmpty(api))
                    return Helper.GetErrorJson("Invalid api");

                Helper.AddLogger.Info("Web İsteği Geldi!");

                var err = string.Empty;

                // All three of type, endpoint and limit are needed for the background path, while
                // interval and app may be empty. Example: query=X&api=Y&type=Z&endpoint=E&limit=10
                // queues the work and replies at once, but dropping limit runs the query inline.
                if (!string.IsNullOrEmpty(type) && !string.IsNullOrEmpty(endpoint) && !string.IsNullOrEmpty(limit))
                {
                    // The reply is sent before GetAndPostQuery finishes, so whatever it writes
                    // into err never reaches this caller.
                    Task.Run(() => { Helper.GetAndPostQuery(query, type, endpoint, limit, interval, app, ref err); });
                    return "İstek Alındı!";
                }
                else
                {
                    // Inline path: GetJson fills err on failure, and a non-empty err replaces the
                    // returned text with error JSON.
                    var text = Helper.GetJson(query, ref err);
                    return !string.IsNullOrEmpty(err) ? Helper.GetErrorJson(err) : text;
                }
            }

            return "Invalid method.";
        }

        public static void StartService()
        {
            try
            {
                Helper.AddLogger.Debug("Obdaren" + Helper.VelvaLix + " başlatılıyor!");
                Helper.AddLogger.Debug("WS_startService");
                // A second call while running stops the old server and timers first, so the old
                // listener and old ticks do not keep running alongside the new ones.
                if (CheckStatus() == 1)
                {
                    Ws.Stop();
                    MyTimer?.Stop();
                    UpdateTimer?.Stop();
                }
                // Listens on every host name at Helper.ServicePort. If construction or Run throws,
                // the catch below logs it and no timers are created.
                Ws = new WebServer(SendResponse, "http://*:" + Helper.ServicePort + "/");
                Ws.Run();
                Helper.AddLogger.Debug("_ws.Run(); OK");
                Status = true;
                CheckStatus();
                // ServiceTimer is taken as seconds, so a value of 30 gives an Interval of 30000
                // ms. A value of 0 or less makes the Interval setter throw; the catch logs it
                // while the web server keeps running with Status true.
                MyTimer = new System.Timers.Timer
                {
                    Enabled = true,
                    Interval = Helper.ObjToInt(Helper.ObjToDouble(Helper.ServiceTimer) * 1000),
                    AutoReset = true
                };

                MyTimer.Elapsed += myTimer_Tick;
                MyTimer.Start();

                // Fires every 60000 ms (one minute), independent of MyTimer and of whether a
                // transfer is running.
                UpdateTimer = new System.Timers.Timer
                {
                    Enabled = true,
                    Interval = 60000,
                    AutoReset = true
                };
                UpdateTimer.Elapsed += UpdateTimer_Elapsed;
                UpdateTimer.Start();
            }
            catch (Exception e)
            {
                // Failures are only logged at Debug level; callers see no exception.
                Helper.AddLogger.Debug("WS_startService" + e);
            }
        }

        /// <summary>
        /// Launches the update checker from the application base directory, hidden, with the runas
        /// verb. runas only takes effect because UseShellExecute is true, and Start throws if the
        /// file is missing.
        /// </summary>
        private static void UpdateTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            var process = new System.Diagnostics.Process();
            process.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "\\ObdarenUpdateChecker.exe";
            process.StartInfo.Arguments = " -- ";
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.Verb = "runas";
            process.Start();
        }

        /// <summary>
        /// Stops the server before clearing Status and stopping the timers, then disconnects
        /// through LogoHelper. If Ws was never created, Ws.Stop throws, the catch logs it as Fatal,
        /// and the remaining steps are skipped.
        /// </summary>
        public static void StopService()
        {
            try
            {
                Ws.Stop();
                Helper.AddLogger.Debug("WS_Stop");
                Status = false;
                CheckStatus();
                MyTimer?.Stop();
                UpdateTimer?.Stop();
                Helper.AddLogger.Debug("Timer_Stop");
                LogoHelper.DisConnect();
                Helper.AddLogger.Debug("LogoHelper.DisConnect();");
            }
            catch (Exception e)
            {
                Helper.AddLogger.Fatal("stopServiceError:" + e);
            }

        }
        

        /// <summary>
        /// Returns at once while a previous run is active, so a slow StartTransfer makes later
        /// ticks skip, checker launch included, instead of stacking runs. The transfer runs on a
        /// pool task, so the checker below starts without waiting for it.
        /// </summary>
        private static void myTimer_Tick(object sender, EventArgs e)
        {
            if (_isActive) return;
            _isActive = true;
            Task.Run(() =>
            {
                StartTransfer();
                _isActive = false;
            });
            Helper.AddLogger.Debug("Timer Start");
            var process = new System.Diagnostics.Process();
            process.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "\\ObdarenUpdateChecker.exe " + Helper.VelvaLix;
            process.StartInfo.Arguments = " -- ";
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.Verb = "runas";
            process.Start();

        }



        /// <summary>
        /// Runs fetch and post steps in a fixed order, each fetch followed by the posts that use
        /// it. PostCash, PostTransfer and PostCreditCard follow the invoice pair without a fetch of
        /// their own. No step is wrapped in try, so an exception stops every later step for this
        /// run.
        /// </summary>
        public static void StartTransfer()
        {
            Helper.AddLogger.Info("StartTransfer.ObdarenAPI.GetOrders();");
            ObdarenApi.GetOrders();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostOrders();");
            LogoPostHelper.PostOrders();

            Helper.AddLogger.Info("StartTransfer.ObdarenAPI.GetPayments();");
            ObdarenApi.GetPayments();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostVirman();");
            LogoPostHelper.PostVirman();

            Helper.AddLogger.Info("StartTransfer.ObdarenAPI.GetInvoices();");
            ObdarenApi.GetInvoices();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostInvoces();");
            LogoPostHelper.PostInvoices();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostCash();");
            LogoPostHelper.PostCash();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostTransfer();");
            LogoPostHelper.PostTransfer();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostCreditCard();");
            LogoPostHelper.PostCreditCard();

            Helper.AddLogger.Info("StartTransfer.ObdarenAPI.GetScraps();");
            ObdarenApi.GetScraps();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostScraps();");
            LogoPostHelper.PostScraps();

            Helper.AddLogger.Info("StartTransfer.ObdarenAPI.GetWaybills();");
            ObdarenApi.GetWaybills();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostWaybills();");
            LogoPostHelper.PostWaybills();
            
            Helper.AddLogger.Info("StartTransfer.ObdarenAPI.GetSpents();");
            ObdarenApi.GetSpents();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostSpents();");
            LogoPostHelper.PostSpents();

            Helper.AddLogger.Info("StartTransfer.ObdarenAPI.GetPartRequests();");
            ObdarenApi.GetPartRequests();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostPartRequest();");
            LogoPostHelper.PostPartRequest();

            Helper.AddLogger.Info("StartTransfer.ObdarenAPI.GetTransfersRequests();");
            ObdarenApi.GetTransferRequests();

            Helper.AddLogger.Info("StartTransfer.LogoPostHelper.PostPartRequest();");
            LogoPostHelper.PostTransferRequest();
        }

        /// <summary>
        /// Builds the service name by appending velvaLixNumber to the fixed prefix and returns its
        /// ServiceControllerStatus name, such as Running or Stopped. Reading Status throws when no
        /// such service exists; any exception sets CheckService to false and returns the fixed
        /// text.
        /// </summary>
        public static string GetServiceStatus(string velvaLixNumber)
        {
            try
            {
                var sc = new ServiceController($"VelvaLixService{velvaLixNumber}");

                return sc.Status.ToString();
            }
            catch
            {
                CheckService = false;
                return "Service is not installed";
            }
        }
    }
}
