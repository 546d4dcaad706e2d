using CYMENEX.Sparkline.Core.Animation;
using System.Drawing.Drawing2D;
using CYMENEX.Sparklines.Core;
using CYMENEX.Sparkline.Core;

namespace CYMENEX.XtraEditors.ViewInfo {
    /// <summary>
    /// How a sparkline animates a value change.
    /// </summary>
    public enum SparklineValueAnimationType {
        Simple,
        Sequenced
    }
}
