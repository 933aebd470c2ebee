// Stand-in for the carrier billing server (fee-api-webapp: SMS code, phone-bill payment) and the two recharge hosts (phone-api-web, flow-api-web): checks each form's signature and refuses; nothing is ever paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class BillingServer
{
    /// <summary>The answer to a well-signed form: not sent / not paid (the real services answer 1 for done).</summary>
    public const int REFUSED = 0;
    /// <summary>The answer to a form whose sign does not match its fields (or whose key is unknown).</summary>
    public const int BAD_SIGN = -1;

    // Each path and the key of the code in its JSON answer.
    static readonly Dictionary<string, string> answerKeys = new Dictionary<string, string>
    {
        { "/fee-api-webapp/billing/validatecode", "resultCode" },
        { "/fee-api-webapp/billing/payment", "resultCode" },
        { "/phone-api-web/trade/mobile/recharge", "returnCode" },
        { "/flow-api-web/trade/recharge", "returnCode" },
    };

    // The secret the services keep for each appKey / openId (the game's own placeholders).
    static readonly Dictionary<string, string> secrets = new Dictionary<string, string>
    {
        { "YOUR_APP_KEY", "YOUR_APP_SECRET" },
        { "YOUR_TELLFARE_OPEN_ID", "YOUR_TELLFARE_SECRET" },
        { "YOUR_TRAFFIC_OPEN_ID", "YOUR_TRAFFIC_SECRET" },
    };

    public class Request
    {
        public string path;
        public Dictionary<string, string> fields;
        public int code;
    }

    readonly List<Request> requests = new List<Request>();
    HttpListener listener;

    /// <summary>The base address to give the game's setting, e.g. http://127.0.0.1:8642.</summary>
    public string url { get; private set; }

    /// <summary>The forms received so far, with the code answered.</summary>
    public Request[] Requests { get { lock (requests) return requests.ToArray(); } }

    /// <summary>Listens on 127.0.0.1:port; port 0 takes a free one.</summary>
    public void Start(int port)
    {
        if (port == 0)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        url = "http://127.0.0.1:" + port;
        listener = new HttpListener();
        listener.Prefixes.Add(url + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop()
    {
        listener.Close();
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        HttpListenerResponse response = context.Response;
        if (answerKeys.TryGetValue(path, out string answerKey))
        {
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var form = HttpUtility.ParseQueryString(body);
            Dictionary<string, string> fields = form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]);
            int code = SignOk(fields, path.StartsWith("/fee-api-webapp") ? "appKey" : "openId") ? REFUSED : BAD_SIGN;
            lock (requests) requests.Add(new Request { path = path, fields = fields, code = code });
            byte[] answer = Encoding.UTF8.GetBytes("{\"" + answerKey + "\":" + code + "}");
            response.ContentType = "application/json";
            response.OutputStream.Write(answer, 0, answer.Length);
        }
        else
        {
            response.StatusCode = 404;
        }
        response.Close();
    }

    // The game signs MD5("k=v&..." of the fields but sign in ordinal key order + "&key=" + key + "&" + secret), upper-case hex.
    static bool SignOk(Dictionary<string, string> fields, string keyField)
    {
        if (!fields.TryGetValue("sign", out string sign) || !fields.TryGetValue(keyField, out string key) || !secrets.TryGetValue(key, out string secret))
        {
            return false;
        }
        string para = string.Join("&", fields.Where(f => f.Key != "sign").OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + "=" + f.Value));
        string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(para + "&key=" + key + "&" + secret)));
        return md5 == sign;
    }
}
