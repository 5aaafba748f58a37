namespace TransactionDemo1 {
    using Microsoft.XLANGs.BaseTypes;
    using System;
    
    
    [Serializable]
    public sealed class __TransactionDemo1_CompensationRequest__ : Microsoft.XLANGs.Core.XSDPart {
        
        /// <summary>
        /// One schema instance shared by every part of this type.
        /// </summary>
        private static CompensationRequest _schema = new CompensationRequest();

        public __TransactionDemo1_CompensationRequest__(Microsoft.XLANGs.Core.XMessage msg, string name, int index) : 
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
