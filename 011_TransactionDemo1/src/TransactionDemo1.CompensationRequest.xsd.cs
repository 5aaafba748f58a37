#pragma warning disable 1591

namespace TransactionDemo1 {
    
    
    /// <summary>
    ///Schema for Xml Element: Root, the target of Map1.
    ///</summary>
    [global::System.SerializableAttribute()]
    [global::Microsoft.XLANGs.BaseTypes.SchemaTypeAttribute(global::Microsoft.XLANGs.BaseTypes.SchemaTypeEnum.Document)]
    [global::Microsoft.XLANGs.BaseTypes.SchemaAttribute(@"http://TransactionDemo1.CompensationRequest", @"Root")]
    [global::Microsoft.XLANGs.BaseTypes.SchemaRootsAttribute(new string[] {@"Root"})]
    public sealed class CompensationRequest : global::Microsoft.XLANGs.BaseTypes.SchemaBase {
        
        [global::System.NonSerializedAttribute()]
        private const string _strSchema = @"<?xml version=""1.0"" encoding=""utf-16""?> 
<xs:schema xmlns=""http://TransactionDemo1.CompensationRequest"" targetNamespace=""http://TransactionDemo1.CompensationRequest"" xmlns:xs=""http://www.w3.org/2001/XMLSchema""> 
  <xs:element name=""Root""> 
    <xs:complexType> 
      <xs:sequence> 
        <xs:element name=""OrderID"" type=""xs:string"" /> 
      </xs:sequence> 
    </xs:complexType> 
  </xs:element> 
</xs:schema>";
        
        // Static and reached only through RawSchema, so what the base class stores there is shared
        // by every CompensationRequest instance; it is null until set.
        [global::System.NonSerializedAttribute()]
        private static object _rawSchema;
        
        public CompensationRequest() {
        }
        
        public override string XmlContent {
            get {
                return _strSchema;
            }
        }
        
        // Builds a new one-element array on each call, so callers cannot alter the schema's roots;
        // "Root" matches the SchemaRootsAttribute.
        public override string[] RootNodes {
            get {
                string[] _RootElements = new string [1];
                _RootElements[0] = "Root";
                return _RootElements;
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
#pragma warning restore 1591
