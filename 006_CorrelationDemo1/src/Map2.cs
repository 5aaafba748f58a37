/*
 * Transforms an OrderProcess message into an OrderResult message with an embedded XSLT 1.0
 * stylesheet. The properties expose the stylesheet, an empty extension-object list and one source
 * and one target schema name, matching the SchemaReference attributes. The output copies OrderID
 * from the input, sets Result to the fixed text Processed and fills ProductID with fixed text
 * instead of copying a value.
 */
namespace CorrelationDemo1 {
    using Microsoft.XLANGs.BaseTypes;
    
    
    [SchemaReference(@"CorrelationDemo1.OrderResult", typeof(global::CorrelationDemo1.OrderResult))]
    [SchemaReference(@"CorrelationDemo1.OrderProcess", typeof(global::CorrelationDemo1.OrderProcess))]
    public sealed class Map2 : TransformBase {
        
        /// <summary>
        /// The template fires only when the document element is Root in the OrderProcess namespace;
        /// otherwise the output is empty. OrderID is read from an unqualified child of Root. If
        /// that child is absent, the output OrderID element has no text.
        /// </summary>
        private const string _strMap = @"<?xml version=""1.0"" encoding=""UTF-16""?> 
<xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" xmlns:msxsl=""urn:schemas-microsoft-com:xslt"" xmlns:var=""http://schemas.microsoft.com/BizTalk/2003/var"" exclude-result-prefixes=""msxsl var"" version=""1.0""> 
  <xsl:output omit-xml-declaration=""yes"" version=""1.0"" method=""xml"" /> 
  <xsl:template match=""/""> 
    <xsl:apply-templates select=""/*[local-name()='Root' and namespace-uri()='http://CorrelationDemo1.OrderProcess']"" /> 
  </xsl:template> 
  <xsl:template match=""/*[local-name()='Root' and namespace-uri()='http://CorrelationDemo1.OrderProcess']""> 
    <ns0:Root xmlns:ns0=""http://CorrelationDemo1.OrderResult""> 
      <OrderID> 
        <xsl:value-of select=""*[local-name()='OrderID' and namespace-uri()='']/text()"" /> 
      </OrderID> 
      <Result> 
        <xsl:text>Processed</xsl:text> 
      </Result> 
      <ProductID> 
        <xsl:text>ProductID</xsl:text> 
      </ProductID> 
    </ns0:Root> 
  </xsl:template> 
</xsl:stylesheet>";
        
        /// <summary>
        /// No extension objects are declared, so the stylesheet runs with standard XSLT functions
        /// only.
        /// </summary>
        private const string _strArgList = "<ExtensionObjects />\n";
        
        private const string _strSrcSchemasList0 = "CorrelationDemo1.OrderProcess";
        
        private const string _strTrgSchemasList0 = "CorrelationDemo1.OrderResult";
        
        public override string XmlContent {
            get {
                return _strMap;
            }
        }
        
        public override string XsltArgumentListContent {
            get {
                return _strArgList;
            }
        }
        
        /// <summary>
        /// Returns a fresh array holding only the OrderProcess schema name, so callers cannot
        /// change the constant list.
        /// </summary>
        public override string[] SourceSchemas {
            get {
                string[] _SrcSchemas = new string [1];
                _SrcSchemas[0] = _strSrcSchemasList0;
                return _SrcSchemas;
            }
        }
        
        /// <summary>
        /// The target schema name matches the OrderResult SchemaReference above.
        /// </summary>
        public override string[] TargetSchemas {
            get {
                string[] _TrgSchemas = new string [1];
                _TrgSchemas[0] = _strTrgSchemasList0;
                return _TrgSchemas;
            }
        }
    }
}
