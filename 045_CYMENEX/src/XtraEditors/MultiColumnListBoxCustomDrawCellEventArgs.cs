/*
 * Event arguments for custom drawing one cell of a multi-column list box. They expose the cell,
 * its paint appearance and a default-draw callback. They can also render HTML text in the cell
 * using the look and feel of the view info's form, which is only known once SetDefaultDraw has
 * run.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors {
    public class MultiColumnListBoxCustomDrawCellEventArgs : BaseEditCustomDrawArgs {
        MultiColumnListBoxViewInfo viewInfo;
        public MultiColumnListBoxCustomDrawCellEventArgs(GraphicsCache cache, MultiColumnListBoxCellInfo cellInfo) : base(cache) {
            CellInfo = cellInfo;
        }
        public MultiColumnListBoxCellInfo CellInfo { get; private set; }
        public object GetRow() {
            return CellInfo.RowIndex;
        }
        public AppearanceObject Appearance { get { return CellInfo.PaintAppearance; } }
        /// <summary>
        /// Wraps the parameterless default-draw action for the base overload and ignores that
        /// overload's argument. It also records the view info that DrawHtmlText and
        /// ToHtmlPainterArgs read, so it must run before either of them.
        /// </summary>
        internal void SetDefaultDraw(Action defaultDraw, MultiColumnListBoxViewInfo viewInfo) {
            SetDefaultDraw(x => defaultDraw());
            this.viewInfo = viewInfo;
        }
        public void DrawHtmlText(string htmlText) {
            System.Drawing.Color linkColor = CYMENEX.XtraEditors.ViewInfo.BaseControlViewInfo.GetLinkColorCore(System.Drawing.Color.Empty, viewInfo.Form.LookAndFeel);
            // Text is laid out in ValueBounds, while the HTML painter args below use the full cell
            // Bounds.
            StringInfo si = StringPainter.Default.Calculate(Cache, Appearance, linkColor, htmlText, CellInfo.ValueBounds);
            StringPainter.Default.DrawString(Cache, si);
        }
        protected override CYMENEX.Utils.Html.DxHtmlPainterArgs ToHtmlPainterArgs() {
            var result = new CYMENEX.Utils.Html.DxHtmlPainterArgs() {
                Cache = Cache,
                Appearance = Appearance,
                LookAndFeel = viewInfo.Form.LookAndFeel,
                Bounds = CellInfo.Bounds,
            };
            return result;
        }
    }
}
