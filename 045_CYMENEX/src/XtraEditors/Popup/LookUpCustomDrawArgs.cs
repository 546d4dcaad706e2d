/*
 * Argument objects for custom drawing in the lookup popup: column headers, data rows and grid
 * lines. The abstract base keeps the editor's view info, which SetDefaultDraw sets together with
 * the default drawing callback. The base combines that view info with each subclass's Bounds to
 * build HTML painter arguments. Row args forward every cell query to the row info by cell index,
 * and header args expose the header and its painter. Line args compute a thin rectangle, either at
 * a column's right edge or along a size bar.
 */
namespace CYMENEX.XtraEditors.Popup {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Accessibility;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Svg;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.ViewInfo;

    public abstract class LookUpCustomDrawArgs : BaseEditCustomDrawArgs {
        private LookUpEditViewInfo viewInfo;

        public LookUpCustomDrawArgs(GraphicsCache cache) : base(cache) { }

        public abstract Rectangle Bounds { get; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public LookUpEditViewInfo ViewInfo => viewInfo;

        /// <summary>
        /// Must run before ToHtmlPainterArgs, which reads viewInfo without a null check. The typed
        /// callback is wrapped so the base class can call it: the wrapper casts the base argument
        /// back to LookUpCustomDrawArgs first.
        /// </summary>
        internal void SetDefaultDraw(LookUpEditViewInfo viewInfo, Action<LookUpCustomDrawArgs> defaultDraw) {
            this.viewInfo = viewInfo;
            SetDefaultDraw(x => defaultDraw((LookUpCustomDrawArgs)x));
        }

        protected override CYMENEX.Utils.Html.DxHtmlPainterArgs ToHtmlPainterArgs() {
            return new CYMENEX.Utils.Html.DxHtmlPainterArgs() {
                Cache = Cache,
                Bounds = Bounds,
                LookAndFeel = viewInfo.LookAndFeel,
                Appearance = viewInfo.PaintAppearance,
            };
        }
    }

    public class LookUpCustomDrawHeaderArgs : LookUpCustomDrawArgs {
        private LookUpColumnHeaderObjectInfoArgs header;
        private HeaderObjectPainter painter;

        internal LookUpCustomDrawHeaderArgs(GraphicsCache cache, LookUpColumnHeaderObjectInfoArgs header,
            HeaderObjectPainter painter)
            : base(cache) {
            this.header = header;
            this.painter = painter;
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public LookUpColumnHeaderObjectInfoArgs Header => header;

        /// <summary>
        /// Returns null when there is no header, while Bounds reads header.Bounds directly.
        /// </summary>
        public LookUpColumnInfo Column => header?.Column;

        public override Rectangle Bounds => header.Bounds;

        public HeaderObjectPainter Painter => painter;
    }

    public class LookUpCustomDrawRowArgs : LookUpCustomDrawArgs {
        private LookUpRowInfo rowInfo;

        internal LookUpCustomDrawRowArgs(GraphicsCache cache, LookUpRowInfo rowInfo) : base(cache) {
            this.rowInfo = rowInfo;
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public LookUpRowInfo RowInfo => rowInfo;

        public override Rectangle Bounds => rowInfo.Bounds;

        public int RowIndex => rowInfo.RowIndex;

        /// <summary>
        /// Each read calls the row info's GetRow, which fetches the row object from the data
        /// controller by RowIndex.
        /// </summary>
        public object Row => rowInfo.GetRow();

        public LookUpColumnInfo GetColumn(int cellIndex) {
            return rowInfo.GetColumn(cellIndex);
        }

        public string GetCellName(int cellIndex) {
            return rowInfo.GetCellName(cellIndex);
        }

        public string GetCellValue(int cellIndex) {
            return rowInfo.GetCellValue(cellIndex);
        }

        public Image GetCellImage(int cellIndex) {
            return rowInfo.GetCellImage(cellIndex);
        }

        public SvgImage GetCellSvgImage(int cellIndex) {
            return rowInfo.GetCellSvgImage(cellIndex);
        }

        public Rectangle GetCellBounds(int cellIndex) {
            return rowInfo.GetCellBounds(cellIndex);
        }

        /// <summary>
        /// Selection and check state are taken from the view info on every read, so they reflect
        /// the popup's current state.
        /// </summary>
        public bool IsSelected => rowInfo.GetIsSelected();
        public CheckState RowCheckState => rowInfo.GetRowCheckState();
        public bool GetIsImageCell(int cellIndex) => rowInfo.GetIsImageCell(cellIndex);
        public bool GetIsSvgImageCell(int cellIndex) => rowInfo.GetIsSvgImageCell(cellIndex);
    }

    public class LookUpCustomDrawLineArgs : LookUpCustomDrawArgs {
        private Rectangle bounds;
        private LookUpColumnHeaderObjectInfoArgs header;

        public LookUpCustomDrawLineArgs(GraphicsCache cache, LookUpColumnHeaderObjectInfoArgs header,
            Rectangle grid, int thin = 1)
            : base(cache) {
            Appearance = new FrozenAppearance();
            this.header = header;
            // The line is thin pixels wide and spans the grid's full height. In left-to-right
            // layout it sits just inside the header's right edge: Right 120 and thin 1 give X 119.
            // In right-to-left layout it starts at Right, giving X 120.
            bounds = new Rectangle(header.Bounds.Right + (header.RightToLeft ? 0 : -thin), grid.Top, thin,
                grid.Height);
        }

        /// <summary>
        /// A horizontal line as wide as the size bar and thin pixels tall, at the bar's top. No
        /// header is set here, so Header and Column return null.
        /// </summary>
        public LookUpCustomDrawLineArgs(GraphicsCache cache, Rectangle sizeBar, int thin = 1) : base(cache) {
            Appearance = new FrozenAppearance();
            IsSizeBarLine = true;
            bounds = new Rectangle(sizeBar.Left, sizeBar.Top, sizeBar.Width, thin);
        }

        public override Rectangle Bounds => bounds;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public LookUpColumnHeaderObjectInfoArgs Header => header;

        public LookUpColumnInfo Column => header?.Column;

        public bool IsSizeBarLine { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
}
