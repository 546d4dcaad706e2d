#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using CYMENEX.Utils.Extensions;
#endregion
namespace CYMENEX.XtraScheduler.Drawing.Internal {
}
