/*
 * Starts the sample servers as child processes, waits for each to print its ready text, and then
 * calls them from the sample clients or from a channel built here. The tests check four cases: a
 * client failing with no server; a greeting answered and echoed in the server's output; one
 * transaction shared by both HelloTx servers; and calls made without a transaction, which
 * HelloTxService2 accepts and HelloTxService1 refuses.
 */
using System;
using System.MessageBus;
using System.MessageBus.Services;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    // Calls the HelloTx services with no transaction contract of its own, so without a transaction.
    [PortTypeChannel(Namespace = "http://pelsarix.com/HelloTx")]
    public interface IHelloTxWithoutTransaction : IDatagramPortTypeChannel
    {
        [ServiceMethod]
        bool DoTransactableWork(string notes);
    }

    public class MessageBusTests
    {
        const string Server1 = "004_Sample2Server1/bin/Debug/Sample2Server1.exe", Server2 = "010_Sample2Server2/bin/Debug/Sample2Server2.exe";

        static Programs.Run Serve(Programs programs, string exe, string ready)
        {
            Programs.Run server = programs.Start(exe);
            // The server's output is the assertion message, so a server that never prints its
            // ready text shows what it printed instead.
            Assert.True(server.WaitFor(ready), server.Output);
            return server;
        }

        [Fact]
        public void Sample1Client_greets_Sample1Server()
        {
            using (Programs programs = new Programs())
            {
                // Run before any server starts, the client must fail and name the address it could
                // not reach.
                Programs.Run alone = programs.Call("007_Sample1Client/bin/Debug/Sample1Client.exe");
                Assert.NotEqual(0, alone.Process.ExitCode);
                Assert.Contains("Nothing listens at soap.tcp://localhost:808/HelloService/", alone.Output);
                Programs.Run server = Serve(programs, "008_Sample1Server/bin/Debug/Sample1Server.exe", "press enter key to stop");
                Programs.Run client = programs.Call("007_Sample1Client/bin/Debug/Sample1Client.exe");
                Assert.Equal("<Response xmlns=\"http://pelsarix.com/hello\">Hello, Sample1Client1</Response>", client.Output.Trim());
                Assert.True(server.WaitFor("Sample1Client1"));
                // An empty line on standard input answers the server's prompt to stop; it then has
                // five seconds to exit.
                server.Process.StandardInput.WriteLine();
                Assert.True(server.Process.WaitForExit(5000));
                Assert.Equal(0, server.Process.ExitCode + client.Process.ExitCode);
            }
        }

        [Fact]
        public void Sample2Client_calls_both_servers_in_one_transaction()
        {
            using (Programs programs = new Programs())
            {
                Programs.Run[] servers = { Serve(programs, Server1, "Press enter"), Serve(programs, Server2, "Press enter") };
                Programs.Run client = programs.Call("009_pritevex/bin/Debug/Sample2Client.exe");
                Assert.Equal("True\nTrue\nCommitted\n", client.Output.Replace("\r", ""));
                string[] ids = new string[2];
                for (int i = 0; i < 2; i++)
                {
                    // Waiting for the timeout line makes sure the whole transaction block has been
                    // printed before the output is matched.
                    Assert.True(servers[i].WaitFor("timeout:"));
                    // The instance number may be negative; the block must show the transaction
                    // created by the client as still Active, and the group captures its ID.
                    Match work = Regex.Match(servers[i].Output.Replace("\r", ""), "instance -?\\d+ created.\nDoing some work that is transactable.\n"
                        + "Transaction information:\nID: +(\\S+)\ndescription: +Created by Sample2Client.exe\nstatus: +Active\n");
                    Assert.True(work.Success, servers[i].Output);
                    ids[i] = work.Groups[1].Value;
                }
                // Equal IDs show that both servers worked inside the client's one transaction.
                Assert.Equal(ids[0], ids[1]);
            }
        }

        [Fact]
        public void HelloTx_services_called_without_a_transaction()
        {
            using (Programs programs = new Programs())
            {
                Programs.Run server1 = Serve(programs, Server1, "Press enter"), server2 = Serve(programs, Server2, "Press enter");
                // The channel is built from the ServiceManager of the loaded service environment
                // with the interface above, so the call carries no transaction.
                ServiceManager manager = (ServiceManager)ServiceEnvironment.Load()[typeof(ServiceManager)];
                IHelloTxWithoutTransaction service2 = (IHelloTxWithoutTransaction)manager.CreateChannel(
                    typeof(IHelloTxWithoutTransaction), new Uri("soap.tcp://localhost:808/HelloTxService2/"));
                Assert.True(service2.DoTransactableWork("test"));
                Assert.True(server2.WaitFor("No ambient transaction."));
                IHelloTxWithoutTransaction service1 = (IHelloTxWithoutTransaction)manager.CreateChannel(
                    typeof(IHelloTxWithoutTransaction), new Uri("soap.tcp://localhost:808/HelloTxService1/"));
                // HelloTxService1 refuses a call made without a caller's transaction, the client
                // sees this as InvalidOperationException, and the server never starts its work.
                Exception refused = Assert.Throws<InvalidOperationException>(() => service1.DoTransactableWork("test"));
                Assert.Contains("HelloTxService1/ refused the call: DoTransactableWork takes part only in its caller's transaction", refused.Message);
                Assert.DoesNotContain("Doing some work", server1.Output);
            }
        }
    }
}
