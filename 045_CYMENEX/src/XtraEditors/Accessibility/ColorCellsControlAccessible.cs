/*
 * Exposes a ColorCellsControl to accessibility clients as a list named "Color Table", with one
 * child for each color cell. GetChildrenInfo reports how many children there are, and
 * OnChildrenCountChanged builds the matching ColorCellsControlCellAccessible objects. Each child
 * stores only the control and its cell index, and asks the control's view info for its bounds and
 * color whenever it is queried.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraEditors.Popup;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Accessibility
{
    public class ColorCellsControlAccessible : BaseControlAccessible
    {
        /// <summary>
        /// Both helpers cast on every access, so they yield null when the wrapped control is not a
        /// ColorCellsControl or its view info is of another type.
        /// </summary>
        ColorCellsControl ColorCellsControl { get { return Control as ColorCellsControl; } }
        ColorCellsControlViewInfo ViewInfo { get { return ColorCellsControl?.ViewInfo as ColorCellsControlViewInfo; } }
        public ColorCellsControlAccessible(ColorCellsControl control)
            : base(control)
        {
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.List;
        }

        protected override string GetName()
        {
            return "Color Table";
        }

        public override Rectangle ClientBounds
        {
            get
            {
                return ColorCellsControl?.Bounds ?? Rectangle.Empty;
            }
        }

        protected override ChildrenInfo GetChildrenInfo()
        {
            var ci = new ChildrenInfo();
            if (ColorCellsControl == null)
                return ci;
            // The count is the fixed cell palette plus the custom colors, e.g. 40 cells and 8
            // custom colors give 48. OnChildrenCountChanged uses the same sum, so child indices
            // run 0 to 47 in that case.
            ci["ColorCells"] = ColorCellsControlViewInfo.CellColors.Length + ViewInfo.CustomColors.Length;
            return ci;
        }

        protected override void OnChildrenCountChanged()
        {
            if (ColorCellsControl == null)
                return;
            for (var i = 0; i < ColorCellsControlViewInfo.CellColors.Length + ViewInfo.CustomColors.Length; i++)
                AddChild(new ColorCellsControlCellAccessible(ColorCellsControl, i));
        }
    }

    public class ColorCellsControlCellAccessible : BaseAccessible
    {
        ColorCellsControl ColorCellsControl;
        int CellIndex;

        ColorCellsControlViewInfo ViewInfo { get { return ColorCellsControl?.ViewInfo as ColorCellsControlViewInfo; } }
        public ColorCellsControlCellAccessible(ColorCellsControl colorCellsControl, int i)
        {
            ColorCellsControl = colorCellsControl;
            CellIndex = i;
        }

        public override Rectangle ClientBounds
        {
            get
            {
                return ViewInfo?.GetCellRect(CellIndex) ?? Rectangle.Empty;
            }
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.ListItem;
        }

        protected override string GetName()
        {
            if (ViewInfo == null)
                return base.GetName();

            // The name is the cell's current color resolved to a known-color name, so it follows
            // any change to that cell's color.
            return KnownColorsUtil.GetColorName(ViewInfo.GetCellColor(CellIndex));
        }

        protected override string GetDefaultAction()
        {
            return "Click";
        }

        protected override void DoDefaultAction()
        {
            if (ColorCellsControl != null)
            {
                // The selection is stored first and OnEnterColor then receives the stored index,
                // so the control already has the cell selected when it handles the entered color.
                ColorCellsControl.SelectedCellIndex = CellIndex;
                ColorCellsControl.OnEnterColor(ColorCellsControl.SelectedCellIndex);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Once the reference is dropped, ViewInfo is null, so bounds fall back to
            // Rectangle.Empty, the name comes from the base and the default action does nothing.
            ColorCellsControl = null;
        }
    }
}
