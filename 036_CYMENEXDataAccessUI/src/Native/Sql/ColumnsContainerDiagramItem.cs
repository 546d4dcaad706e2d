/*
 * Defines a diagram container that shows a header caption above a card of column items, and an
 * abstract view that paints it with grid skin elements. UpdateSkinColors stores the skin provider,
 * recolors the item and any child items that accept skin colors, and then recomputes padding from
 * the measured header height. The view reads that stored LookAndFeel, ActualContentHeight and
 * Padding to split the item into header and card rectangles. A subclass draws a check box and
 * returns the area left for text. The header text is then drawn, and the view writes back the
 * label bounds and whether the text was cropped.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Data.Sql.UI.Native;
using CYMENEX.Diagram.Core.Native;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraDiagram;
using CYMENEX.XtraDiagram.Base;

namespace CYMENEX.DataAccess.UI.Native.Sql {
    abstract class ColumnsContainerDiagramItem : DiagramContainer, ISupportSkinColors, ISupportTooltipForCroppedText {
        internal const int defaultContainerPadding = 8;
        string header;
        /// <summary>
        /// Unscaled base value; UpdatePadding applies a DPI-scaled copy of it.
        /// </summary>
        readonly Padding headerPadding = new Padding(3, 0, 0, 0);
        protected ColumnsContainerDiagramItem(string header) {
            Layout = ContainerLayout.Formula;
            HeaderPadding = headerPadding;
            MinSize = new SizeF(60, 0);
            this.header = header;
        }
        public string Header {
            get { return header; }
            set {
                header = value;
                // Padding is recomputed because the measured header height drives the top padding.
                OnPropertiesChanged();
                UpdatePadding();
            }
        }
        public Rectangle HeaderLabelBounds { get; set; }
        public int ActualContentHeight { get; private set; }
        /// <summary>
        /// Set by the view after drawing; together with FullText it lets a tooltip show the whole
        /// header when it is cut off.
        /// </summary>
        public bool TextCropped { get; internal set; }
        public string FullText => Header;
        /// <summary>
        /// The getter always returns false and the setter discards values, so the container can't
        /// be deleted.
        /// </summary>
        public override bool CanDelete {
            get => false;
            set { }
        }
        protected internal ISkinProvider LookAndFeel { get; private set; }
        public void UpdateSkinColors(ISkinProvider lookAndFeel) {
            LookAndFeel = lookAndFeel;
            Appearance.ForeColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.WindowText);
            Appearance.BackColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.Window);
            Appearance.BorderColor = CommonSkins.GetSkin(lookAndFeel).Colors.GetColor(CommonColors.WindowText);
            // Only children implementing ISupportSkinColors are recolored; other items keep their
            // colors.
            foreach(ISupportSkinColors item in Items.OfType<ISupportSkinColors>()) {
                item.UpdateSkinColors(lookAndFeel);
            }
            // Runs after LookAndFeel is stored, because the padding calculation takes the skin
            // provider.
            UpdatePadding();
        }
        protected void UpdatePadding() {
            ActualContentHeight = CalculateActualContentHeight();
            Padding newPadding = ImageHelper.CalculateColumnsContainerPadding(LookAndFeel, Appearance, ActualContentHeight, defaultContainerPadding);
            // HeaderPadding is rescaled only when Padding actually changes.
            if(Padding != newPadding) {
                Padding = newPadding;
                HeaderPadding = ImageHelper.CalculateScaledPadding(headerPadding);
            }
        }
        /// <summary>
        /// Defaults to the height of the header text in the item's font; subclasses can override it
        /// to report a different height.
        /// </summary>
        protected virtual int CalculateActualContentHeight() {
            return ImageHelper.MeasureText(Header, Appearance.GetFont()).Height;
        }
        protected override CYMENEX.XtraDiagram.Base.IDiagramItemDecorator CreateDecorator() {
            return new ColumnsContainerDiagramItemDecorator();
        }
        sealed class ColumnsContainerDiagramItemDecorator : CYMENEX.XtraDiagram.Base.IDiagramItemDecorator {
            void IDiagramItemDecorator.Draw(GraphicsCache cache, DiagramAppearanceObject appearance, Func<Color, Color> fadeOutAnimation, IDiagramItemView itemView, SizeF size, float zoomFactor, CustomDrawItemMode drawMode, DiagramDrawingContext context) {
                // The view receives only the back brush, border pen, draw mode and context;
                // fadeOutAnimation, size and zoomFactor are not used.
                itemView.Draw(cache, new DiagramItemDrawArgs(appearance.GetBackBrush(cache), appearance.GetBorderPen(cache), drawMode, context, null, false));
            }
        }
    }
    abstract class ColumnsContainerDiagramItemView : CYMENEX.XtraDiagram.Base.IDiagramItemView, IDisposable {
        protected ColumnsContainerDiagramItemView(ColumnsContainerDiagramItem item, DiagramAppearanceObject appearance) {
            Item = item;
            ItemAppearance = appearance;
        }
        protected DiagramAppearanceObject ItemAppearance { get; }
        ColumnsContainerDiagramItem Item { get; }
        void IDisposable.Dispose() {
            Dispose();
        }
        bool IDiagramItemView.HitTest(PointF pt) {
            // Any point counts as a hit on the item.
            return true;
        }
        void IDiagramItemView.Draw(GraphicsCache cache, DiagramItemDrawArgs args) {
            Rectangle textBounds = DrawBackgroundAndCheckBox(cache);
            // A zero-width text area means the check box left no room, so header text is skipped.
            if(textBounds.Width == 0) return;
            DrawHeaderText(cache, textBounds);
        }
        protected Rectangle DrawBackgroundAndCheckBox(GraphicsCache cache) {
            int contentPadding = (int)ImageHelper.CalculateScaledSize(ColumnsContainerDiagramItem.defaultContainerPadding);
            Size contentSize = new Size((int)Item.Size.Width, Item.ActualContentHeight);
            // The header height is Padding.Top minus half the scaled padding. For example, at
            // scale 1 with Padding.Top 30, contentPadding is 8 and the header is 26 high. The card
            // then starts at y 26 and fills the rest of the item.
            Rectangle boundsHeader = new Rectangle(0, 0, contentSize.Width, Item.Padding.Top - contentPadding / 2);
            Rectangle boundsCard = new Rectangle(0, boundsHeader.Bottom, (int)Item.Width, (int)Item.Height - boundsHeader.Bottom);
            ImageHelper.DrawWithoutTransform(cache, transformRectangle => {
                var skinProvider = GridSkins.GetSkin(Item.LookAndFeel);
                var skinHeader = ImageHelper.FindAndDrawSkinElement(skinProvider, Item.IsSelected, cache, transformRectangle(boundsHeader), GridSkins.SkinLayoutViewCardCaption, GridSkins.SkinCardCaption, GridSkins.SkinCardCaptionSelected);
                ImageHelper.FindAndDrawSkinElement(skinProvider, Item.IsSelected, cache, transformRectangle(boundsCard), GridSkins.SkinLayoutViewCard, GridSkins.SkinCard, GridSkins.SkinCardSelected);
                // The view's appearance takes the header skin element's defaults, which
                // DrawHeaderText uses for the font and brush.
                ItemAppearance.Assign(skinHeader.GetAppearanceDefault(Item.LookAndFeel));
            });
            // With Padding.Left 8, HeaderPadding.Left 3, Width 100 and Padding.Right 8, text
            // starts at x 11 and is 81 wide.
            int left = Item.Padding.Left + Item.HeaderPadding.Left;
            float scaledWidth = Item.Width - left - Item.Padding.Right;
            Rectangle textBounds = new Rectangle(left, contentPadding, (int)scaledWidth, contentSize.Height);
            return DrawCheckBox(cache, textBounds);
        }
        protected void DrawHeaderText(GraphicsCache cache, Rectangle textBounds) {
            Item.HeaderLabelBounds = ImageHelper.ScaleRectangle(textBounds, cache.ScaleDPI.ScaleFactorHorz);
            // The root diagram is cast to Control to read its RightToLeft setting.
            bool isRightToLeft = ((Control)(object)Item.GetRootDiagram()).RightToLeft == RightToLeft.Yes;
            Item.TextCropped = ImageHelper.DrawText(cache, ItemAppearance.GetFont(), GetFontBrush(cache), textBounds, isRightToLeft, Item.Header);
        }
        protected virtual Brush GetFontBrush(GraphicsCache cache) {
            return ItemAppearance.GetForeBrush(cache);
        }
        /// <summary>
        /// Implementations draw the check box inside textBounds and return the remaining text area;
        /// a zero width suppresses the header text.
        /// </summary>
        protected abstract Rectangle DrawCheckBox(GraphicsCache cache, Rectangle textBounds);
        /// <summary>
        /// No-op by default; the explicit IDisposable.Dispose forwards here.
        /// </summary>
        protected virtual void Dispose() { }
    }
}
