/*
 * Loads an OrderRequest XML file into an OrderRequest message and runs Map1 from its part into the
 * part of a new CompensationRequest message. It prints the mapped XML, or returns 1 when the
 * output part holds no document.
 */
using System;
using System.Xml;
using Microsoft.XLANGs.Core;
using TransactionDemo1;

namespace TransactionDemo1Example
{
    // Does the orchestration host's part: puts an OrderRequest document in a message, applies Map1
    // into a CompensationRequest message and prints that message's part.
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: TransactionDemo1Example.exe <OrderRequest.xml>");
                return 1;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(args[0]);
            __messagetype_TransactionDemo1_OrderRequest request = new __messagetype_TransactionDemo1_OrderRequest("OrderRequest", null);
            request.part.LoadFrom(doc);
            __messagetype_TransactionDemo1_CompensationRequest compensation = new __messagetype_TransactionDemo1_CompensationRequest("CompensationRequest", null);
            // ApplyTransform takes the output parts first and the input parts second, each as an
            // array, so this order decides which part is read and which is filled.
            Service.ApplyTransform(typeof(Map1), new object[] { compensation.part }, new object[] { request.part });
            XmlDocument result = (XmlDocument)compensation.part.RetrieveAs(typeof(XmlDocument));
            if (result == null)
            {
                Console.WriteLine("No CompensationRequest: Map1 gave no output (the root is not an OrderRequest Root)");
                return 1;
            }
            Console.WriteLine(result.OuterXml);
            return 0;
        }
    }
}
