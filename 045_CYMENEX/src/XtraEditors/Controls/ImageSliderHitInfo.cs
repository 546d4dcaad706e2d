/*
 * Records a point and which slider region it falls in; the caller sets HitPoint, then calls Check
 * for each region's bounds.
 */
using System;
using System.Drawing;
using System.Linq;

namespace CYMENEX.XtraEditors.Controls {
    public class ImageSliderHitInfo {
        Point hitPoint;
        ImageSliderHitTest hitTest;

        public ImageSliderHitInfo() {
            this.hitPoint = Point.Empty;
            this.hitTest = ImageSliderHitTest.None;
        }
        /// <summary>
        /// The given kind is stored only when the point lies inside bounds, so the last matching
        /// Check wins; a miss leaves the earlier result as it is.
        /// </summary>
        public bool Check(Rectangle bounds, ImageSliderHitTest hitTest) {
            if(bounds.Contains(this.HitPoint)) {
                this.hitTest = hitTest;
                return true;
            }
            return false;
        }
        public Point HitPoint {
            get { return this.hitPoint; }
            set { this.hitPoint = value; }
        }
        public ImageSliderHitTest HitTest {
            get { return this.hitTest; }
        }
    }
}
