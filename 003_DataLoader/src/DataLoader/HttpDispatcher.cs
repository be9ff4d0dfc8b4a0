/*
 * Serves two HTTP endpoints on a listener bound to every host name on the given port. FileList
 * reports, for each requested device, the data files in that device's seven-digit folder under
 * PathData. FileDownload returns one such file's bytes, optionally starting at an offset. Start
 * opens the listener and arms one asynchronous accept, and each callback finishes its request
 * before re-arming, so requests are served one at a time. Both handlers read a form-style body
 * through readRequest, and an exception while handling answers 400.
 */
#region Using directives

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Import;
using System.Text.RegularExpressions;

using NLog;
using System.Collections.Generic;

#endregion


namespace DataLoader
{
  public sealed class HttpDispatcher: BrariNo.IStartStop
  {
    /// <summary>
    /// Matches files whose extension ends in "bin".
    /// </summary>
    private const string FILE_NAME_MASK = "*.*bin";

    Logger logger;

    readonly HttpListener mainListener;

    readonly string PathDBF;
    readonly string PathData;

    /// <summary>
    /// Splits a name at its last hyphen that still leaves a non-space tail, and group 2 (the tail)
    /// is reported as the file's date, e.g. "0000042-abc" gives "abc" and "a-b-c" gives "c".
    /// </summary>
    readonly Regex rxFILE_DATE = new Regex(@"(\S+)-(\S+)");

    public HttpDispatcher(int port, string PathDBF, string PathData, Logger logger)
    {
      this.logger = logger;

      this.PathDBF = PathDBF;
      this.PathData = PathData;

      mainListener = new HttpListener();

      mainListener.Prefixes.Add(string.Format("http://*:{0}/", port));
    }

    public void Stop()
    {
      mainListener.Stop();
    }

    public void Start()
    {
      mainListener.Start();

      mainListener.BeginGetContext(OnBeginGetContext, mainListener);
    }

    void OnBeginGetContext(IAsyncResult ar)
    {
      HttpListener listener = (HttpListener)ar.AsyncState;
      HttpListenerContext context = null;

      try
      {
        context = listener.EndGetContext(ar);

        // PathAndQuery starts with '/', so Skip(1) drops the empty first piece: "/FileList" routes
        // to FileList, while "/FileList?x=1" has first segment "FileList?x=1" and gets 400.
        string[] segments = context.Request.Url.PathAndQuery.Split('/').Skip(1).ToArray();

        switch(segments[0])
        {
          case "FileList":
            processFileList(context.Request, context.Response);
            break;

          case "FileDownload":
            processFileDownload(context.Request, context.Response);
            break;

          default:
            context.Response.StatusCode = 400;
            context.Response.Close(new byte[0], false);
            break;
        }

        // Re-armed only after the handler returns, which serialises requests; an exception skips
        // this line and the catch block re-arms instead.
        listener.BeginGetContext(OnBeginGetContext, listener);
      }
      catch(Exception x)
      {
        logger.Error("BeginGetContext: {0}", x.Message);
        if (context != null)
        {
          try
          {
            context.Response.StatusCode = 400;
            context.Response.Close();
          }
          catch(Exception)
          {
            context.Response.Abort();
          }
        }
        // After Stop, EndGetContext throws and IsListening is false, so the accept loop ends here
        // instead of re-arming.
        if (listener.IsListening)
          listener.BeginGetContext(OnBeginGetContext, listener);
      }
    }

    /// <summary>Тело запроса name=value&amp;name=value</summary>
    static Dictionary<string, string> readRequest(HttpListenerRequest req)
    {
      string str = "";
      using (StreamReader sr = new StreamReader(req.InputStream))
        str = sr.ReadToEnd();

      // Values are kept as sent, without URL decoding. A pair without '=' maps to an empty value,
      // and an empty body yields one empty key. A repeated name makes ToDictionary throw, which
      // the caller turns into 400.
      return str.Split('&').Select(p => {
        
        int eqIndex = p.IndexOf('=');

        return (eqIndex < 0) ? 
          new KeyValuePair<string, string>(p, "") : 
          new KeyValuePair<string, string>(p.Substring(0, eqIndex), p.Substring(eqIndex + 1));

      }).ToDictionary(p => p.Key, p => p.Value);
    }

    void processFileList(HttpListenerRequest req, HttpListenerResponse resp)
    {
      Dictionary<string, string> dsRequest = readRequest(req);

      // devices has the form "id:name,id:name", and only the ids are used below; a missing key,
      // non-numeric id or duplicate id throws and ends in 400.
      Dictionary<int, string> devices = 
        dsRequest["devices"].Split(',').Select(p => p.Split(':')).ToDictionary(p => int.Parse(p[0]), p => p[1]);

      // Device folders are named by the id padded to seven digits, e.g. 42 becomes "0000042".
      string[] idsPadded = devices.Keys.Select(p => p.ToString("D7")).ToArray();

      string startFrom = 
        dsRequest.ContainsKey("from") ? dsRequest["from"] : "";
      
      XDocument xdResp = XDocument.Parse("<response></response>");
      XElement xeResp = xdResp.Element("response");

      // With from given, a file is kept only if its name sorts after "<folder>-<from>" under
      // culture-aware comparison, e.g. from "100" in folder 0000042 compares each name with
      // "0000042-100". Names the date pattern does not match are dropped, and a requested device
      // without a folder gets no element.
      xeResp.Add(
        Directory
          .EnumerateDirectories(PathData, "*.*")
          .Where(p => idsPadded.Contains(Path.GetFileName(p)))
          .Select(p => new XElement("device", 
            new XAttribute("id", Path.GetFileNameWithoutExtension(p)),
            Directory
              .EnumerateFiles(p, FILE_NAME_MASK)
              .Where(w => string.IsNullOrEmpty(startFrom) || 
                string.Compare(Path.GetFileNameWithoutExtension(w), Path.GetFileName(p) + "-" + startFrom) > 0)
              .Select(w => new { file = new FileInfo(w), m = rxFILE_DATE.Match(Path.GetFileNameWithoutExtension(w)) })
              .Where(w => w.m.Success)
              .Select(w => new XElement("file",
                new XAttribute("date", w.m.Groups[2].Value),
                new XAttribute("last-modified", w.file.LastWriteTimeUtc)
                ))
            ))
      );

      resp.ContentType = "text/xml";

      MemoryStream ms = new MemoryStream();
      xdResp.Save(ms);

      resp.Close(ms.ToArray(), false);
    }

    void processFileDownload(HttpListenerRequest req, HttpListenerResponse resp)
    {
      // device=<serial>&date=<date as FileList gives it>[&offset=<bytes to skip>]
      Dictionary<string, string> dsRequest = readRequest(req);

      // Re-padding makes "42" and "0042" both look in folder 0000042, and the file is found by the
      // date exactly as FileList reported it, with any extension ending in "bin".
      string idPadded = int.Parse(dsRequest["device"]).ToString("D7");
      string wayToFile = Path.Combine(PathData, idPadded);

      string fileName = Directory.Exists(wayToFile) ?
        Directory.EnumerateFiles(wayToFile, idPadded + "-" + dsRequest["date"] + ".*bin").FirstOrDefault() : null;

      // A missing device folder or missing file answers 404 with an empty body.
      if (fileName == null)
      {
        resp.StatusCode = 404;
        resp.Close(new byte[0], false);
        return;
      }

      // An offset at or beyond the file length gives an empty body rather than an error.
      int offset = dsRequest.ContainsKey("offset") ? int.Parse(dsRequest["offset"]) : 0;
      byte[] body;
      // FileShare.ReadWrite lets the file be read while a writer still holds it open.
      using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      {
        body = new byte[Math.Max(0, stream.Length - offset)];
        stream.Seek(offset, SeekOrigin.Begin);
        stream.Read(body, 0, body.Length);
      }

      resp.ContentType = "application/octet-stream";
      resp.Close(body, false);
    }
    
  }
}
