/*
 * Builds the laid-out view of a color-list legend. Each legend item becomes a LegendItemViewData
 * with a square marker and measured text. Separate calculators group the items and set their
 * offsets, and the resulting grid size decides whether the legend fits at all.
 * ColorListLegendViewData.Create is the entry point and returns null when there is nothing to show
 * or no room for it. LegendViewDataBase places the inner rectangle within the available bounds by
 * the legend's alignments. At render time it draws the background, border, optional title and
 * every group relative to that position.
 */
using CYMENEX.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Data.Filtering;
using CYMENEX.Drawing;

namespace CYMENEX.XtraTreeMap.Native
{
	/// <summary>
	/// Item data read by the marker code: a Colors array with exactly two entries yields a vertical
	/// gradient, and any other non-empty array uses only its first color.
	/// </summary>
	public class LegendItem : CYMENEX.TreeMap.ILegendItem
	{
		public string Text { get; set; }
		public System.Drawing.Color[] Colors { get; set; }
	}

	public class LegendItemViewData : ViewDataBase
	{
		/// <summary>
		/// Marker side in unscaled units; the constructor scales it horizontally by the DPI factor
		/// and uses the result for both width and height, so the marker stays square.
		/// </summary>
		const int MarkerSize = 12;
		readonly LegendItem item;
		readonly Color textColor;
		readonly LegendBase legend;

		Size markerSize;
		SizeF textSize;

		internal int RightIndent { get; set; }
		public Size Size { get; }

		public LegendItemViewData(LegendBase legend, CYMENEX.TreeMap.ILegendItem item, IAppearanceProvider appearanceProvider)
		{
			this.legend = legend;
			// The interface item is cast to LegendItem, so any other non-null ILegendItem
			// implementation throws InvalidCastException here.
			this.item = (LegendItem)item;
			this.textSize = TextMeasurer.Default.MeasureString(item.Text, legend.DXFont);
			int scaledMarkerSize = MathUtils.ScaleHorizontally(appearanceProvider.DpiScaleFactor, MarkerSize);
			this.markerSize = new Size(scaledMarkerSize, scaledMarkerSize);
			textColor = legend.TextColor.IsEmpty ? appearanceProvider.TextColor : legend.TextColor;
			// Width is marker plus scaled text offset plus text width, and height is the taller of
			// marker and text; ToSize truncates fractions. Example: at scale 1 with marker 12,
			// offset 4 and text 50.6x15.2, the size is 66x15.
			this.Size = new SizeF(
				scaledMarkerSize + MathUtils.ScaleHorizontally(appearanceProvider.DpiScaleFactor, legend.TextOffset) + textSize.Width,
				Math.Max(scaledMarkerSize, textSize.Height)
			).ToSize();
			// Bounds start at the origin; the offset calculators later re-arrange each item at its
			// position inside the grid.
			Arrange(new Rectangle(Point.Empty, Size));
		}

		/// <summary>
		/// A null or empty Colors array gives a transparent fill, so the marker area is still
		/// filled but shows nothing.
		/// </summary>
		protected internal DXBrush CreateMarkerBrush(Rectangle markerRect)
		{
			if (item.Colors == null || item.Colors.Length == 0)
				return new DXSolidBrush(System.Drawing.Color.Transparent);
			if (item.Colors.Length == 2)
				return new DXLinearGradientBrush(markerRect, item.Colors[0], item.Colors[1], DXLinearGradientMode.Vertical);
			return new DXSolidBrush(item.Colors[0]);
		}
		public void Render(IRenderer renderer, Point location)
		{
			// The incoming location is the legend's content origin; adding Bounds.Location turns
			// the item's grid-relative position into absolute coordinates.
			location.Offset(Bounds.Location);
			// Marker and text are both centered on the item's vertical midline y, so the shorter
			// of the two gets equal space above and below.
			float y = location.Y + Size.Height * 0.5f;
			Rectangle markerRect = new Rectangle(location.X, (int)(y - markerSize.Height * 0.5f), markerSize.Width, markerSize.Height);
			renderer.SetSmoothingMode(DXSmoothingMode.AntiAlias);
			// The brush is disposed right after the fill, and smoothing is restored before the
			// text is drawn.
			using (DXBrush markerBrush = CreateMarkerBrush(markerRect))
				renderer.FillRectangle(markerRect, markerBrush);
			renderer.RestoreSmoothingMode();
			renderer.DrawBoundedText(item.Text, legend.DXFont, textColor,
			   new RectangleF(location.X + markerSize.Width + legend.TextOffset, y - textSize.Height * 0.5f, textSize.Width, textSize.Height),
			   DXStringAlignment.Near, DXStringAlignment.Near, DXTextRenderingHint.ClearTypeGridFit);
		}
		/// <summary>
		/// Draws with no extra origin, so the item appears at its own Bounds.
		/// </summary>
		public override void Render(IRenderer renderer)
		{
			Render(renderer, Point.Empty);
		}
	}

    #region LegendViewDataBase
    /// <summary>
    /// Holds the placed legend rectangle; the constructor computes the position at once, so Bounds
    /// and OuterSize are set when construction ends.
    /// </summary>
    public abstract class LegendViewDataBase : ViewDataBase
    {
        readonly LegendItemGroup[] itemGroups;
        protected IAppearanceProvider AppearanceProvider { get; }
        internal LegendTitleViewData TitleViewData { get; }
        internal Size OuterSize { get; private set; }
        public LegendBase Legend { get; }

        protected LegendViewDataBase(LegendBase legend, LegendItemGroup[] itemGroups, LegendTitleViewData titleViewData, IAppearanceProvider appearanceProvider, Rectangle availableBounds, Size innerSize)
        {
            this.Legend = legend;
            this.TitleViewData = titleViewData;
            this.AppearanceProvider = appearanceProvider;
            this.itemGroups = itemGroups;
            CalculateViewParams(availableBounds, innerSize, appearanceProvider.DpiScaleFactor);
        }
        /// <summary>
        /// The outer size is the inner size grown by the scaled margins. The outer box is aligned
        /// within availableBounds, and the inner box is arranged inset by the left and top margins.
        /// Example: inner 100x40, margins 5 on every side, Right alignment in bounds at x 0 with
        /// width 300 gives outer 110x50, x 190 and an inner left edge of 195.
        /// </summary>
        void CalculateViewParams(Rectangle availableBounds, Size innerSize, SizeF scaleFactor)
        {
            var scaledPadding = MathUtils.ScalePadding(scaleFactor, Legend.Margins);
            var outerSize = new Size(innerSize.Width + scaledPadding.Horizontal, innerSize.Height + scaledPadding.Vertical);
            int x = AlignRectangleX(availableBounds, outerSize, Legend.HorizontalAlignment);
            int y = AlignRectangleY(availableBounds, outerSize, Legend.VerticalAlignment);
            OuterSize = outerSize;
            Arrange(new Rectangle(new Point(x + scaledPadding.Left, y + scaledPadding.Top), innerSize));
        }
        /// <summary>
        /// Left and LeftOutside use the left edge, and Center splits the leftover width with
        /// integer division. Any other value aligns to the right edge.
        /// </summary>
        int AlignRectangleX(Rectangle outerRect, Size innerRectSize, LegendHorizontalAlignment alignment)
        {
            switch (alignment)
            {
                case LegendHorizontalAlignment.LeftOutside:
                case LegendHorizontalAlignment.Left:
                    return outerRect.Left;
                case LegendHorizontalAlignment.Center:
                    return outerRect.Left + (outerRect.Width - innerRectSize.Width) / 2;
                default:
                    return outerRect.Right - innerRectSize.Width;
            }
        }
        /// <summary>
        /// Center splits the leftover height with integer division, and Bottom and BottomOutside
        /// align to the bottom edge. Any other value aligns to the top.
        /// </summary>
        int AlignRectangleY(Rectangle outerRect, Size innerRectSize, LegendVerticalAlignment alignment)
        {
            switch (alignment)
            {
                case LegendVerticalAlignment.Center:
                    return outerRect.Top + (outerRect.Height - innerRectSize.Height) / 2;
                case LegendVerticalAlignment.Bottom:
                case LegendVerticalAlignment.BottomOutside:
                    return outerRect.Bottom - innerRectSize.Height;
                default:
                    return outerRect.Top;
            }
        }

        /// <summary>
        /// Repositions the already sized legend against new bounds and keeps Bounds.Size. For
        /// alignment values not listed in a switch, x or y stays at its current value.
        /// verticalOffset moves the box away from its anchor edge, and bottomCorrection is added
        /// only for BottomOutside.
        /// </summary>
        public void UpdateLocationAfterBoundsCorrection(Rectangle availableBounds, int verticalOffset, int bottomCorrection)
        {
            var margins = Legend.Margins;
            int x = Bounds.X;
            switch (Legend.HorizontalAlignment)
            {
                case LegendHorizontalAlignment.Left:
                    x = availableBounds.Left + margins.Left;
                    break;
                case LegendHorizontalAlignment.Right:
                    x = availableBounds.Right - Bounds.Width - margins.Left;
                    break;
                case LegendHorizontalAlignment.RightOutside:
                    x = availableBounds.Right + margins.Left;
                    break;
                case LegendHorizontalAlignment.Center:
                    // Example: bounds at x 0 with width 300, legend width 100 and left margin 5
                    // give x = 150 - 50 + 5 = 105.
                    x = availableBounds.X + availableBounds.Width / 2 - Bounds.Width / 2 + margins.Left;
                    break;
            }
            int y = Bounds.Y;
            switch (Legend.VerticalAlignment)
            {
                case LegendVerticalAlignment.TopOutside:
                    // TopOutside shifts from the current Y rather than from availableBounds.
                    y = Bounds.Location.Y + verticalOffset;
                    break;
                case LegendVerticalAlignment.Top:
                    y = availableBounds.Top + verticalOffset + margins.Top;
                    break;
                case LegendVerticalAlignment.Bottom:
                    y = availableBounds.Bottom - verticalOffset - Bounds.Height - margins.Top;
                    break;
                case LegendVerticalAlignment.BottomOutside:
                    y = availableBounds.Bottom + bottomCorrection - verticalOffset - Bounds.Height - margins.Top;
                    break;
                case LegendVerticalAlignment.Center:
                    y = availableBounds.Y + availableBounds.Height / 2 - Bounds.Height / 2 + verticalOffset + margins.Top;
                    break;
            }
            Arrange(new Rectangle(new Point(x, y), Bounds.Size));
        }
        /// <summary>
        /// Background and border fall back to the appearance provider's overlay colors when the
        /// legend's own colors are empty. Content starts at Bounds inset by Padding. When a title
        /// exists, the groups move down by its height plus the top padding a second time.
        /// </summary>
        public override void Render(IRenderer renderer)
        {
            renderer.SetSmoothingMode(DXSmoothingMode.AntiAlias);
            renderer.FillRectangle(Bounds, Legend.BackColor.IsEmpty ? AppearanceProvider.OverlayFillColor : Legend.BackColor);
            renderer.DrawRectangle(Bounds, Legend.BorderColor.IsEmpty ? AppearanceProvider.OverlayBorderColor : Legend.BorderColor, Legend.BorderWidth);
            renderer.RestoreSmoothingMode();
            Point location = Bounds.Location;
            TreeMapPadding borders = Legend.Padding;
            location.Offset(borders.Left, borders.Top);
            if (TitleViewData != null)
            {
                TitleViewData.Render(renderer);
                location.Offset(0, (int)TitleViewData.Size.Height + borders.Top);
            }
            foreach (var itemsGroup in itemGroups)
                itemsGroup.Render(renderer, location);
        }
        /// <summary>
        /// Re-arranging the legend also moves the title, placing it at the top padding below the
        /// legend's top edge.
        /// </summary>
        public override void Arrange(Rectangle bounds)
        {
            base.Arrange(bounds);
            TitleViewData?.Arrange(new Rectangle(bounds.X, bounds.Y + Legend.Padding.Top, bounds.Width, bounds.Height));
        }
    }
    #endregion

    #region ColorListLegendViewData
    public class ColorListLegendViewData : LegendViewDataBase
    {

        public ColorListLegendViewData(LegendBase legend, LegendItemGroup[] itemGroups, IAppearanceProvider appearanceProvider, LegendTitleViewData titleViewData, Rectangle availableBounds, Size innerSize) : base(legend, itemGroups, titleViewData, appearanceProvider, availableBounds, innerSize)
        {
        }

		/// <summary>
		/// Returns null in three cases: the item list is empty, the space left after subtracting
		/// twice the scaled border width and the scaled margins is not a valid size, or the
		/// computed grid exceeds that space. Example: bounds 400x300, border 1 at scale 1 and
		/// margins of 10 on each side leave a 378x278 maximum.
		/// </summary>
		public static LegendViewDataBase Create(LegendBase legend, IList<CYMENEX.TreeMap.ILegendItem> legendItems, IAppearanceProvider appearanceProvider, Rectangle arrangeBounds)
		{
			if (legendItems.Count == 0)
				return null;

			int scaledBoundsEffectiveBorderWidth = MathUtils.ScaleHorizontally(appearanceProvider.DpiScaleFactor, legend.BorderWidth * 2);
			var scaledMargins = MathUtils.ScalePadding(appearanceProvider.DpiScaleFactor, legend.Margins);
			
			int desiredLegendWidth = 
				arrangeBounds.Width - scaledBoundsEffectiveBorderWidth - scaledMargins.Horizontal;
			int desiredLegendHeight =
				arrangeBounds.Height - scaledBoundsEffectiveBorderWidth - scaledMargins.Vertical;

			var maxLegendSize = new Size(desiredLegendWidth, desiredLegendHeight);

			if (!TreeMapUtils.IsValidSize(maxLegendSize))
				return null;
			var itemsData = new List<LegendItemViewData>(legendItems.Count);
			foreach (var item in legendItems)
				itemsData.Add(new LegendItemViewData(legend, item, appearanceProvider));
			var calculatedGridSize = CalculateViewDataParams(appearanceProvider, legend, maxLegendSize, itemsData, out var titleData, out var groups);
			
			// CalculateViewDataParams can leave groups null; substituting an empty array keeps the
			// render loop from meeting null.
			groups = groups ?? EmptyArray<LegendItemGroup>.Instance;
			if (!TreeMapUtils.IsValidSize(calculatedGridSize) || maxLegendSize.Width < calculatedGridSize.Width || maxLegendSize.Height < calculatedGridSize.Height)
				return null;
			// arrangeBounds, not the reduced maximum, is what the base class aligns the legend
			// against.
			return new ColorListLegendViewData(legend, groups, appearanceProvider, titleData, arrangeBounds, calculatedGridSize);
		}
		/// <summary>
		/// A hidden title yields null view data and Size.Empty. A visible title is measured against
		/// the given width, which matters when it wraps.
		/// </summary>
		static Size CalculateTitleData(LegendTitle title, IAppearanceProvider appearanceProvider, int availableWidth, out LegendTitleViewData titleViewData)
		{
			titleViewData = title.Visible ? new LegendTitleViewData(title, appearanceProvider, availableWidth) : null;
			return titleViewData?.Size.ToSize() ?? Size.Empty;
		}
		/// <summary>
		/// Order matters: items are first grouped to fit availableSize, then offsets and right
		/// indents are set on the groups, and only then is the total size measured from them.
		/// </summary>
		static Size CalculateGroups(LegendBase legend, List<LegendItemViewData> itemsData, Size availableSize, out LegendItemGroup [] groups) 
		{
			groups = LegendItemGroupingAlgorithm.Calculate(legend, itemsData, availableSize);
			LegendItemsOffsetCalculator.Calculate(legend, groups);
			return LegendSizeCalculator.Calculate(legend, groups);
		}
		/// <summary>
		/// Runs at most two passes. The title is measured against the full maximum width less
		/// padding, and the groups get the height left beneath it. If the groups come out narrower
		/// than a visible wrapping title, the second pass re-measures the title at the groups'
		/// width. It recomputes the groups only when the title's size changed.
		/// </summary>
		static Size CalculateViewDataParams(IAppearanceProvider appearanceProvider, LegendBase legend, Size maxLegendSize, List<LegendItemViewData> itemsData, out LegendTitleViewData titleViewData, out LegendItemGroup[] groups) 
		{
			titleViewData = null;
			groups = null;
			var scaledPadding = MathUtils.ScalePadding(appearanceProvider.DpiScaleFactor, legend.Padding);
			int horizontalPadding = scaledPadding.Horizontal;
			Size outerSize = maxLegendSize; 
			bool calculateTitleSizeRequired = true, calculateGroupsRequired = false;
			Size titleSize = Size.Empty;
			for (int i = 0; i < 2; i++)
			{
				if (calculateTitleSizeRequired)
				{
					var newTitleSize = CalculateTitleData(legend.Title, appearanceProvider, outerSize.Width - horizontalPadding, out titleViewData);
					calculateGroupsRequired = newTitleSize != titleSize || groups == null;
					calculateTitleSizeRequired = false;
					titleSize = newTitleSize;
				}
				if(calculateGroupsRequired)
				{
					var newOuterSize = CalculateGroups(legend, itemsData, new Size(maxLegendSize.Width, maxLegendSize.Height - titleSize.Height), out groups);
					calculateTitleSizeRequired = newOuterSize.Width < titleSize.Width && legend.Title.Visible && legend.Title.WordWrap;
					calculateGroupsRequired = false;
					outerSize = newOuterSize;
				}
				if( !(calculateTitleSizeRequired || calculateGroupsRequired) )
					break;
			}
			// A final title measure against the settled grid width. The legend widens to at least
			// the title plus horizontal padding and grows by the title height and top padding.
			// Example: grid 120x60, title 140x20 and padding 4 on each side give 148x84.
			if (titleViewData != null)
			{
				titleSize = CalculateTitleData(legend.Title, appearanceProvider, outerSize.Width - horizontalPadding, out titleViewData);
				int titleWidth = titleSize.Width + horizontalPadding;
				outerSize = new Size(Math.Max(outerSize.Width, titleWidth), outerSize.Height + titleSize.Height + scaledPadding.Top);
			}
			return outerSize;
		}
	}
	#endregion
}
