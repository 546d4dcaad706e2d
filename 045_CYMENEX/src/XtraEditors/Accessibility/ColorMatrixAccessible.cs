/*
 * Presents an InnerColorMatrixControl as a list named "Color Matrix" whose children each wrap one
 * color item. GetChildrenInfo reports the control's color count. OnChildrenCountChanged creates a
 * ColorItemAccessible for each of the view info's visible items and passes the control along, so a
 * default action can set that control's selected color.
 */
using CYMENEX.Accessibility;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Accessibility
{
    public class ColorMatrixAccessible : BaseControlAccessible
    {
        InnerColorMatrixControl ColorMatrixControl;
        public ColorMatrixAccessible(InnerColorMatrixControl innerColorMatrixControl)
            : base(innerColorMatrixControl)
        {
            this.ColorMatrixControl = innerColorMatrixControl;
        }

        public override Rectangle ClientBounds
        {
            get
            {
                return ColorMatrixControl?.ViewInfo.ClientRect ?? Rectangle.Empty;
            }
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.List;
        }

        protected override string GetName()
        {
            return "Color Matrix";
        }

        protected override ChildrenInfo GetChildrenInfo()
        {
            if (ColorMatrixControl == null)
                return base.GetChildrenInfo();
            return new ChildrenInfo()
            {
                ["Colors"] = ColorMatrixControl.Colors.Count
            };
        }

        protected override void OnChildrenCountChanged()
        {
            if (ColorMatrixControl == null)
                return;
            foreach(ColorItemInfo item in ColorMatrixControl.ViewInfo.VisibleItems)
                AddChild(new ColorItemAccessible(ColorMatrixControl, item));
        }

        public override void Dispose()
        {
            base.Dispose();
            // After disposal the null checks take over: bounds are empty, children info comes from
            // the base and no children are built.
            ColorMatrixControl = null;
        }
    }
}
