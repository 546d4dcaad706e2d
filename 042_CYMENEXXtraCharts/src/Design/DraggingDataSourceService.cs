/*
 * Declares DrawFocusedDelegate, an assembly-internal callback type taking no arguments and
 * returning bool.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraCharts.Native;
using CYMENEX.Data;
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.Utils;

namespace CYMENEX.XtraCharts.Design {
    internal delegate bool DrawFocusedDelegate();
}
