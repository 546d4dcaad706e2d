/*
 * Holds the action infos of one list item and computes a single rectangle spanning their non-empty
 * bounds.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraEditors.Drawing {
        public class ListItemActionCollection : Collection<ListItemActionInfo> {
        public ListItemActionCollection() : base() { }
        public Rectangle Bounds {
            get {
                if(Count == 0) return Rectangle.Empty;
                Rectangle r = Rectangle.Empty;
                for(int n = 0; n < Count; n++) {
                    ListItemActionInfo item = this[n];
                    if(!item.Bounds.IsEmpty) {
                        if(!r.IsEmpty) {
                            // Only the width grows: the first non-empty bounds set X, Y and
                            // height, and each later one stretches the right edge. For example,
                            // X=10,W=8 and X=30,W=8 give X=10,W=28.
                            r.Width = item.Bounds.Right - r.X;
                        } else r = item.Bounds;
                    }
                }
                return r;
            }
        }
    }
}
