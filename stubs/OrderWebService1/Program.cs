// Stands in for the order web service OrderWebService1/OrderProcess.asmx, which BAMTest1's
// OrderProcess proxy calls: an HttpListener that takes the SOAP 1.1 one-way OrderRequest call and
// prints each order it receives. Port 80 by default, another as the first argument; stops on Enter.
using System;
using System.Net;
using System.Threading;
using System.Xml;

namespace OrderWebService1
{
    class Program
    {
        const string Path = "/OrderWebService1/OrderProcess.asmx";

        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "80";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/OrderWebService1/");
            listener.Start();
            Thread thread = new Thread(delegate() { Serve(listener); });
            thread.IsBackground = true;
            thread.Start();
            Console.WriteLine("OrderWebService1 listening on http://localhost:" + port + Path + " (Enter stops it)");
            Console.ReadLine();
            listener.Close();
        }

        static void Serve(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                context.Response.StatusCode = Receive(context.Request) ? 202 : 400;
                context.Response.Close();
            }
        }

        // Reads a document/literal OrderRequest call; a one-way web method answers 202 with no body.
        static bool Receive(HttpListenerRequest request)
        {
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath != Path
                || (request.Headers["SOAPAction"] ?? "").Trim('"') != "http://tempuri.org/OrderRequest")
                return false;
            XmlDocument doc = new XmlDocument();
            doc.Load(request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
            ns.AddNamespace("t", "http://tempuri.org/");
            ns.AddNamespace("o", "http://BAMTest1.OrderSchema");
            XmlNode order = doc.SelectSingleNode("/soap:Envelope/soap:Body/t:OrderRequest/o:order", ns);
            if (order == null)
                return false;
            XmlNode id = order.SelectSingleNode("OrderID");
            XmlNode amount = order.SelectSingleNode("Amount");
            Console.WriteLine("Order received: OrderID {0}, Amount {1}",
                id == null ? "(none)" : id.InnerText, amount == null ? "(none)" : amount.InnerText);
            return true;
        }
    }
}
