/*
 * Part wrapper that binds a message part to the Reference schema. It is constructed from its
 * owning message, part name and index, and exposes one shared Reference instance through
 * PartSchema.
 */
namespace BAMTest1.OrderProcessWebServices.OrderProcess_ {
    using Microsoft.XLANGs.BaseTypes;
    using System;
    
    
    [Serializable]
    public sealed class __BAMTest1_OrderProcessWebServices_Reference__ : Microsoft.XLANGs.Core.XSDPart {
        
        /// <summary>
        /// A single static instance shared by every part of this type.
        /// </summary>
        private static Reference _schema = new Reference();

        public __BAMTest1_OrderProcessWebServices_Reference__(Microsoft.XLANGs.Core.XMessage msg, string name, int index) : 
                base(msg, name, index) {
        }
        
        public static SchemaBase PartSchema {
            get {
                return _schema;
            }
        }
    }
}
