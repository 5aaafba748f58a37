/*
 * Describes the OrderProcess web port type to the XLANG runtime. It is a public port type with the
 * single one-way operation OrderRequest, whose request message type is OrderRequest_oneway.
 * WSDLProxyName links it to the SOAP client class of the same name in the parent namespace. The
 * static OperationInfo records the operation's name, flow, port type and request type. Instances
 * are created from port info and a service proxy, or copied through Clone.
 */
namespace BAMTest1.OrderProcessWebServices.OrderProcess_ {
    using System;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.Core;
    
    
    [Serializable]
    [PortType(Microsoft.XLANGs.BaseTypes.EXLangSAccess.ePublic, "")]
    [PortTypeOperation("OrderRequest", new Type[] {
            typeof(BAMTest1.OrderProcessWebServices.OrderProcess_.OrderRequest_oneway)}, new string[] {
            })]
    [WSDLProxyName(typeof(BAMTest1.OrderProcessWebServices.OrderProcess))]
    public sealed class OrderProcess : Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase {
        
        public static readonly Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.ePublic;
        
        public static Microsoft.XLANGs.Core.OperationInfo OrderRequest = new Microsoft.XLANGs.Core.OperationInfo("OrderRequest", System.Web.Services.Description.OperationFlow.OneWay, typeof(BAMTest1.OrderProcessWebServices.OrderProcess_.OrderProcess), typeof(BAMTest1.OrderProcessWebServices.OrderProcess_.OrderRequest_oneway), null, new Type[0], new string[0]);

        public OrderProcess(int portInfo, Microsoft.XLANGs.Core.IServiceProxy s) : 
                base(portInfo, s) {
        }
        
        public OrderProcess(BAMTest1.OrderProcessWebServices.OrderProcess_.OrderProcess p) : 
                base(p) {
        }
        
        // Uses the copy constructor so the runtime gets a distinct port object built from this
        // one.
        public override Microsoft.XLANGs.Core.PortBase Clone() {
            return new BAMTest1.OrderProcessWebServices.OrderProcess_.OrderProcess(this);
        }

        // Builds a new Hashtable on every read, so callers can change it without touching other
        // copies. The value is the static OrderRequest field, which is public and not readonly, so
        // reassigning that field changes what later reads return.
        public static System.Collections.Hashtable OperationsInformation {
            get {
                System.Collections.Hashtable ret = new System.Collections.Hashtable();
                ret["OrderRequest"] = OrderRequest;
                return ret;
            }
        }
    }
}
