/*
 * Enumerates the four watermark kinds. None is declared first, so it is the enum's zero default
 * value.
 */
#region Using Directives

using System.Drawing;
using System.Drawing.Text;
using CYMENEX.IxriVik;

using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Fields;
using CYMENEX.Drawing;
using CYMENEX.IxriVik.Drawing;
#endregion

namespace CYMENEX.IxriVik.API.Native {
    public enum WatermarkType {
        None,
        Text,
        Image,
        Mixed
    }
}
