/*
 * Marker class that marks the top-level namespace as not exportable to BPEL.
 */
using Microsoft.XLANGs.BaseTypes;

namespace BAMTest1 {
    [BPELExportableAttribute(false)]
    public sealed class _MODULE_PROXY_ {
        public _MODULE_PROXY_() {}
    }
}
