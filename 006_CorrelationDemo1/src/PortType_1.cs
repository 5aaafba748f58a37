/*
 * Declares a one-way port type with a single operation, Operation_1, which carries OrderRequest
 * messages. The static constructor builds the OperationInfo for Operation_1 once.
 * OperationsInformation exposes that info keyed by operation name. Clone uses the copy constructor
 * so the runtime can duplicate a port instance of this exact type.
 */
namespace CorrelationDemo1 {
    
    
    [System.SerializableAttribute()]
    [Microsoft.XLANGs.BaseTypes.PortTypeAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, "")]
    [Microsoft.XLANGs.BaseTypes.PortTypeOperationAttribute("Operation_1", new System.Type[] {
        typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderRequest)}, new string[0])]
    sealed public class PortType_1 : global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase {
        
        public readonly static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;
        
        public PortType_1(int portInfo, Microsoft.XLANGs.Core.IServiceProxy s)  : 
                base(portInfo, s) {
        }
        
        public PortType_1(PortType_1 p)  : 
                base(p) {
        }
        
        // Returning a PortType_1 rather than a base PortBase keeps the concrete port type on the
        // copy.
        public override Microsoft.XLANGs.Core.PortBase Clone() {
            return new PortType_1(this);
        }
        
        // Builds a new Hashtable on each read, so the caller can modify the table without
        // affecting the shared static field. The key must equal the operation name given to the
        // OperationInfo.
        public static System.Collections.Hashtable OperationsInformation {
            get {
                System.Collections.Hashtable h = new System.Collections.Hashtable();
                h["Operation_1"] = Operation_1;
                return h;
            }
        }
        
        public static Microsoft.XLANGs.Core.OperationInfo Operation_1;
        static PortType_1() {
            // OneWay flow takes only a request type, so the response type is null. The empty type
            // and string arrays declare no fault messages.
            Operation_1 = new Microsoft.XLANGs.Core.OperationInfo(@"Operation_1", System.Web.Services.Description.OperationFlow.OneWay, typeof(PortType_1), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderRequest), null, new System.Type[0], new string[0]);
        }
    }
}
