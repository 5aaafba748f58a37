/*
 * Deploys the CorrelationDemo1 assembly on a BTXSession, then sends an OrderRequest built from the
 * ProductID argument on Port_1 Operation_1. It reads the OrderID context property of the
 * OrderResult reply, puts that value into a fresh OrderProcess message for Operation_2 and again
 * for Operation_3, and prints each reply's XML. The last line shows the host's running-instance
 * count and tracked-event count.
 */
using System;
using System.Security;
using System.Xml;
using CorrelationDemo1;
using Microsoft.BizTalk.XLANGs.BTXEngine;
using Microsoft.XLANGs.Core;

namespace CorrelationDemoExample
{
    // Does the host's part: deploys CorrelationDemo1 on the engine stand-in, sends an OrderRequest on Port_1
    // Operation_1, then an OrderProcess carrying the reply's OrderID on Operation_2 and on Operation_3.
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CorrelationDemoExample.exe <ProductID>");
                return 1;
            }
            BTXSession host = new BTXSession();
            host.Deploy(typeof(OrderID).Assembly);

            __messagetype_CorrelationDemo1_OrderRequest request = new __messagetype_CorrelationDemo1_OrderRequest("OrderRequest", null);
            // Escape turns XML special characters into entities, so an argument such as A<B
            // becomes A&lt;B and the document stays well formed.
            request.part.LoadFrom("<ns0:Root xmlns:ns0=\"http://CorrelationDemo1.OrderRequest\"><ProductID>" + SecurityElement.Escape(args[0]) + "</ProductID></ns0:Root>");
            __messagetype_CorrelationDemo1_OrderResult reply = (__messagetype_CorrelationDemo1_OrderResult)host.Send("Port_1", "Operation_1", request);
            Print("Operation_1", reply);
            string orderId = (string)reply.GetPropertyValue(typeof(OrderID));
            Console.WriteLine("OrderID property: " + orderId);

            foreach (string operation in new string[] { "Operation_2", "Operation_3" })
            {
                __messagetype_CorrelationDemo1_OrderProcess process = new __messagetype_CorrelationDemo1_OrderProcess("OrderProcess", null);
                // The OrderProcess schema promotes this OrderID element to the OrderID property,
                // so both messages carry the value read from the first reply.
                process.part.LoadFrom("<ns0:Root xmlns:ns0=\"http://CorrelationDemo1.OrderProcess\"><OrderID>" + orderId + "</OrderID></ns0:Root>");
                Print(operation, (__messagetype_CorrelationDemo1_OrderResult)host.Send("Port_1", operation, process));
            }
            Console.WriteLine("Running instances: " + host.RunningInstances + ", tracked events: " + host.Tracker.Events.Count);
            return 0;
        }

        static void Print(string operation, __messagetype_CorrelationDemo1_OrderResult reply)
        {
            Console.WriteLine(operation + " reply: " + ((XmlDocument)reply.part.RetrieveAs(typeof(XmlDocument))).OuterXml);
        }
    }
}
