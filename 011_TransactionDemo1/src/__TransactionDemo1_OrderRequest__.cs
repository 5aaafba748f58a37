namespace TransactionDemo1 {
    using Microsoft.XLANGs.BaseTypes;
    using System;
    
    
    [Serializable]
    public sealed class __TransactionDemo1_OrderRequest__ : Microsoft.XLANGs.Core.XSDPart {
        
        /// <summary>
        /// One schema instance shared by every part of this type.
        /// </summary>
        private static OrderRequest _schema = new OrderRequest();

        public __TransactionDemo1_OrderRequest__(Microsoft.XLANGs.Core.XMessage msg, string name, int index) : 
                base(msg, name, index) {
        }
        
        /// <summary>
        /// Gives the engine the schema of the part without needing an instance.
        /// </summary>
        public static SchemaBase PartSchema {
            get {
                return _schema;
            }
        }
    }
}
