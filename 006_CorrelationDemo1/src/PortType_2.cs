/*
 * Declares a request-response port type with three operations. Operation_1 takes OrderRequest and
 * Operation_2 and Operation_3 take OrderProcess, and all three reply with OrderResult. Each
 * PortTypeOperation attribute lists its types in order, request type first and then response type,
 * and these must match the OperationInfo built for the same name in the static constructor.
 * OperationsInformation returns those infos keyed by name. Clone copies an instance through the
 * copy constructor.
 */
namespace CorrelationDemo1 {
    
    
    [System.SerializableAttribute()]
    [Microsoft.XLANGs.BaseTypes.PortTypeAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, "")]
    [Microsoft.XLANGs.BaseTypes.PortTypeOperationAttribute("Operation_1", new System.Type[] {
        typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderRequest), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderResult)}, new string[0])]
    [Microsoft.XLANGs.BaseTypes.PortTypeOperationAttribute("Operation_2", new System.Type[] {
        typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderProcess), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderResult)}, new string[0])]
    [Microsoft.XLANGs.BaseTypes.PortTypeOperationAttribute("Operation_3", new System.Type[] {
        typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderProcess), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderResult)}, new string[0])]
    sealed public class PortType_2 : global::Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase {
        
        public readonly static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;
        
        public PortType_2(int portInfo, Microsoft.XLANGs.Core.IServiceProxy s)  : 
                base(portInfo, s) {
        }
        
        public PortType_2(PortType_2 p)  : 
                base(p) {
        }
        
        // Creating the copy with the copy constructor keeps the concrete PortType_2 type on the
        // clone.
        public override Microsoft.XLANGs.Core.PortBase Clone() {
            return new PortType_2(this);
        }
        
        // A fresh table is built on each read and filled with three entries. Each key is the same
        // string passed as the name to the matching OperationInfo, so a renamed operation must be
        // renamed here too.
        public static System.Collections.Hashtable OperationsInformation {
            get {
                System.Collections.Hashtable h = new System.Collections.Hashtable();
                h["Operation_1"] = Operation_1;
                h["Operation_2"] = Operation_2;
                h["Operation_3"] = Operation_3;
                return h;
            }
        }
        
        // These static fields are set only in the static constructor, which runs before the first
        // access, so OperationsInformation never reads them unset.
        public static Microsoft.XLANGs.Core.OperationInfo Operation_1;
        
        public static Microsoft.XLANGs.Core.OperationInfo Operation_2;
        
        public static Microsoft.XLANGs.Core.OperationInfo Operation_3;
        static PortType_2() {
            // Each operation passes RequestResponse flow with a request type and a response type.
            // Empty arrays declare no fault messages. Operation_2 and Operation_3 have identical
            // signatures and differ only by name.
            Operation_1 = new Microsoft.XLANGs.Core.OperationInfo(@"Operation_1", System.Web.Services.Description.OperationFlow.RequestResponse, typeof(PortType_2), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderRequest), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderResult), new System.Type[0], new string[0]);
            Operation_2 = new Microsoft.XLANGs.Core.OperationInfo(@"Operation_2", System.Web.Services.Description.OperationFlow.RequestResponse, typeof(PortType_2), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderProcess), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderResult), new System.Type[0], new string[0]);
            Operation_3 = new Microsoft.XLANGs.Core.OperationInfo(@"Operation_3", System.Web.Services.Description.OperationFlow.RequestResponse, typeof(PortType_2), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderProcess), typeof(global::CorrelationDemo1.__messagetype_CorrelationDemo1_OrderResult), new System.Type[0], new string[0]);
        }
    }
}
