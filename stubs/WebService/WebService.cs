// Stand-in for the game's SOAP web service (TORBENIAWebInterface.asmx): SOAP 1.1 document/literal over HttpListener, kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;

public class WebService : IDisposable
{
    public const string DefaultUrl = "http://127.0.0.1:8085/TORBENIAWebInterface.asmx";
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace Service = "http://tempuri.org/";

    readonly HttpListener listener = new HttpListener();
    readonly List<Dictionary<string, string>> devices = new List<Dictionary<string, string>>();
    readonly Dictionary<int, Dictionary<string, string>> players = new Dictionary<int, Dictionary<string, string>>();
    readonly Dictionary<int, int> bestScores = new Dictionary<int, int>();

    public static int Main()
    {
        string url = Environment.GetEnvironmentVariable("WEBSERVICE_URL") ?? DefaultUrl;
        using (WebService service = new WebService(url))
        {
            Console.WriteLine("Web service stand-in listening on " + url);
            new ManualResetEvent(false).WaitOne();
        }
        return 0;
    }

    public WebService(string url)
    {
        Uri uri = new Uri(url);
        listener.Prefixes.Add(uri.Scheme + "://" + uri.Host + ":" + uri.Port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        string body;
        int status = 200;
        try
        {
            XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
            Dictionary<string, string> args = call.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
            string method = call.Name.LocalName;
            object result;
            lock (this)
                result = Call(method, args);
            body = "<" + method + "Response xmlns=\"" + Service + "\"><" + method + "Result>" + SecurityElement.Escape(result.ToString())
                + "</" + method + "Result></" + method + "Response>";
        }
        catch (Exception e)
        {
            status = 500;
            body = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + SecurityElement.Escape(e.Message) + "</faultstring></soap:Fault>";
        }
        byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body>"
            + body + "</soap:Body></soap:Envelope>");
        context.Response.StatusCode = status;
        context.Response.ContentType = "text/xml; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    /// <summary>Test answers its text; PostDevice and PostPlayer keep what they get and answer a new id; PostScore answers the player's rank.</summary>
    object Call(string method, Dictionary<string, string> args)
    {
        switch (method)
        {
            case "Test":
                return args["text"];
            case "PostDevice":
                devices.Add(args);
                return devices.Count;
            case "PostPlayer":
                players[players.Count + 1] = args;
                return players.Count;
            case "PostScore":
                int player = int.Parse(args["playerId"]), score = int.Parse(args["score"]);
                if (!players.ContainsKey(player))
                    throw new InvalidOperationException("Unknown player id " + player);
                int best;
                bestScores[player] = bestScores.TryGetValue(player, out best) ? Math.Max(best, score) : score;
                return 1 + bestScores.Values.Count(s => s > bestScores[player]);
            default:
                throw new InvalidOperationException("Unknown method " + method);
        }
    }

    /// <summary>What was posted, for a look from outside.</summary>
    public int DeviceCount { get { lock (this) return devices.Count; } }

    public string PlayerName(int id) { lock (this) return players[id]["playerName"]; }
}
