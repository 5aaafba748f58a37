/*
 * Turns an OrderRequest document into a CompensationRequest document by running the XSLT
 * stylesheet held in _strMap, which the TransformBase host reads through XmlContent. The host also
 * reads an empty extension-object list and one source and one target schema name. The
 * SchemaReference attributes name the same two schemas, so a schema change must be made in both
 * places.
 */
using System.Xml.Xsl;
using System.Xml.Schema;

using Microsoft.XLANGs.BaseTypes;
namespace TransactionDemo1
{
	[SchemaReference(@"TransactionDemo1.CompensationRequest",typeof(TransactionDemo1.CompensationRequest))]
	[SchemaReference(@"TransactionDemo1.OrderRequest",typeof(TransactionDemo1.OrderRequest))]
	public sealed class Map1 : Microsoft.XLANGs.BaseTypes.TransformBase
	{
		
		/// <summary>
		/// The stylesheet matches only a root element named Root in the OrderRequest namespace, and
		/// any other root makes apply-templates select nothing, giving empty output. From that root
		/// it copies the text of the unqualified child OrderID into an unqualified OrderID under
		/// the CompensationRequest Root, and a missing OrderID still yields an empty OrderID
		/// element.
		/// </summary>
		private static readonly string _strMap = 
 @"<?xml version=""1.0"" encoding=""UTF-16""?>
<xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" xmlns:msxsl=""urn:schemas-microsoft-com:xslt"" xmlns:var=""http://schemas.microsoft.com/BizTalk/2003/var"" exclude-result-prefixes=""msxsl var"" version=""1.0"">
  <xsl:output omit-xml-declaration=""yes"" version=""1.0"" method=""xml"" />
  <xsl:template match=""/"">
    <xsl:apply-templates select=""/*[local-name()='Root' and namespace-uri()='http://TransactionDemo1.OrderRequest']"" />
  </xsl:template>
  <xsl:template match=""/*[local-name()='Root' and namespace-uri()='http://TransactionDemo1.OrderRequest']"">
    <ns0:Root xmlns:ns0=""http://TransactionDemo1.CompensationRequest"">
      <OrderID>
        <xsl:value-of select=""*[local-name()='OrderID' and namespace-uri()='']/text()"" />
      </OrderID>
    </ns0:Root>
  </xsl:template>
</xsl:stylesheet>";

		private static readonly string _strArgList = @"<ExtensionObjects />
";
		
		private static readonly string _strSrcSchemasList0 = @"TransactionDemo1.OrderRequest";
		
		private static readonly string _strTrgSchemasList0 = @"TransactionDemo1.CompensationRequest";

		public override string XmlContent
		{
			get
			{
				return _strMap;
			}
		}
		
		public override string XsltArgumentListContent
		{
			get
			{
				return _strArgList;
			}
		}
		
		public override string[] SourceSchemas
		{
			get
			{
				// Each get builds a new one-element array, so a caller that alters the result
				// cannot change the schema name held in the static field.
				string[] _SrcSchemas = new string[1];
				_SrcSchemas[0] = _strSrcSchemasList0;
				return _SrcSchemas;
			}
		}
		
		public override string[] TargetSchemas
		{
			get
			{
				string[] _TrgSchemas = new string[1];
				_TrgSchemas[0] = _strTrgSchemasList0;
				return _TrgSchemas;
			}
		}
		
		public Map1()
		{
		}
	}
}
