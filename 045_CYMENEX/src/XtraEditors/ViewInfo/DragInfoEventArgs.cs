/*
 * Carries an IDragInfo together with the point it applies to; both are fixed at construction and
 * exposed read-only.
 */
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Helpers;
using System.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo
{
    public class DragInfoEventArgs
    {
        private IDragInfo infoCore;
        private Point point;
        public DragInfoEventArgs(IDragInfo info, Point p)
        {
            this.infoCore = info;
            this.point = p;
        }
        public Point Point { get { return point; } }
        public IDragInfo Info { get { return infoCore; } }
    }
}
