/*
 * Transforms an OrderRequest message into an OrderResult message by using an embedded XSLT 1.0
 * stylesheet. XmlContent supplies the stylesheet and XsltArgumentListContent supplies the
 * extension-object list. SourceSchemas and TargetSchemas name the one input schema and the one
 * output schema, which match the two SchemaReference attributes. The output fills OrderID and
 * Result with fixed text and copies ProductID from the request.
 */
namespace CorrelationDemo1 {
    using Microsoft.XLANGs.BaseTypes;
    
    
    [SchemaReference(@"CorrelationDemo1.OrderResult", typeof(global::CorrelationDemo1.OrderResult))]
    [SchemaReference(@"CorrelationDemo1.OrderRequest", typeof(global::CorrelationDemo1.OrderRequest))]
    public sealed class Map1 : TransformBase {
        
        /// <summary>
        /// Elements are matched by local-name() and namespace-uri(), so prefixes in the input do
        /// not matter. If the document element is not Root in the OrderRequest namespace, the
        /// template selects nothing and the output is empty. ProductID must be an unqualified child
        /// of Root. If it is missing, the output ProductID element is empty.
        /// </summary>
        private const string _strMap = @"<?xml version=""1.0"" encoding=""UTF-16""?> 
<xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" xmlns:msxsl=""urn:schemas-microsoft-com:xslt"" xmlns:var=""http://schemas.microsoft.com/BizTalk/2003/var"" exclude-result-prefixes=""msxsl var"" version=""1.0""> 
  <xsl:output omit-xml-declaration=""yes"" version=""1.0"" method=""xml"" /> 
  <xsl:template match=""/""> 
    <xsl:apply-templates select=""/*[local-name()='Root' and namespace-uri()='http://CorrelationDemo1.OrderRequest']"" /> 
  </xsl:template> 
  <xsl:template match=""/*[local-name()='Root' and namespace-uri()='http://CorrelationDemo1.OrderRequest']""> 
    <ns0:Root xmlns:ns0=""http://CorrelationDemo1.OrderResult""> 
      <OrderID> 
        <xsl:text>OrderID</xsl:text> 
      </OrderID> 
      <Result> 
        <xsl:text>Processed</xsl:text> 
      </Result> 
      <ProductID> 
        <xsl:value-of select=""*[local-name()='ProductID' and namespace-uri()='']/text()"" /> 
      </ProductID> 
    </ns0:Root> 
  </xsl:template> 
</xsl:stylesheet>";
        
        /// <summary>
        /// An empty ExtensionObjects list means the stylesheet calls no extension functions.
        /// </summary>
        private const string _strArgList = "<ExtensionObjects />\n";
        
        private const string _strSrcSchemasList0 = "CorrelationDemo1.OrderRequest";
        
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
        /// A new one-element array is built on every call, so a caller that changes the returned
        /// array does not affect later calls.
        /// </summary>
        public override string[] SourceSchemas {
            get {
                string[] _SrcSchemas = new string [1];
                _SrcSchemas[0] = _strSrcSchemasList0;
                return _SrcSchemas;
            }
        }
        
        /// <summary>
        /// Holds the single target schema name, which must agree with the OrderResult
        /// SchemaReference attribute.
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
