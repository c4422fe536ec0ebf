// Stand-in for the licence server that 001_Activator's web service proxy (localhost.Activation)
// talks to. It can't be had here, so this answers the proxy's three SOAP calls over HTTP on
// this machine and always refuses: it knows no order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace LicenseServer
{
    public class LicenseServer
    {
        public const string DefaultPrefix = "http://127.0.0.1:48780/";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://tempuri.org/";

        // No order is on record, so each call gets the code its caller reads as an unknown order.
        private static readonly Dictionary<string, string> Refusals = new Dictionary<string, string>
        {
            { "CreateLicense", "-1" },
            { "Reactivated", "-1" },
            { "Deactivated", "-4" },
        };

        private readonly HttpListener listener = new HttpListener();

        public LicenseServer(string prefix)
        {
            listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            LicenseServer server = new LicenseServer(args.Length > 0 ? args[0] : DefaultPrefix);
            server.Start();
            // Serves until the process is stopped (Ctrl+C, or kill).
            Console.WriteLine("Licence server stand-in listening; stop it with Ctrl+C.");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Serve()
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
                Answer(context);
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            string method = null;
            try
            {
                XElement body = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body");
                foreach (XElement call in body.Elements())
                {
                    method = call.Name.LocalName;
                }
            }
            catch (System.Xml.XmlException)
            {
            }

            string result;
            if (method == null || !Refusals.TryGetValue(method, out result))
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                return;
            }
            XDocument answer = new XDocument(new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body",
                    new XElement(Service + method + "Response",
                        new XElement(Service + method + "Result", result)))));
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
