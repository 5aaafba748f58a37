/*
 * Message type for the one-way OrderRequest operation. It holds a single part named order, whose
 * schema is the Order root of the Reference schema. The MessageType attribute ties that part name
 * to its schema type and its wrapper type. The constructor builds the wrapper at index 0 and
 * registers it with the base message.
 */
namespace BAMTest1.OrderProcessWebServices.OrderProcess_ {
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.Core;
    
    
    [Serializable]
    [MessageType(Microsoft.XLANGs.BaseTypes.EXLangSAccess.ePublic, Microsoft.XLANGs.BaseTypes.EXLangSMessageInfo.eWebMethod, "BAMTest1.OrderProcessWebServices.OrderProcess.OrderRequest", new Type[] {
            
            typeof(BAMTest1.OrderProcessWebServices.Reference)}, new string[] {
            "order"}, new Type[] {
            
            typeof(__BAMTest1_OrderProcessWebServices_Reference__)}, 0, "http://BAMTest1.OrderSchema#Order")]
    public sealed class OrderRequest_oneway : Microsoft.BizTalk.XLANGs.BTXEngine.BTXMessage {
        
        public __BAMTest1_OrderProcessWebServices_Reference__ order;

        public OrderRequest_oneway(string msgName, Microsoft.XLANGs.Core.Context ctx) : 
                base(msgName, ctx) {
            // Runs in the constructor, so the order field is set before any caller can reach it.
            __CreatePartWrappers();
        }
        
        private void __CreatePartWrappers() {
            order = new __BAMTest1_OrderProcessWebServices_Reference__(this, "order", 
                    0);
            // The name and index must match those given to the wrapper and the part list in the
            // MessageType attribute.
            base.AddPart("order", 0, order);
        }
    }
}
