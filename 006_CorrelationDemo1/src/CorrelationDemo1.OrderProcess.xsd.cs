/*
 * Defines the OrderProcess message type, its single XSD part and the schema that types that part.
 * The message constructor creates the part and registers it, and the part class hands out one
 * shared schema object through PartSchema. The schema class supplies the XSD text, its root names
 * and a static slot for the parsed schema. Its PropertyAttribute maps the unqualified OrderID
 * child of Root to the OrderID context property.
 */
namespace CorrelationDemo1 {
    
    
    /// <summary>
    /// Message with the single part "part" of schema OrderProcess.
    /// </summary>
    [System.SerializableAttribute()]
    [Microsoft.XLANGs.BaseTypes.MessageTypeAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.ePublic, Microsoft.XLANGs.BaseTypes.EXLangSMessageInfo.eThirdKind, "CorrelationDemo1.OrderProcess", new System.Type[] {typeof(global::CorrelationDemo1.OrderProcess)}, new string[] {"part"}, new System.Type[] {typeof(global::CorrelationDemo1.__CorrelationDemo1_OrderProcess__)}, 0, @"http://CorrelationDemo1.OrderProcess#Root")]
    public sealed class __messagetype_CorrelationDemo1_OrderProcess : global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXMessage {
        
        public global::CorrelationDemo1.__CorrelationDemo1_OrderProcess__ part;
        
        public __messagetype_CorrelationDemo1_OrderProcess(string msgName, global::Microsoft.XLANGs.Core.Context ctx) : 
                base(msgName, ctx) {
            // The part is created before AddPart registers it, under the name "part" that the
            // MessageTypeAttribute lists as the message's only part.
            this.part = new global::CorrelationDemo1.__CorrelationDemo1_OrderProcess__(this, "part", 0);
            this.AddPart("part", 0, this.part);
        }
    }
    
    [System.SerializableAttribute()]
    public sealed class __CorrelationDemo1_OrderProcess__ : global::Microsoft.XLANGs.Core.XSDPart {
        
        /// <summary>
        /// Static, so all parts of this type share one OrderProcess schema object, built when the
        /// class is first used.
        /// </summary>
        private static OrderProcess _schema = new OrderProcess();
        
        public __CorrelationDemo1_OrderProcess__(global::Microsoft.XLANGs.Core.XMessage msg, string name, int index) : 
                base(msg, name, index) {
        }
        
        public static global::Microsoft.XLANGs.BaseTypes.SchemaBase PartSchema {
            get {
                return _schema;
            }
        }
    }
    
    /// <summary>
    /// Schema for Xml Element: Root in http://CorrelationDemo1.OrderProcess, with unqualified children.
    /// </summary>
    [System.SerializableAttribute()]
    [Microsoft.XLANGs.BaseTypes.SchemaTypeAttribute(Microsoft.XLANGs.BaseTypes.SchemaTypeEnum.Document)]
    [Microsoft.XLANGs.BaseTypes.SchemaAttribute(@"http://CorrelationDemo1.OrderProcess", @"Root")]
    [Microsoft.XLANGs.BaseTypes.SchemaRootsAttribute(new string[] {@"Root"})]
    [Microsoft.XLANGs.BaseTypes.PropertyAttribute(typeof(global::CorrelationDemo1.OrderID), XPath = @"/*[local-name()='Root' and namespace-uri()='http://CorrelationDemo1.OrderProcess']/*[local-name()='OrderID' and namespace-uri()='']")]
    public sealed class OrderProcess : Microsoft.XLANGs.BaseTypes.SchemaBase {
        
        // Root in the OrderProcess namespace holds exactly one OrderID string; as a local element
        // it has no namespace, which is why the property XPath tests namespace-uri()=''.
        [System.NonSerializedAttribute()]
        private const string _strSchema = @"<?xml version=""1.0"" encoding=""utf-16""?> 
<xs:schema xmlns=""http://CorrelationDemo1.OrderProcess"" targetNamespace=""http://CorrelationDemo1.OrderProcess"" xmlns:xs=""http://www.w3.org/2001/XMLSchema""> 
  <xs:element name=""Root""> 
    <xs:complexType> 
      <xs:sequence> 
        <xs:element name=""OrderID"" type=""xs:string"" /> 
      </xs:sequence> 
    </xs:complexType> 
  </xs:element> 
</xs:schema>";
        
        // Static and reached only through RawSchema, so whatever the base class stores there is
        // shared by every OrderProcess instance; it is null until first set.
        [System.NonSerializedAttribute()]
        private static object _rawSchema;
        
        public override string XmlContent {
            get {
                return _strSchema;
            }
        }
        
        public override string[] RootNodes {
            get {
                return new string[] {"Root"};
            }
        }
        
        protected override object RawSchema {
            get {
                return _rawSchema;
            }
            set {
                _rawSchema = value;
            }
        }
    }
}
