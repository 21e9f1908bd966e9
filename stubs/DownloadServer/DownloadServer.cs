// Stand-in for the vendors' download hosts, which this machine can't reach: serves the files of a
// folder by their path. The launcher's download links are fixed, so the launcher is sent here as
// to a proxy (http_proxy=http://127.0.0.1:PORT); a proxied request names the vendor's host, and
// Mono's HttpListener passes such a request on only to a prefix that takes any host.
// Usage: mono DownloadServer.exe FOLDER PORT
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Stubs
{
    public static class DownloadServer
    {
        public static HttpListener Start(string folder, int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://+:{0}/", port));
            listener.Start();
            new Thread(delegate()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                    Serve(folder, context);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(string folder, HttpListenerContext context)
        {
            string file = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
            Console.WriteLine("{0} {1}", context.Request.RawUrl, File.Exists(file) ? file : "not found");
            if (File.Exists(file))
            {
                byte[] content = File.ReadAllBytes(file);
                context.Response.ContentLength64 = content.Length;
                context.Response.OutputStream.Write(content, 0, content.Length);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            context.Response.Close();
        }

        public static void Main(string[] args)
        {
            Start(args[0], int.Parse(args[1]));
            Console.WriteLine("Serving {0} on port {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
