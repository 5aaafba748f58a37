/*
 * Schema class for the Order document. It returns the XSD text as XmlContent, names Order as its
 * only root, and keeps a parsed form in a static slot that the base class reads and writes through
 * RawSchema. The XSD declares Order with an optional string OrderID and a required int Amount,
 * both unqualified. This matches the Order class that the SOAP proxy serializes.
 */
namespace BAMTest1.OrderProcessWebServices {
    using Microsoft.XLANGs.BaseTypes;
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [Serializable]
    [SchemaType(Microsoft.XLANGs.BaseTypes.SchemaTypeEnum.Document)]
    [Schema(@"http://BAMTest1.OrderSchema",@"Order")]
    [Microsoft.XLANGs.BaseTypes.SchemaRoots(new string[] {@"Order"})]
    public sealed class Reference : Microsoft.XLANGs.BaseTypes.SchemaBase {
        
        [NonSerialized]
        private const string _strSchema = "<?xml version=\"1.0\" encoding=\"utf-16\"?> \n<xs:schema xmlns:tns=\"http:" +
            "//BAMTest1.OrderSchema\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" ele" +
            "mentFormDefault=\"qualified\" targetNamespace=\"http://BAMTest1.OrderSchema\" xmlns" +
            ":xs=\"http://www.w3.org/2001/XMLSchema\"> \n  <xs:element name=\"Order\" nillable=" +
            "\"true\" type=\"tns:Order\" /> \n  <xs:complexType name=\"Order\"> \n    <xs:sequenc" +
            "e> \n      <xs:element minOccurs=\"0\" maxOccurs=\"1\" form=\"unqualified\" name=\"Orde" +
            "rID\" type=\"xs:string\" /> \n      <xs:element minOccurs=\"1\" maxOccurs=\"1\" form=" +
            "\"unqualified\" name=\"Amount\" type=\"xs:int\" /> \n    </xs:sequence> \n  </xs:co" +
            "mplexType> \n</xs:schema>";
        
        // Static, so it is shared across all instances; it holds whatever the base class last
        // stored through RawSchema.
        [NonSerialized]
        private static object _rawSchema;
        
        public Reference() {
        }
        
        public override string XmlContent {
            get {
                return _strSchema;
            }
        }
        
        // Returns a new array on each call, so callers cannot alter the roots others see; it must
        // agree with the SchemaRoots attribute.
        public override string[] RootNodes {
            get {
                string[] _RootElements = new string [1];
                _RootElements[0] = "Order";
                return _RootElements;
            }
        }
        
        protected override object RawSchema {
            get {
                return _rawSchema;
            }
            // Writes the static field, so a value set through one instance is seen by all
            // instances.
            set {
                _rawSchema = value;
            }
        }
    }
}
