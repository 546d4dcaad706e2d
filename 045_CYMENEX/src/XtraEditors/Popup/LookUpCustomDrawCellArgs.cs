/*
 * Holds what is needed to custom-draw one cell of a lookup popup. The cell rectangle takes its
 * horizontal extent from the column header and its vertical extent from the row. Content starts
 * equal to it and is narrowed by margins or by splitting off a data-image slot. Image and SvgImage
 * fall back to the row's record dictionaries keyed by the column field name. CellImageRect is
 * cached on first read, so SetContentMargin and SetDefaultSvgImageSize must run before it is read.
 * DrawHtmlText paints text into Content and highlights matched search ranges.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CYMENEX.Skins;
using CYMENEX.LookAndFeel;

using CYMENEX.Data;
using CYMENEX.Data.Selection;
using CYMENEX.Data.Filtering;

using CYMENEX.Utils;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Paint;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Builders;
using CYMENEX.Utils.Svg;

using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Utilities;
using CYMENEX.XtraEditors.Repository;
using System.Linq.Expressions;

namespace CYMENEX.XtraEditors.Popup
{
    public class LookUpCustomDrawCellArgs : LookUpCustomDrawArgs
    {
        private LookUpRowInfo rowInfo;
        private readonly LookUpColumnHeaderObjectInfoArgs header;

        private Rectangle bounds, content;

        private Image img;
        private SvgImage svgImg;
        internal LookUpCustomDrawCellArgs(GraphicsCache cache,
            LookUpRowInfo rowInfo, LookUpColumnHeaderObjectInfoArgs header)
            : base(cache)
        {
            this.Appearance = new FrozenAppearance();
            this.rowInfo = rowInfo;
            this.header = header;
            // Example: header Left 10 and Width 80 with row Top 40 and Height 20 give bounds (10,
            // 40, 80, 20).
            this.bounds = new Rectangle(header.Bounds.Left, rowInfo.Bounds.Top, header.Bounds.Width, rowInfo.Bounds.Height);
            // Content equals bounds until SetContentMargin or UpdateCellImageRect narrows it.
            this.content = bounds;
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public LookUpRowInfo RowInfo { get { return rowInfo; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public LookUpColumnHeaderObjectInfoArgs Header { get { return header; } }
        public override Rectangle Bounds { get { return bounds; } }

        public Rectangle Content { get { return content; } }
        public int RowIndex { get { return rowInfo.RowIndex; } }
        public object Row { get { return rowInfo.GetRow(); } }
        public object RowKey { get { return rowInfo.GetRowKeyValue(); } }
        public LookUpColumnInfo Column { get { return header.Column; } }

        internal void SetContentMargin(Padding contentMargin)
        {
            // Horizontal is Left plus Right. Example: margins Left 2, Right 3, Top 1, Bottom 1 on
            // (10, 40, 80, 20) give (12, 41, 75, 18). Nothing is clamped, so margins wider than
            // the cell give a negative size.
            content = new Rectangle(bounds.Left + contentMargin.Left, bounds.Top + contentMargin.Top,
                bounds.Width - contentMargin.Horizontal, bounds.Height - contentMargin.Vertical);
        }

        public AppearanceObject Appearance { get; private set; }
        public bool IsRowSelected { get; internal set; }
        public CheckState RowCheckState { get; internal set; }
        public bool IsSearchColumn { get; internal set; }

        public DisplayTextHighlightRangeArgs MatchedRanges { get; internal set; }
        public bool HasMatchedRanges
        {
            // True only for non-null, non-empty args that hold at least one range.
            get { return MatchedRanges != null && !MatchedRanges.IsEmpty && MatchedRanges.Ranges.Count > 0; }
        }

        public bool IsCheckBoxCell { get { return header.Column.IsCheckBoxColumn; } }
        public bool IsImageCell { get { return header.Column.IsImageColumn; } }
        public bool IsSvgImageCell { get { return header.Column.IsSvgImageColumn; } }
        public string DisplayText { get; set; }
        public Image Image
        {
            get
            {
                // An explicitly set image wins. If the field has no entry, TryGetValue leaves img
                // null, so the lookup repeats on every read.
                if (img == null)
                    rowInfo.RecordImages.TryGetValue(header.Column.FieldName, out img);
                return img;
            }
            set { img = value; }
        }
        public SvgImage SvgImage
        {
            get
            {
                if (svgImg == null)
                    rowInfo.RecordSvgImages.TryGetValue(header.Column.FieldName, out svgImg);
                return svgImg;
            }
            set { svgImg = value; }
        }
        public Size SvgImageSize { get; set; }
        internal void SetDefaultSvgImageSize(Size defaultSvgImgSize)
        {
            SvgImageSize = defaultSvgImgSize;
        }

        Rectangle? cellImageRect;
        public Rectangle CellImageRect
        {
            get
            {
                // Computed once and then cached. A bitmap image takes priority over an SVG image,
                // and a cell with neither gets Rectangle.Empty.
                if (!this.cellImageRect.HasValue)
                {
                    if (Image == null)
                    {
                        if (SvgImage == null)
                            this.cellImageRect = Rectangle.Empty;
                        else
                            this.cellImageRect = CalcImageRect(SvgImageSize);
                    }
                    else
                        this.cellImageRect = CalcImageRect(Image.Size);
                }
                return this.cellImageRect.Value;
            }
        }
        Rectangle CalcImageRect(Size imgSize)
        {
            // Clamps the image to the content. Example: a 32x32 image in 24x18 content is shown at
            // 24x18, vertically centred. Near alignment puts it at the left, Far at the right, and
            // anything else centres it.
            Size imgDisplaySize = new Size(Math.Min(content.Width, imgSize.Width), Math.Min(content.Height, imgSize.Height));
            HorzAlignment align = Column.Alignment;
            ContentAlignment contentAlign = ContentAlignment.MiddleCenter;
            if (align == HorzAlignment.Near)
                contentAlign = ContentAlignment.MiddleLeft;
            if (align == HorzAlignment.Far)
                contentAlign = ContentAlignment.MiddleRight;

            return PlacementHelper.Arrange(imgDisplaySize, content, contentAlign);
        }

        /// <summary>
        /// Splits content into an image slot (image width plus indent) and a text slot (the
        /// remaining width). Example: content width 100, image width 16 and indent 4 give a 20-wide
        /// slot and 80 for text. The image sits at the leading edge (the right in RTL) and the text
        /// at the other edge; Far alignment swaps them.
        /// </summary>
        protected internal void UpdateCellImageRect(RepositoryItemLookUpEdit lookup, int indent, bool isRTL)
        {
            HorzAlignment alignment;
            Size imgSize = lookup.GetDataImagesLookupImageSize(out alignment);
            // An empty image size leaves content and the cached image rectangle untouched.
            if (!imgSize.IsEmpty)
            {
                Size imgDisplaySize = new Size(imgSize.Width + indent, imgSize.Height);
                Size textDisplaySize = new Size(content.Width - imgDisplaySize.Width, content.Height);

                ContentAlignment imgContentAlign = isRTL ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                ContentAlignment textContentAlign = isRTL ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleRight;
                if (alignment == HorzAlignment.Far)
                {
                    imgContentAlign = isRTL ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleRight;
                    textContentAlign = isRTL ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                }
                this.cellImageRect = PlacementHelper.Arrange(imgDisplaySize, content, imgContentAlign);
                // The image is then aligned inside its slot the same way, so the indent stays on
                // the text side.
                this.cellImageRect = PlacementHelper.Arrange(imgSize, this.cellImageRect.Value, imgContentAlign);
                content = PlacementHelper.Arrange(textDisplaySize, content, textContentAlign);
            }
        }

        public void DrawHtmlText(string htmlText)
        {
            // Lays out the text in Content using the view's default text options and link color.
            StringInfo htmlInfo = StringPainter.Default.Calculate(Cache, Appearance, this.ViewInfo.DefaultTextOptions,
                this.ViewInfo.LinkColor, htmlText, Content, this.ViewInfo);
            if (HasMatchedRanges)
            {
                AppearanceDefault color = LookAndFeelHelper.GetHighlightSearchAppearance(this.ViewInfo.LookAndFeel, false);
                // Plain text without markup is drawn in one multi-color call, and the method
                // returns early. Otherwise the highlight colors are applied to the laid-out string
                // before the shared draw call below.
                if (htmlInfo.SimpleString)
                {
                    StringFormat sf = Appearance.GetStringFormat(this.ViewInfo.DefaultTextOptions);
                    Cache.Paint.DrawMultiColorString(Cache, Content, htmlText, MatchedRanges, Appearance, sf,
                        color.ForeColor, color.BackColor, false);
                    return;
                }
                else
                {
                    StringPainter.Default.ApplyMatch(htmlInfo, MatchedRanges.Ranges, color.BackColor, color.ForeColor);
                }
            }
            StringPainter.Default.DrawString(this.Cache, htmlInfo);
        }
    }
}
