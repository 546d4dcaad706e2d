/*
 * Immutable record of one child control's placement from a layout pass: the control, its index,
 * its bounds and its margin bounds, which layout hit-testing uses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Layout
{
    public abstract class XtraLayoutPanelLayoutItemBase : EquatableObject<XtraLayoutPanelLayoutItemBase>
    {
        private readonly Control control;
        private readonly int index;
        private readonly Rectangle bounds;
        private readonly Rectangle marginBounds;

        protected XtraLayoutPanelLayoutItemBase(Control control, int index, Rectangle bounds, Rectangle marginBounds)
        {
            this.control = control;
            this.index = index;
            this.bounds = bounds;
            this.marginBounds = marginBounds;
        }

        protected override bool EqualsTo(XtraLayoutPanelLayoutItemBase other)
        {
            // Casting to object forces a reference comparison of the controls; items for the same
            // control with a different index or rectangle are unequal.
            return (object)control == (object)other.control && index == other.index && bounds == other.bounds && marginBounds == other.marginBounds;
        }

        public Control Control => control;
        public int Index => index;
        public Rectangle Bounds => bounds;
        public Rectangle MarginBounds => marginBounds;
    }
}
