/*
 * Small HTTP server around HttpListener, which starts listening as soon as it is constructed. Run
 * starts an accept loop on a pool thread and hands each request to another pool thread. That
 * thread passes the request to the supplied delegate and writes the returned string back as UTF-8.
 * Stop halts and closes the listener, after which the loop exits through IsListening or through
 * its outer catch, which logs the stop.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace AgentLib
{
    public class WebServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string> _responderMethod;

        /// <summary>
        /// A null method throws before the prefix is added; listening starts here, so the prefix
        /// must be valid and free when the object is built.
        /// </summary>
        public WebServer(Func<HttpListenerRequest, string> method, string prefix)
        {
            _responderMethod = method ?? throw new ArgumentNullException(nameof(method));
            _listener.Prefixes.Add(prefix);
            _listener.Start();
        }

        public void Run()
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                Helper.AddLogger.Debug("Web servis çalışıyor...");
                try
                {
                    while (_listener.IsListening)
                    {
                        // GetContext blocks until a request arrives and is passed as the work item
                        // state, so each request gets its own pool thread while this loop waits
                        // for the next one.
                        ThreadPool.QueueUserWorkItem(c =>
                        {
                            var ctx = c as HttpListenerContext;
                            try
                            {
                                // The content length is set from the encoded bytes before writing.
                                var buf = Encoding.UTF8.GetBytes(_responderMethod(ctx.Request));
                                ctx.Response.ContentEncoding = Encoding.UTF8;
                                ctx.Response.ContentLength64 = buf.Length;
                                ctx.Response.OutputStream.Write(buf, 0, buf.Length);
                            }
                            catch (Exception ex)
                            {
                                Helper.AddLogger.Fatal("WebServer Hata:" + ex.Message);
                                ctx.Response.StatusCode = 500;
                            }
                            finally
                            {
                                // Closing the output stream ends the response on both the success
                                // and the error path.
                                ctx.Response.OutputStream.Close();
                            }
                        }, _listener.GetContext());
                    }
                }
                catch (Exception ex)
                {
                    Helper.AddLogger.Debug("WebServer durdu:" + ex.Message);
                }
            });
        }

        public void Stop()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
