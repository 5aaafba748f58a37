/*
 * Runs the TransactionDemo1 and BAMTest1 example programs on XML files written to fresh folders,
 * and also drives the order web service proxy directly. The map tests compare the
 * CompensationRequest printed for an OrderRequest. The send tests start the order web service stub
 * on a free local port and look for the order's ID and amount in the service's output, and a send
 * made after that service is gone must be refused.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using BAMTest1.OrderProcessWebServices;
using Xunit;

namespace Enterprise.Tests
{
    public class OrchestrationPartsTests
    {
        const string MapExample = "011_TransactionDemo1/example/bin/Debug/TransactionDemo1Example.exe";
        const string SendExample = "005_BAMTest1/example/bin/Debug/BAMTest1Example.exe";

        static Programs.Run Map(Programs programs, string xml)
        {
            string file = Path.Combine(Programs.NewFolder(), "OrderRequest.xml");
            File.WriteAllText(file, xml);
            // Quotes keep a path that contains spaces as one argument.
            return programs.Call(MapExample, "\"" + file + "\"");
        }

        [Fact]
        public void Map1_turns_an_OrderRequest_into_a_CompensationRequest()
        {
            using (Programs programs = new Programs())
            {
                Programs.Run run = Map(programs, "<ns0:Root xmlns:ns0=\"http://TransactionDemo1.OrderRequest\"><OrderID>O-9</OrderID></ns0:Root>");
                Assert.Equal(0, run.Process.ExitCode);
                Assert.Equal("<ns0:Root xmlns:ns0=\"http://TransactionDemo1.CompensationRequest\"><OrderID>O-9</OrderID></ns0:Root>", run.Output.Trim());
            }
        }

        [Fact]
        public void Map1_with_no_OrderID_or_a_root_in_another_namespace()
        {
            using (Programs programs = new Programs())
            {
                Programs.Run empty = Map(programs, "<ns0:Root xmlns:ns0=\"http://TransactionDemo1.OrderRequest\" />");
                Assert.Equal(0, empty.Process.ExitCode);
                // An OrderRequest without an OrderID still maps, giving an empty OrderID element.
                Assert.Contains("<OrderID /></ns0:Root>", empty.Output);
                Programs.Run other = Map(programs, "<ns0:Root xmlns:ns0=\"http://other\"><OrderID>O-9</OrderID></ns0:Root>");
                // A root outside the OrderRequest namespace gives no CompensationRequest and a
                // nonzero exit code.
                Assert.NotEqual(0, other.Process.ExitCode);
                Assert.Contains("No CompensationRequest", other.Output);
            }
        }

        // Starts the order web service stand-in on a free port and gives its address.
        static string StartService(Programs programs, out Programs.Run service)
        {
            // Port 0 makes the system pick an unused port; the listener is read for that number
            // and then stopped so the service can bind to it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            service = programs.Start("stubs/OrderWebService1/bin/Debug/OrderWebService1.exe", port.ToString());
            Assert.True(service.WaitFor("listening"), service.Output);
            return "http://localhost:" + port + "/OrderWebService1/OrderProcess.asmx";
        }

        [Fact]
        public void BAMTest1_example_sends_the_order_through_the_port_types_proxy()
        {
            string file = Path.Combine(Programs.NewFolder(), "Order.xml");
            File.WriteAllText(file, "<ns0:Order xmlns:ns0=\"http://BAMTest1.OrderSchema\"><OrderID>A-100</OrderID><Amount>250</Amount></ns0:Order>");
            string url;
            using (Programs programs = new Programs())
            {
                Programs.Run service;
                url = StartService(programs, out service);
                // The example takes the order file and the service's URL as its two arguments.
                Programs.Run run = programs.Call(SendExample, "\"" + file + "\" " + url);
                Assert.Equal(0, run.Process.ExitCode);
                Assert.True(service.WaitFor("OrderID A-100, Amount 250"), service.Output);
            }
            using (Programs programs = new Programs())
            {
                // This second Programs starts no service, so the same URL must now be refused.
                Programs.Run stopped = programs.Call(SendExample, "\"" + file + "\" " + url);
                Assert.NotEqual(0, stopped.Process.ExitCode);
                Assert.Contains("refused", stopped.Output);
            }
        }

        [Fact]
        public void OrderProcess_proxy_sends_an_order_asynchronously()
        {
            using (Programs programs = new Programs())
            {
                Programs.Run service;
                OrderProcess proxy = new OrderProcess();
                proxy.Url = StartService(programs, out service);
                Order order = new Order();
                order.OrderID = "A-101";
                order.Amount = 7;
                // Ending the asynchronous call waits for it to finish, so the service's output is
                // checked only after the order has been sent.
                proxy.EndOrderRequest(proxy.BeginOrderRequest(order, null, null));
                Assert.True(service.WaitFor("OrderID A-101, Amount 7"), service.Output);
            }
        }
    }
}
