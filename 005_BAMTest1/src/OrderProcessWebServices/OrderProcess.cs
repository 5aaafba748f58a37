/*
 * Sends an Order document to a SOAP endpoint as a one-way call and defines the Order type that
 * XmlSerializer writes as the message body. A caller builds OrderProcess, which points Url at a
 * fixed local address, and then calls OrderRequest to send synchronously or the
 * BeginOrderRequest/EndOrderRequest pair to send asynchronously. Each of these wraps the single
 * order argument in an object array and passes it, with the operation name, to the base class's
 * Invoke methods.
 */
namespace BAMTest1.OrderProcessWebServices {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="OrderProcessSoap", Namespace="http://tempuri.org/")]
    [Microsoft.XLANGs.BaseTypes.WebServiceUrlAttribute("http://localhost/OrderWebService1/OrderProcess.asmx")]
    public class OrderProcess : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public OrderProcess() {
            // This only sets the default endpoint; callers can reassign Url after construction to
            // reach another host.
            this.Url = "http://localhost/OrderWebService1/OrderProcess.asmx";
        }
        
        /// <summary>
        /// OneWay means no response message is expected, which is why the method returns void.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/OrderRequest", RequestNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, OneWay=true)]
        public void OrderRequest([System.Xml.Serialization.XmlElementAttribute(Namespace="http://BAMTest1.OrderSchema")] BAMTest1.OrderProcessWebServices.Order order) {
            // The operation name must match this method's SOAP attribute, and the array order must
            // match its parameters.
            this.Invoke("OrderRequest", new object[] {
                        order});
        }
        
        public System.IAsyncResult BeginOrderRequest(BAMTest1.OrderProcessWebServices.Order order, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("OrderRequest", new object[] {
                        order}, callback, asyncState);
        }
        
        /// <summary>
        /// Pass the IAsyncResult from BeginOrderRequest to finish the call and surface any
        /// exception it raised.
        /// </summary>
        public void EndOrderRequest(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://BAMTest1.OrderSchema")]
    public class Order {
        [Microsoft.XLANGs.BaseTypes.DistinguishedFieldAttribute()]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OrderID;
        /// <summary>
        /// Amount is a value type, so it is always serialized; this matches minOccurs=1 for Amount
        /// in the Reference schema.
        /// </summary>
        [Microsoft.XLANGs.BaseTypes.DistinguishedFieldAttribute()]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Amount;
    }
}
