/*
 * Marker class that gives this namespace its target XML namespace and marks it exportable to BPEL.
 */
using Microsoft.XLANGs.BaseTypes;

namespace BAMTest1.OrderProcessWebServices.OrderProcess_ {
    [TargetXmlNamespaceAttribute("http://tempuri.org/")]
    [BPELExportableAttribute(true)]
    public sealed class _MODULE_PROXY_ {
        public _MODULE_PROXY_() {}
    }
}
