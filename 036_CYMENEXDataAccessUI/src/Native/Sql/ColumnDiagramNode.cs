/*
 * Defines the base diagram item for one column row inside a columns container, and the base view
 * that paints it. The item stays in place and cannot be resized, rotated or deleted, but it can be
 * selected. UpdateSkinColors sets its colors from the skin, stores the skin provider and rescales
 * padding. The view reads that stored provider, so UpdateSkinColors must run before the first
 * draw. The decorator passes painting to the view, which lets subclasses reserve room for a check
 * box and status icons, then draws FullText and records whether it was cropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Diagram.Core;
using CYMENEX.Diagram.Core.Native;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraDiagram;
using CYMENEX.XtraDiagram.Base;

namespace CYMENEX.DataAccess.UI.Native.Sql {
    abstract class ColumnDiagramItem : DiagramItem, ISupportSkinColors, ISupportTooltipForCroppedText, QueryBuilder.IUnmovableItem {
        /// <summary>
        /// Unscaled padding of 3 on every side. UpdatePadding assigns a scaled copy to Padding, so
        /// this base value never changes.
        /// </summary>
        readonly Padding padding = new Padding(3);

        protected ColumnDiagramItem(ColumnsContainerDiagramItem containerItem) {
            ContainerItem = containerItem;
        }

        /// <summary>
        /// The setter is empty, so the value stays fixed whatever callers assign. The same holds
        /// for the other capability properties below.
        /// </summary>
        public override bool? CanResize {
            get { return false; }
            set { }
        }

        public override bool? CanRotate {
            get { return false; }
            set { }
        }

        public override bool CanDelete {
            get { return false; }
            set { }
        }

        public override bool? CanSelect {
            get { return true; }
            set { }
        }

        /// <summary>
        /// The view rewrites this on every draw that reaches the text step, using the return value
        /// of ImageHelper.DrawText.
        /// </summary>
        public bool TextCropped { get; internal set; }
        /// <summary>
        /// Null until UpdateSkinColors runs. The view uses it for every skin lookup.
        /// </summary>
        internal protected ISkinProvider LookAndFeel { get; set; }

        public ColumnsContainerDiagramItem ContainerItem { get; }
        public abstract string FullText { get; }

        public void UpdateSkinColors(ISkinProvider lookAndFeel) {
            // Foreground and border both use the skin's window text color, and the background uses
            // its window color.
            Appearance.ForeColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.WindowText);
            Appearance.BackColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.Window);
            Appearance.BorderColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.WindowText);
            LookAndFeel = lookAndFeel;
            UpdatePadding();
        }

        protected void UpdatePadding() {
            Padding = ImageHelper.CalculateScaledPadding(padding);
        }
        /// <summary>
        /// The constraint is int.MaxValue in both directions and NoPadding is set, so the result is
        /// the natural size of FullText in the appearance font, without the item's Padding.
        /// </summary>
        internal protected virtual Size CalculateActualContentSize() {
            var constraintSize = new Size(int.MaxValue, int.MaxValue);
            return TextRenderer.MeasureText(FullText, Appearance.GetFont(), constraintSize, TextFormatFlags.NoPadding);
        }

        protected override IDiagramItemDecorator CreateDecorator() {
            return new ColumnDiagramItemDecorator();
        }

        /// <summary>
        /// Ignores fadeOutAnimation, size and zoomFactor. It only builds the back brush and border
        /// pen from the appearance and hands them, with the draw mode and context, to the item
        /// view.
        /// </summary>
        sealed class ColumnDiagramItemDecorator : IDiagramItemDecorator {
            void IDiagramItemDecorator.Draw(GraphicsCache cache, DiagramAppearanceObject appearance, Func<Color, Color> fadeOutAnimation, IDiagramItemView itemView, SizeF size, float zoomFactor, CustomDrawItemMode drawMode, DiagramDrawingContext context) {
                itemView.Draw(cache, new DiagramItemDrawArgs(appearance.GetBackBrush(cache), appearance.GetBorderPen(cache), drawMode, context));
            }
        }
    }

    abstract class ColumnDiagramItemView : IDiagramItemView {
        readonly DiagramAppearanceObject appearance;
        readonly ColumnDiagramItem item;

        protected ColumnDiagramItemView(ColumnDiagramItem item, DiagramAppearanceObject appearance) {
            this.item = item;
            this.appearance = appearance;
        }

        void IDisposable.Dispose() {
            Dispose();
        }

        /// <summary>
        /// Any point tested against the view counts as a hit on the whole item.
        /// </summary>
        bool IDiagramItemView.HitTest(PointF pt) {
            return true;
        }

        /// <summary>
        /// A selected item is painted with the Pressed skin state, and any other item with Normal.
        /// </summary>
        protected virtual Utils.Drawing.ObjectState State {
            get {
                return item.IsSelected ? Utils.Drawing.ObjectState.Pressed : Utils.Drawing.ObjectState.Normal;
            }
        }

        void IDiagramItemView.Draw(GraphicsCache cache, DiagramItemDrawArgs args) {
            // Falls back to the plain card element when the skin has no layout-view card element.
            // The view's appearance is then refreshed from that element's defaults before
            // painting.
            var element = GridSkins.GetSkin(item.LookAndFeel)[GridSkins.SkinLayoutViewCard] ?? GridSkins.GetSkin(item.LookAndFeel)[GridSkins.SkinCard];
            appearance.Assign(element.GetAppearanceDefault(item.LookAndFeel));

            // In the Normal state no background is painted here.
            if(State != CYMENEX.Utils.Drawing.ObjectState.Normal) {
                ImageHelper.DrawWithoutTransform(cache, transformRectangle => {
                    // The rectangle is one pixel taller than the item and is mapped through
                    // transformRectangle before the skin element is drawn.
                    var bounds = transformRectangle(new Rectangle(0, 0, (int)item.Size.Width, (int)item.Size.Height + 1));
                    ImageHelper.DrawSkinElement(item.LookAndFeel, CommonSkins.SkinLayoutItemBackground, cache, bounds, State);
                });
            }
            var textBrush = GetFontBrush(cache);


            // The text area starts after the left padding and spans the full height. For example,
            // width 120 with padding 3 on each side gives x = 3 and width 114.
            Rectangle textBounds = new Rectangle(item.Padding.Left, 0, (int)item.Size.Width - item.Padding.Left - item.Padding.Right, (int)item.Size.Height);
            textBounds = DrawCheckBox(cache, textBounds);
            // Drawing stops as soon as the hooks have used up all the width, so no text is drawn
            // and TextCropped keeps its old value.
            if(textBounds.Width == 0) return;
            textBounds = DrawStatusIcons(cache, textBounds);
            if(textBounds.Width == 0) return;
            // The direction comes from the root diagram, which must be a Control for this cast to
            // succeed.
            var rtl = ((Control)item.GetRootDiagram()).RightToLeft == RightToLeft.Yes;
            item.TextCropped = ImageHelper.DrawText(cache, GetFont(), textBrush, textBounds, rtl, item.FullText);
        }

        /// <summary>
        /// The default hooks draw nothing and return the rectangle unchanged. Overrides draw their
        /// glyph and return the space that remains for the text.
        /// </summary>
        protected virtual Rectangle DrawCheckBox(GraphicsCache cache, Rectangle textBounds) {
            return textBounds;
        }

        protected virtual Rectangle DrawStatusIcons(GraphicsCache cache, Rectangle textBounds) {
            return textBounds;
        }

        protected virtual Font GetFont() {
            return appearance.GetFont();
        }

        protected virtual Brush GetFontBrush(GraphicsCache cache) {
            return appearance.GetForeBrush(cache);
        }

        protected virtual void Dispose() {
        }
    }
}
