// Stand-in for an IIS web site with directory browsing on, as DataLoaderHTTP reads it: serves one folder on
// 127.0.0.1; a folder answers with IIS's listing lines ("<dir> <A HREF>name</A>" for folders, "size <A HREF>name</A>"
// for files), a file answers with its bytes, or with 206 and the bytes of a "Range: bytes=from-to" header.
// Run: mono IISListing.exe <port> <folder>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace IISListing
{
    public sealed class ListingServer
    {
        readonly HttpListener listener = new HttpListener();
        readonly string root;

        public ListingServer(int port, string root)
        {
            this.root = Path.GetFullPath(root);
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (HttpListenerException) { break; }
                    catch (ObjectDisposedException) { break; }
                    ThreadPool.QueueUserWorkItem(_ => serve(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        void serve(HttpListenerContext ctx)
        {
            var urlPath = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).Trim('/');
            var path = Path.GetFullPath(Path.Combine(root, urlPath));
            byte[] body = new byte[0];
            if (path.StartsWith(root) && Directory.Exists(path))
            {
                var sb = new StringBuilder("<html><head><title>127.0.0.1 - /" + urlPath + "</title></head><body><H1>127.0.0.1 - /" + urlPath + "</H1><hr>\r\n\r\n<pre>");
                foreach (var d in Directory.GetDirectories(path).OrderBy(p => p))
                    sb.AppendFormat("{0:M/d/yyyy  h:mm tt}        &lt;dir&gt; <A HREF=\"/{1}/\">{2}</A><br>", Directory.GetLastWriteTime(d), relative(d), Path.GetFileName(d)).Append("\r\n");
                foreach (var f in Directory.GetFiles(path).OrderBy(p => p))
                    sb.AppendFormat("{0:M/d/yyyy  h:mm tt} {1,12} <A HREF=\"/{2}\">{3}</A><br>", File.GetLastWriteTime(f), new FileInfo(f).Length, relative(f), Path.GetFileName(f)).Append("\r\n");
                sb.Append("</pre><hr></body></html>");
                ctx.Response.ContentType = "text/html";
                body = Encoding.UTF8.GetBytes(sb.ToString());
            }
            else if (path.StartsWith(root) && File.Exists(path))
            {
                ctx.Response.ContentType = "application/octet-stream";
                body = File.ReadAllBytes(path);
                var range = ctx.Request.Headers["Range"];
                if (range != null && range.StartsWith("bytes="))
                {
                    // "bytes=from-to", to inclusive and cut at the end of the file
                    var parts = range.Substring(6).Split('-');
                    int from = int.Parse(parts[0]);
                    int to = parts[1].Length > 0 ? Math.Min(int.Parse(parts[1]), body.Length - 1) : body.Length - 1;
                    ctx.Response.StatusCode = 206;
                    ctx.Response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", from, to, body.Length));
                    body = body.Skip(from).Take(Math.Max(0, to - from + 1)).ToArray();
                }
            }
            else
                ctx.Response.StatusCode = 404;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        string relative(string full)
        {
            return string.Join("/", full.Substring(root.Length).Split(Path.DirectorySeparatorChar).Where(p => p.Length > 0).Select(Uri.EscapeDataString));
        }

        static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: IISListing.exe <port> <folder>");
                return;
            }
            var server = new ListingServer(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("Serving {0} on http://127.0.0.1:{1}/", args[1], args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
