/*
 * Defines the BizTalk message types for an order request and a compensation request, and the XML
 * schema class for the order request document. Each message class hands its name and context to
 * the BTXMessage base constructor, then creates a single part wrapper named "part" and registers
 * it at index 0. The OrderRequest schema class returns its XSD text and its single root element
 * name "Root". It also keeps a static raw-schema slot that all instances share. Warning 1591
 * (missing XML doc comments) is suppressed for the whole file.
 */
#pragma warning disable 1591

namespace TransactionDemo1 {
    
    
    /// <summary>
    ///An BizTalk multipart message with its message parts being 1.
    ///</summary>
    /// <remarks>
    /// Message type: Multipart
    /// Parts:
    /// Number of parts = 1
    /// Part Name: part; Part Type: TransactionDemo1.OrderRequest; 
    ///
    ///</remarks>
    [global::System.SerializableAttribute()]
    [global::Microsoft.XLANGs.BaseTypes.MessageTypeAttribute(global::Microsoft.XLANGs.BaseTypes.EXLangSAccess.ePublic, global::Microsoft.XLANGs.BaseTypes.EXLangSMessageInfo.eThirdKind, "TransactionDemo1.OrderRequest", new System.Type[] {typeof(global::TransactionDemo1.OrderRequest)}, new string[] {"part"}, new System.Type[] {typeof(global::TransactionDemo1.__TransactionDemo1_OrderRequest__)}, 0, @"http://TransactionDemo1.OrderRequest#Root")]
    public sealed class __messagetype_TransactionDemo1_OrderRequest : global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXMessage {
        
        // Holds the wrapper for the message's only part. The constructor assigns it, and it stays
        // null until then.
        public global::TransactionDemo1.__TransactionDemo1_OrderRequest__ part;
        
        // Creates the wrapper with this message as owner, then registers it under the same name
        // and index. "part" and 0 match the part name list and index given in the
        // MessageTypeAttribute above.
        private void __CreatePartWrappers() {
            this.part = new global::TransactionDemo1.__TransactionDemo1_OrderRequest__(this, "part", 0);
            this.AddPart("part", 0, this.part);
        }
        
        public __messagetype_TransactionDemo1_OrderRequest(string msgName, global::Microsoft.XLANGs.Core.Context ctx) : 
                base(msgName, ctx) {
            // Runs after the base constructor, so the part exists and is registered before any
            // caller sees the message.
            this.__CreatePartWrappers();
        }
    }
    
    /// <summary>
    ///An BizTalk multipart message with its message parts being 1.
    ///</summary>
    /// <remarks>
    /// Message type: Multipart
    /// Parts:
    /// Number of parts = 1
    /// Part Name: part; Part Type: TransactionDemo1.CompensationRequest; 
    ///
    ///</remarks>
    [global::System.SerializableAttribute()]
    [global::Microsoft.XLANGs.BaseTypes.MessageTypeAttribute(global::Microsoft.XLANGs.BaseTypes.EXLangSAccess.ePublic, global::Microsoft.XLANGs.BaseTypes.EXLangSMessageInfo.eThirdKind, "TransactionDemo1.CompensationRequest", new System.Type[] {typeof(global::TransactionDemo1.CompensationRequest)}, new string[] {"part"}, new System.Type[] {typeof(global::TransactionDemo1.__TransactionDemo1_CompensationRequest__)}, 0, @"http://TransactionDemo1.CompensationRequest#Root")]
    public sealed class __messagetype_TransactionDemo1_CompensationRequest : global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXMessage {
        
        // Same role as the order request's part field, but typed to the compensation request part
        // wrapper.
        public global::TransactionDemo1.__TransactionDemo1_CompensationRequest__ part;
        
        private void __CreatePartWrappers() {
            // The name "part" and index 0 must match this class's MessageTypeAttribute entries.
            this.part = new global::TransactionDemo1.__TransactionDemo1_CompensationRequest__(this, "part", 0);
            this.AddPart("part", 0, this.part);
        }
        
        public __messagetype_TransactionDemo1_CompensationRequest(string msgName, global::Microsoft.XLANGs.Core.Context ctx) : 
                base(msgName, ctx) {
            // The base constructor runs first, then the part wrapper is created, as in the order
            // request message.
            this.__CreatePartWrappers();
        }
    }
    
    /// <summary>
    /// This module contains one or more module proxy(s).
    /// </summary>
    [global::Microsoft.XLANGs.BaseTypes.BPELExportableAttribute(false)]
    public sealed class _MODULE_PROXY_ {
        /// <summary>
        /// Takes no arguments and does no work.
        /// </summary>
        public _MODULE_PROXY_() {
        }
    }
}

namespace TransactionDemo1 {
    
    
    /// <summary>
    ///Schema for Xml Element: Root
    ///</summary>
    [global::System.SerializableAttribute()]
    [global::Microsoft.XLANGs.BaseTypes.SchemaTypeAttribute(global::Microsoft.XLANGs.BaseTypes.SchemaTypeEnum.Document)]
    [global::Microsoft.XLANGs.BaseTypes.SchemaAttribute(@"http://TransactionDemo1.OrderRequest", @"Root")]
    [global::Microsoft.XLANGs.BaseTypes.SchemaRootsAttribute(new string[] {@"Root"})]
    [global::Microsoft.XLANGs.BaseTypes.DistinguishedFieldAttribute(typeof(string), @"OrderID", XPath = @"/*[local-name()='Root' and namespace-uri()='http://TransactionDemo1.OrderRequest']/*[local-name()='OrderID' and namespace-uri()='']", XsdType = @"string")]
    public sealed class OrderRequest : global::Microsoft.XLANGs.BaseTypes.SchemaBase {
        
        // The schema declares a Root element in the target namespace containing one OrderID string
        // element. Its distinguished property XPath is the same one used in the
        // DistinguishedFieldAttribute on this class. That XPath selects OrderID only when it has
        // no namespace and sits directly under Root.
        [global::System.NonSerializedAttribute()]
        private const string _strSchema = @"<?xml version=""1.0"" encoding=""utf-16""?> 
<xs:schema xmlns=""http://TransactionDemo1.OrderRequest"" xmlns:b=""http://schemas.microsoft.com/BizTalk/2003"" targetNamespace=""http://TransactionDemo1.OrderRequest"" xmlns:xs=""http://www.w3.org/2001/XMLSchema""> 
  <xs:element name=""Root""> 
    <xs:annotation> 
      <xs:appinfo> 
        <b:properties> 
          <b:property distinguished=""true"" xpath=""/*[local-name()='Root' and namespace-uri()='http://TransactionDemo1.OrderRequest']/*[local-name()='OrderID' and namespace-uri()='']"" /> 
        </b:properties> 
      </xs:appinfo> 
    </xs:annotation> 
    <xs:complexType> 
      <xs:sequence> 
        <xs:element name=""OrderID"" type=""xs:string"" /> 
      </xs:sequence> 
    </xs:complexType> 
  </xs:element> 
</xs:schema>";
        
        // Static, so one value is shared by every OrderRequest instance. It stays null until the
        // RawSchema setter is called.
        [global::System.NonSerializedAttribute()]
        private static object _rawSchema;
        
        public OrderRequest() {
        }
        
        public override string XmlContent {
            get {
                // Returns the constant schema text unchanged on every call.
                return _strSchema;
            }
        }
        
        public override string[] RootNodes {
            get {
                // A new array is built on each call, so a caller that edits the result does not
                // change what later callers get.
                string[] _RootElements = new string [1];
                _RootElements[0] = "Root";
                return _RootElements;
            }
        }
        
        protected override object RawSchema {
            get {
                return _rawSchema;
            }
            // Writes the static field, so a value set through one instance is visible through all
            // of them.
            set {
                _rawSchema = value;
            }
        }
    }
}
#pragma warning restore 1591
