/*
 * Maps an order to XML, with the order ID written as an attribute of the root element and the
 * customer name as a child element.
 */
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/OrdersSchema.xsd")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/OrdersSchema.xsd", IsNullable=false)]
public class Order {
    
    public string CustomerName;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string OrderID;
}
