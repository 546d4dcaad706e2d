#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Internal;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing.Internal {
}
