namespace CorrelationDemo1 {
    
    
    /// <summary>
    /// Message context property CorrelationDemo1.OrderID, a string; CorrelationType_1 correlates on it and
    /// the OrderProcess schema promotes it from its OrderID element.
    /// </summary>
    [System.SerializableAttribute()]
    public sealed class OrderID : Microsoft.XLANGs.BaseTypes.PropertyBase {
    }
}
