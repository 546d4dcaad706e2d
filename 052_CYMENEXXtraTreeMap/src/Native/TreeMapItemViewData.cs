/*
 * View data for a tree map node. It takes the rectangle from the layout algorithm through
 * ITreeMapItemLayout and turns it into pixel bounds, a header strip for groups, an area for
 * children, an optional border and a label rectangle. SetLeafStyle or SetGroupStyle must run
 * before CalculateElementsLayout, because padding, font, ShowLabel and border visibility all feed
 * the geometry. Selection state and children come from the base class, with children held in a
 * ViewDataCollection that propagates selection upward.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Native;
using CYMENEX.Utils;
using CYMENEX.Drawing;
using CYMENEX.TreeMap.Renderers;
using System;

namespace CYMENEX.XtraTreeMap.Native
{
    public class TreeMapItemViewData : HierarchicalItemViewDataBase, ITreeMapItemLayout
    {
        public const float DefaultStrokeSize = 2.8f;
        /// <summary>
        /// Chooses between the top-level group style values and the SubGroup variants in
        /// SetGroupStyle.
        /// </summary>
        private readonly bool isRootItem;

        private Rectangle headerBounds;
        private Rectangle boundsForChildren;
        private Rectangle roundedBounds;
        private Rectangle borderBounds;
        private TreeMapRect bounds;

        private TreeMapPadding borderThickness = new TreeMapPadding(1);
        private TreeMapPadding padding = new TreeMapPadding(4);
        private TreeMapPadding headerPadding = new TreeMapPadding(4);
        private bool borderVisibility;

        private DXStringAlignment labelAlignment;
        private DXStringAlignment labelVerticalAlignment;

        internal Rectangle HeaderBounds => headerBounds;
        public new ViewDataCollection Children => (ViewDataCollection)base.Children;
        public Rectangle BoundsForChildren => boundsForChildren;
        public Rectangle RoundedBounds => roundedBounds;
        public bool BorderVisibility => borderVisibility;

        public bool CanRenderLabel
        {
            get
            {
                if (LabelBounds.Width == 0 || LabelBounds.Height == 0 || string.IsNullOrWhiteSpace(Label)) return false;
                // A group label must fit inside the rounded bounds with its header padding: a
                // 60×15 label with 4 on every side needs at least 68×23; a leaf label only needs
                // non-empty bounds and non-blank text.
                return IsGroup ? LabelBounds.Width + headerPadding.Left + headerPadding.Right <= roundedBounds.Width &&
                                 LabelBounds.Height + headerPadding.Top + headerPadding.Bottom <= roundedBounds.Height :
                                 true;
            }
        }
        public TreeMapPadding BorderThickness => borderThickness;
        public TreeMapPadding Padding => padding;
        public DXStringAlignment LabelAlignment => labelAlignment;
        public DXStringAlignment LabelVerticalAlignment => labelVerticalAlignment;
        public TreeMapPadding HeaderPadding => headerPadding;

        public TreeMapItemViewData(ITreeMapItem item, bool isRootItem)
            : base(item)
        {
            this.isRootItem = isRootItem;
        }

        protected override IEnumerable<HierarchicalItemViewDataBase> CreateChildrenCollection()
        {
            return new ViewDataCollection(this);
        }

        protected override bool HitTest(Point point, out bool isInElementDiapason)
        {
            // The out flag always equals the return value.
            return isInElementDiapason = RoundedBounds.Contains(point);
        }

        protected override Color GetLegendColor()
        {
            // A leaf shows its own fill; a group shows the fill of its child with the largest
            // value.
            return Children.Count == 0 ? ActualFill : Children.OrderByDescending(a => a.Item.Value).First().ActualFill;
        }

        #region ITreeMapItemLayout implementation

        public TreeMapRect Layout { get => bounds; set => bounds = value; }
        double ITreeMapItemLayout.Weight => Item.Value;

        #endregion

        Rectangle DecreaseRectangle(Rectangle rect, TreeMapPadding correction)
        {
            // If a 10-pixel width loses 12 of padding, the result is Rectangle.Empty rather than a
            // negative rectangle.
            int width = rect.Width - correction.Horizontal;
            int height = rect.Height - correction.Vertical;

            if (width <= 0 || height <= 0)
                return Rectangle.Empty;
            return new Rectangle(rect.X + correction.Left, rect.Y + correction.Top, width, height);
        }

        void CalculateHeaderLayout(SizeF dpiScaleFactor)
        {
            int height = 0;
            // With labels hidden the header has zero height, so group children take the whole
            // rounded area.
            if (ShowLabel)
            {
                height = MathUtils.ScaleVertically(dpiScaleFactor, HeaderPadding.Vertical);
                if (!string.IsNullOrEmpty(Label))
                {
                    // Text height is added only for a non-empty label, so an empty label still
                    // reserves the header padding.
                    height += TextMeasurer.Default.ScaleFont(DXFont).Height;
                }
            }
            headerBounds = new Rectangle(RoundedBounds.X, RoundedBounds.Y, RoundedBounds.Width, height);
        }
        void CalculateLabelBounds(SizeF dpiScaleFactor)
        {
            if (!ShowLabel)
            {
                LabelBounds = Rectangle.Empty;
                return;
            }
            if (IsGroup)
            {
                Rectangle correctLebelsBounds = DecreaseRectangle(headerBounds, MathUtils.ScalePadding(dpiScaleFactor, HeaderPadding));
                // Group labels sit inside the header less its scaled padding.
                LabelBounds = TextPaintHelper.CorrectLabelBounds(correctLebelsBounds, DXFont);
                return;
            }
            Rectangle correctLeafBounds = DecreaseRectangle(roundedBounds, MathUtils.ScalePadding(dpiScaleFactor, Padding));
            // A leaf area narrower than one symbol clears the label bounds, which makes
            // CanRenderLabel false.
            if (correctLeafBounds.Width < TextMeasurer.Default.GetSymbolWidth(DXFont, labelAlignment, labelVerticalAlignment))
            {
                correctLeafBounds = Rectangle.Empty;
            }
            LabelBounds = correctLeafBounds;
        }
        private void RoundLayout(RectangleF availableSize)
        {
            roundedBounds = TreeMapLayoutHelper.RoundChildLayoutInternal(bounds, availableSize);
        }
        void SetGroupBorderVisibility(DefaultBoolean borderVisible, TreeMapItemGroupStyle style)
        {
            bool value = borderVisible == DefaultBoolean.Default ? style.BorderVisible : borderVisible == DefaultBoolean.True;
            // Borders apply only to groups whose source children include another group; a group of
            // leaves never gets one.
            borderVisibility = value && IsChildrenContainsGroup();
        }
        bool IsChildrenContainsGroup()
        {
            foreach (var item in Item.Children)
            {
                if (TreeMapItemHelper.IsGroupItem(item))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the offset onto the stored layout, so each call shifts it again.
        /// </summary>
        void CorrectBounds(PointF offset)
        {
            bounds.X += offset.X;
            bounds.Y += offset.Y;
        }
        void SetLeafBorderVisibility(DefaultBoolean leafBorderVisible, TreeMapItemLeafStyle style)
        {
            if (leafBorderVisible == DefaultBoolean.Default)
            {
                borderVisibility = style.BorderVisible;
                return;
            }
            borderVisibility = leafBorderVisible == DefaultBoolean.True;
        }

        void SetStyle(TreeMapItemLeafStyle style)
        {
            // Shared by the leaf and group paths; it clears StateChanged, so restyling discards
            // pending highlight or selection changes.
            StateChanged = false;
            labelVerticalAlignment = style.LabelVerticalAlignment;
            GlowTextColor = style.TextGlowColor;
            padding = style.Padding;
            labelAlignment = style.LabelAlignment;
            ShowLabel = style.ShowLabel;
            BorderBrightnessCoeff = style.BorderBrightnessCoeff;
        }

        public void SetLeafStyle(ITreeMapAppearanceProvider appearanceProvider, TreeMapItemLeafStyle style)
        {
            SetStyle(style);
            SetLeafBorderVisibility(appearanceProvider.LeafBorderVisible, style);

            Fill = style.Fill;
            TextColor = style.TextColor;
            DXFont = style.DXFont;
            padding = style.Padding;
            BorderColor = style.BorderColor;
        }
        public void SetGroupStyle(ITreeMapAppearanceProvider appearanceProvider, TreeMapItemGroupStyle style)
        {
            SetStyle(style);
            SetGroupBorderVisibility(appearanceProvider.GroupBorderVisible, style);

            Fill = isRootItem ? style.Fill : style.SubGroupFill;
            BorderColor = isRootItem ? style.BorderColor : style.SubGroupBorderColor;
            headerPadding = isRootItem ? style.HeaderPadding : style.SubGroupHeaderPadding;
            TextColor = isRootItem ? style.TextColor : style.SubGroupTextColor;
            DXFont = isRootItem ? style.DXFont : style.DXSubGroupFont;
        }

        public Rectangle GetBorderBounds()
        {
            // Leaves use their rounded bounds; for groups, borderBounds is assigned only when a
            // border is visible and there is room below the header.
            if (!IsGroup)
                return roundedBounds;
            return borderBounds;
        }
        void CalculateGroupItemBounds(SizeF dpiScaleFactor)
        {
            // For a 100-pixel-tall item with a 22-pixel header, children get 78 pixels starting at
            // the header's bottom edge.
            int childrenBoundsHeight = RoundedBounds.Height - headerBounds.Height;
            if (childrenBoundsHeight > 0)
            {
                Rectangle rectForChildren = new Rectangle(RoundedBounds.X, headerBounds.Bottom, RoundedBounds.Width, childrenBoundsHeight);
                if (borderVisibility)
                {
                    // With a border, padding is removed first to place the border, and then the
                    // border thickness is removed to leave the children's area.
                    borderBounds = DecreaseRectangle(rectForChildren, MathUtils.ScalePadding(dpiScaleFactor, Padding));
                    boundsForChildren = DecreaseRectangle(borderBounds, MathUtils.ScalePadding(dpiScaleFactor, borderThickness));
                }
                else
                    boundsForChildren = DecreaseRectangle(rectForChildren, MathUtils.ScalePadding(dpiScaleFactor, Padding));
            }
            else
                boundsForChildren = Rectangle.Empty;
        }
        public void CalculateElementsLayout(RectangleF bounds, SizeF dpiScaleFactor)
        {
            CorrectBounds(bounds.Location);
            // Order matters: the header is built from the rounded bounds, the children area is
            // placed below the header, and group labels read the header, so each step needs the
            // one before it.
            RoundLayout(bounds);

            if (IsGroup)
            {
                CalculateHeaderLayout(dpiScaleFactor);
                CalculateGroupItemBounds(dpiScaleFactor);
            }

            CalculateLabelBounds(dpiScaleFactor);
        }

        public Color ApplyTransparency(BaseRenderStrategy renderStrategy, Color hatchColor)
        {
            // An explicit Fill is returned as is; only an empty Fill derives a color from
            // ActualFill through the render strategy.
            return Fill.IsEmpty ? renderStrategy.GetColorWithTransparency(ActualFill, hatchColor) : Fill;
        }
    }
}
