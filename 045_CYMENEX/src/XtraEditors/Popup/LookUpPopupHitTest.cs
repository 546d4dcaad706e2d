/*
 * Holds the result of a hit test in the lookup popup: the hit type, the tested point and an index.
 * A new or reset instance has type Unknown, index -1 and point (-10000, -10000) as its empty
 * state. Assign copies all three fields from another instance.
 */
using System;
using System.Drawing;
namespace CYMENEX.XtraEditors.Popup {
    public class LookUpPopupHitTest {
        LookUpPopupHitType type;
        Point pt;
        int index;
        public LookUpPopupHitTest() : this(new Point(-10000, -10000)) { }
        public LookUpPopupHitTest(Point pt) {
            type = LookUpPopupHitType.Unknown;
            this.pt = pt;
            this.index = -1;
        }
        public LookUpPopupHitType HitType {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// Point has no setter; only the constructors, Assign and Reset change it.
        /// </summary>
        public Point Point {
            get { return pt; }
        }
        public int Index {
            get { return index; }
            set { index = value; }
        }
        public void Assign(LookUpPopupHitTest source) {
            this.type = source.type;
            this.pt = source.pt;
            this.index = source.index;
        }
        public void Reset() {
            type = LookUpPopupHitType.Unknown;
            pt = new Point(-10000, -10000);
            index = -1;
        }
    }
}
