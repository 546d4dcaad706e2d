/*
 * Width units exposed to COM, with explicit values 0 through 3.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.API.Native {
    [ComVisible(true)]
    public enum WidthType {
        None = 0,
        Auto = 1,
        FiftiethsOfPercent = 2,
        Fixed = 3
    }
}
