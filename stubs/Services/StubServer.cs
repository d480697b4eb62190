// Stands in for the outside HTTP servers the game calls: runs the mail (Amazon SES SendEmail)
// and gift-code stand-ins on one HttpListener at http://127.0.0.1:{port}/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Services
{
    public record SentMail(string To, string From, string Subject, string Body);

    public partial class StubServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Thread loop;
        readonly List<SentMail> outbox = new List<SentMail>();

        public int Port { get; }
        public string MailUrl => $"http://127.0.0.1:{Port}/";
        public string GiftCodeUrl => $"http://127.0.0.1:{Port}/default/checkcode/index/product_id/{{0}}/code/{{1}}/kenh/{{2}}";

        // A copy of the mails sent so far.
        public List<SentMail> Outbox { get { lock (outbox) return new List<SentMail>(outbox); } }

        StubServer()
        {
            Port = FreePort();
            listener.Prefixes.Add(MailUrl);
            listener.Start();
            loop = new Thread(Serve) { IsBackground = true, Name = "StubServer " + Port };
            loop.Start();
        }

        public static StubServer Start() => new StubServer();

        // A loopback port that nothing listens on now.
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; } // listener stopped
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (path == "/") HandleMail(context);
                else if (path.StartsWith("/default/checkcode/")) HandleGiftCode(context);
                else Answer(context, 404, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Stub server: " + e.Message);
                try { context.Response.Abort(); } catch (Exception) { }
            }
        }

        static void Answer(HttpListenerContext context, int status, string xml)
        {
            var response = context.Response;
            response.StatusCode = status;
            byte[] body = Encoding.UTF8.GetBytes(xml ?? "");
            if (xml != null) response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        // Reads an embedded data file: non-empty, non-comment lines split on whitespace.
        static List<string[]> ReadData(string fileName)
        {
            var rows = new List<string[]>();
            var assembly = typeof(StubServer).Assembly;
            string name = Array.Find(assembly.GetManifestResourceNames(), n => n.EndsWith("." + fileName));
            using var reader = new StreamReader(assembly.GetManifestResourceStream(name));
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                rows.Add(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }
            return rows;
        }

        public void Dispose()
        {
            if (!listener.IsListening) return;
            listener.Stop();
            listener.Close();
            loop.Join();
        }
    }
}
