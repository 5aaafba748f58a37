/*
 * Loads an Order XML file into the order part of an OrderRequest_oneway message and sends it
 * through the generated web-service proxy of the OrderProcess port type, calling it by reflection.
 * A second argument, when given, replaces the proxy's URL. A failed call prints its inner error
 * and returns 1.
 */
using System;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.XLANGs.BaseTypes;
using BAMTest1.OrderProcessWebServices.OrderProcess_;

namespace BAMTest1Example
{
    // Does the orchestration host's part: puts an Order document in the order part of an
    // OrderRequest_oneway message and sends it through the proxy that the OrderProcess port type names.
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: BAMTest1Example.exe <Order.xml> [url]");
                return 1;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(args[0]);
            OrderRequest_oneway message = new OrderRequest_oneway("OrderRequest", null);
            message.order.LoadFrom(doc);

            // The proxy class is found through this attribute on the port type rather than by its
            // name.
            WSDLProxyNameAttribute proxyName = (WSDLProxyNameAttribute)Attribute.GetCustomAttribute(typeof(OrderProcess), typeof(WSDLProxyNameAttribute));
            Type proxyType = proxyName.ProxyType;
            SoapHttpClientProtocol proxy = (SoapHttpClientProtocol)Activator.CreateInstance(proxyType);
            if (args.Length > 1)
                proxy.Url = args[1];
            MethodInfo orderRequest = proxyType.GetMethod("OrderRequest");
            // The part is asked for the type of OrderRequest's first parameter, so Invoke gets an
            // argument of the type the proxy declares.
            object order = message.order.RetrieveAs(orderRequest.GetParameters()[0].ParameterType);
            try
            {
                // Invoke wraps whatever the proxy throws in a TargetInvocationException, which is
                // why the catch reports InnerException's message.
                orderRequest.Invoke(proxy, new object[] { order });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("Sending the order to " + proxy.Url + " failed: " + e.InnerException.Message);
                return 1;
            }
            Console.WriteLine("Order sent to " + proxy.Url);
            return 0;
        }
    }
}
