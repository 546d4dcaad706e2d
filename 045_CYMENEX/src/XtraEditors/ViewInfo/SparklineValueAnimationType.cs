/*
 * Selects whether sparkline value animation runs as Simple or Sequenced.
 */
using System.Drawing.Drawing2D;

namespace CYMENEX.XtraEditors.ViewInfo {
    public enum SparklineValueAnimationType {
        Simple,
        Sequenced
    }
}
