/*
 * Checks the correlation sample twice: first as the example program, whose follow-up replies must
 * carry one GUID OrderID and which must leave no instance running, then in-process on a BTXSession
 * that deploys the sample's assembly. There a new order starts an instance that waits for
 * follow-ups with its own OrderID, so a follow-up carrying the first run's OrderID matches no
 * subscription and Send throws.
 */
using System;
using System.Text.RegularExpressions;
using CorrelationDemo1;
using Microsoft.BizTalk.XLANGs.BTXEngine;
using Xunit;

namespace Enterprise.Tests
{
    public class CorrelationDemoTests
    {
        const string Result = "<Result>Processed</Result><ProductID>P-7</ProductID></ns0:Root>";

        [Fact]
        public void Order_gets_a_reply_and_two_correlated_follow_ups_another_OrderID_is_refused()
        {
            string output;
            using (Programs programs = new Programs())
            {
                Programs.Run run = programs.Call("006_CorrelationDemo1/example/bin/Debug/CorrelationDemoExample.exe", "P-7");
                Assert.Equal(0, run.Process.ExitCode);
                output = run.Output;
            }
            // The OrderID is everything after the label up to the next whitespace; Guid.Parse
            // throws, failing the test, when it is not a GUID.
            string id = Regex.Match(output, "OrderID property: (\\S+)").Groups[1].Value;
            Guid.Parse(id);
            Assert.Contains("Operation_1 reply: <ns0:Root xmlns:ns0=\"http://CorrelationDemo1.OrderResult\"><OrderID>OrderID</OrderID>" + Result, output);
            foreach (string operation in new string[] { "Operation_2", "Operation_3" })
                Assert.Contains(operation + " reply: <ns0:Root xmlns:ns0=\"http://CorrelationDemo1.OrderResult\"><OrderID>" + id + "</OrderID>" + Result, output);
            Assert.Contains("Running instances: 0", output);

            // A new order's instance waits on Operation_2 for its own OrderID; the first order's OrderID reaches nothing.
            BTXSession host = new BTXSession();
            host.Deploy(typeof(OrderID).Assembly);
            __messagetype_CorrelationDemo1_OrderRequest request = new __messagetype_CorrelationDemo1_OrderRequest("OrderRequest", null);
            request.part.LoadFrom("<ns0:Root xmlns:ns0=\"http://CorrelationDemo1.OrderRequest\"><ProductID>P-8</ProductID></ns0:Root>");
            // Operation_1 activates a fresh instance, whose reply carries an OrderID property that
            // differs from the first run's.
            Assert.NotEqual(id, host.Send("Port_1", "Operation_1", request).GetPropertyValue(typeof(OrderID)));
            __messagetype_CorrelationDemo1_OrderProcess process = new __messagetype_CorrelationDemo1_OrderProcess("OrderProcess", null);
            process.part.LoadFrom("<ns0:Root xmlns:ns0=\"http://CorrelationDemo1.OrderProcess\"><OrderID>" + id + "</OrderID></ns0:Root>");
            // Send promotes OrderID from the message content before matching, so the waiting
            // instance's correlation compares it with its own value and does not take it.
            RoutingFailureException refused = Assert.Throws<RoutingFailureException>(() => host.Send("Port_1", "Operation_2", process));
            Assert.Contains("no subscription matches", refused.Message);
            // The new instance is still blocked, waiting on Operation_2.
            Assert.Equal(1, host.RunningInstances);
        }
    }
}
