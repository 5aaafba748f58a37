/*
 * Runs two sample programs as child processes through Programs and checks their exit codes and
 * printed text, and for Sample1 also the two XML files it leaves in the folder given to Call.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace Enterprise.Tests
{
    public class BasicsTests
    {
        [Fact]
        public void Sample1_writes_and_reads_both_order_forms()
        {
            string dir = Programs.NewFolder();
            using (Programs programs = new Programs())
            {
                Programs.Run run = programs.Call("002_Sample1/bin/Debug/Sample1.exe", "", dir);
                Assert.Equal(0, run.Process.ExitCode);
                // Removing carriage returns lets the expected text hold with either Windows or
                // Unix line ends.
                Assert.Equal("001-001\nJane Sample\n", run.Output.Replace("\r", ""));
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(new NameTable());
            // XPath 1.0 has no default namespace, so the order elements need this prefix; the
            // unprefixed OrderID attribute is in no namespace.
            ns.AddNamespace("o", "http://tempuri.org/OrdersSchema.xsd");
            XmlDocument order = new XmlDocument();
            order.Load(Path.Combine(dir, "Order.xml"));
            Assert.Equal("001-001", order.SelectSingleNode("/o:Order/@OrderID", ns).Value);
            Assert.Equal("Jane Sample", order.SelectSingleNode("/o:Order/o:CustomerName", ns).InnerText);
            XmlDocument overridden = new XmlDocument();
            overridden.Load(Path.Combine(dir, "OrderOverride.xml"));
            // In the override file the order ID is an OID element, not an OrderID attribute.
            Assert.Null(overridden.SelectSingleNode("/o:Order/@OrderID", ns));
            Assert.Equal("001-001", overridden.SelectSingleNode("/o:Order/o:OID", ns).InnerText);
        }

        [Fact]
        public void Rules_example_asserts_a_fact_with_the_given_ID()
        {
            using (Programs programs = new Programs())
            {
                Programs.Run run = programs.Call("003_CallRulesTestClass/example/bin/Debug/CallRulesExample.exe", "ORD-7");
                Assert.Equal("ORD-7", run.Output.Trim());
                // Run without its ID argument, the example must fail and print its usage text.
                Programs.Run usage = programs.Call("003_CallRulesTestClass/example/bin/Debug/CallRulesExample.exe");
                Assert.NotEqual(0, usage.Process.ExitCode);
                Assert.Contains("usage", usage.Output);
            }
        }
    }
}
