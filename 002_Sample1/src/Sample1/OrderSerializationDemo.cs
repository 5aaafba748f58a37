/*
 * Writes an order to XML, reads it back and prints both fields, then writes it again with runtime
 * overrides that remap the ID.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Sample1
{
    class OrderSerializationDemo
	{
		[STAThread]
		static void Main(string[] args)
		{
			Order myOrder = new Order();
			myOrder.OrderID = "001-001";
			myOrder.CustomerName = "Jane Sample";
			
			XmlSerializer xs = new XmlSerializer(typeof(Order));
			StreamWriter myWriter = new StreamWriter("Order.xml");
			xs.Serialize(myWriter, myOrder);
			// Closing flushes the writer and releases the file so it can be reopened for reading
			// below.
			myWriter.Close();
			
			Order anotherOrder;
			using (FileStream fi = new FileStream("Order.xml", FileMode.Open))
			{
				anotherOrder = (Order) xs.Deserialize(fi);
			}
			Console.WriteLine(anotherOrder.OrderID);
			Console.WriteLine(anotherOrder.CustomerName);
			
			XmlElementAttribute myElement = new XmlElementAttribute();
			myElement.ElementName = "OID";
			XmlAttributes myAttributes = new XmlAttributes();
			myAttributes.XmlElements.Add(myElement);
			XmlAttributeOverrides myOverride = new XmlAttributeOverrides();
			// This replaces the class's own mapping for OrderID, so the second file holds the ID
			// as an OID element rather than an attribute.
			myOverride.Add(typeof(Order),"OrderID",myAttributes);	
			
			XmlSerializer xsNew = new XmlSerializer(typeof(Order), myOverride);
			myWriter = new StreamWriter("OrderOverride.xml");
			xsNew.Serialize(myWriter, myOrder);
			myWriter.Close();
		}
	}
}
