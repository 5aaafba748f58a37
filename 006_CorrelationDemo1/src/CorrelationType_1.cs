/*
 * Declares a correlation type whose only property is CorrelationDemo1.OrderID. The static
 * constructor builds the property array once. Both the instance override Properties and the static
 * PropertiesList return that same shared array, so no copy is made.
 */
namespace CorrelationDemo1 {
    
    
    [Microsoft.XLANGs.BaseTypes.CorrelationTypeAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.ePublic, new string[] {
        "CorrelationDemo1.OrderID"})]
    internal sealed class CorrelationType_1 : Microsoft.XLANGs.Core.CorrelationType {
        
        public readonly static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.ePublic;
        
        private static Microsoft.XLANGs.BaseTypes.PropertyBase[] _properties;
        
        public override Microsoft.XLANGs.BaseTypes.PropertyBase[] Properties {
            get {
                return _properties;
            }
        }
        
        public static Microsoft.XLANGs.BaseTypes.PropertyBase[] PropertiesList {
            get {
                return _properties;
            }
        }
        
        static CorrelationType_1() {
            // The attribute above lists the same single property by name, so the attribute and
            // this array have to be changed together.
            _properties = new Microsoft.XLANGs.BaseTypes.PropertyBase[] {
                    new global::CorrelationDemo1.OrderID()};
        }
    }
}
