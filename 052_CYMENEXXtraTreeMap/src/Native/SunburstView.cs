/*
 * Builds, lays out and paints a sunburst chart. UpdateItems turns the source hierarchy into nested
 * SunburstItemViewData rings, recording the deepest level and the total value. CalculateLayoutCore
 * then uses those to size the rings and assign each node its start and sweep angles.
 * ApplyAppearance styles the center label and every node and recomputes labels, and RenderContent
 * paints the center label and then every node, parents before children. Highlighted and selected
 * nodes are repainted with hatching in a separate pass, and maxGroupLevel is shared with ring
 * sizing and colorizing, so UpdateItems must run before layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Native;
using CYMENEX.Drawing;

namespace CYMENEX.XtraTreeMap.Native
{
    public class SunburstView : ControlViewBase, ISunBurstView, IHierarchicalView, ICenterLabelPatternValueHolder
    {
        const string EmptySunburstMessage = "There is no data to display in a sunburst.\nSpecify a new data adapter or make sure\nthat the data adapter is configured correctly,\nand data is loaded.";
        /// <summary>
        /// Degrees in a full circle; used as the sweep of the whole chart and as the modulus for
        /// angles.
        /// </summary>
        const int DoublePi = 360; 
        const int StartNestingIndex = 1;

        readonly SunburstCenterLabelViewData centerLabelViewData;
        readonly SunburstViewDataCollection itemsViewData;
        readonly ISunburstAppearanceProvider appearance;

        Point center;
        double totalValue;
        float groupWidth;
        /// <summary>
        /// Deepest nesting level actually filled, starting at 1; it divides the ring area in
        /// CalculateLayoutCore, so it must stay at least 1.
        /// </summary>
        int maxGroupLevel = StartNestingIndex;

        bool CanRenderCenterLabel => appearance.ShowCenterLabel && centerLabelViewData.CanRender;
        bool IsClockwiseDirection => appearance.SweepDirection == SunburstSweepDirection.Clockwise;
        protected override string EmptyDataMessage => EmptySunburstMessage;
        protected override IAppearanceProvider AppearanceProvider => appearance;
        internal SunburstCenterLabelViewData CenterLabelViewData => centerLabelViewData;
        protected override IEnumerable<IInteractiveElement> InteractiveItems => itemsViewData;
        protected override IEnumerable<IHitTestableElement> HitTestableItems
        {
            get
            {
                // The center label is yielded before any top-level node, so it comes first when
                // these elements are tested in order.
                yield return centerLabelViewData;
                foreach (SunburstItemViewData sunburstElementViewData in itemsViewData)
                {
                    yield return sunburstElementViewData;
                }
            }
        }
        public SunburstViewDataCollection Items => itemsViewData;

        public SunburstView(IRenderer renderer, ISunburstAppearanceProvider appearance)
            : base(renderer)
        {
            this.appearance = appearance;
            itemsViewData = new SunburstViewDataCollection(null);
            centerLabelViewData = new SunburstCenterLabelViewData(appearance);
        }

        #region Calculation

        double ICenterLabelPatternValueHolder.TotalValue => totalValue;

        #endregion
        #region Render

        void RenderItems(SunburstViewDataCollection items, RectangleF bounds)
        {
            foreach (SunburstItemViewData item in items)
            {
                // Parents are drawn before their children, so each child's outline is painted over
                // its parent's ring.
                RenderItem(item, false);
                if (item.IsGroup)
                    RenderItems(item.Children, bounds);
            }
        }

        void RenderItem(SunburstItemViewData item, bool useHighlighting)
        {
            if (!item.CanRender)
                return;
            DXGraphicsPath path = GetPath(item);

            // In highlighting mode only selected or highlighted items are filled, and selection
            // takes precedence over highlight.
            if (useHighlighting)
            {
                if (item.IsSelected)
                    Renderer.FillPath(path, appearance.SelectedItemHatch.HatchStyle, item.ActualFill, appearance.SelectedItemHatch.HatchColor);
                else if (item.IsHighlighted)
                    Renderer.FillPath(path, appearance.HighlightedItemHatch.HatchStyle, item.ActualFill, appearance.HighlightedItemHatch.HatchColor);
            }
            else
                Renderer.FillPath(item.ActualFill, path);

            // The pen is disposed right after the outline is drawn.
            using (DXPen borderPen = new DXPen(ObtainBorderColor(item)))
            {
                Renderer.DrawPath(borderPen, path);
            }
            if (item.CanRenderLabel)
            {
                // Labels with a non-zero angle are drawn rotated with a glow stroke; the rest go
                // through the shared horizontal label routine.
                if (item.LabelAngle != 0)
                    Renderer.DrawGlowTextRotated(item.Label, item.TextColor, item.GlowTextColor, item.DXFont, item.LabelBounds, DXStringAlignment.Center, TreeMapItemViewData.DefaultStrokeSize, item.LabelAngle);
                else
                    RenderHorizontalLabel(item, DXStringAlignment.Center, DXStringAlignment.Center, false);
            }
        }

        DXGraphicsPath GetPath(SunburstItemViewData item)
        {
            DXGraphicsPath path = new DXGraphicsPath(DXFillMode.Alternate);
            Rectangle centerRect = new Rectangle(center.X, center.Y, 0, 0);
            // Builds a square of side 2 × Radius around the center; Convert.ToInt32 rounds, so a
            // radius of 0.4 becomes 0 and yields an empty path.
            Rectangle boundsRect = Rectangle.Inflate(centerRect, Convert.ToInt32(item.Radius), Convert.ToInt32(item.Radius));

            if (boundsRect.Width <= 0 || boundsRect.Height <= 0)
                return path;
            // With a hole, the outer arc runs forward and the inner arc runs back over the same
            // sweep, and CloseFigure joins them into a ring segment; without one, a pie wedge
            // reaching the center is drawn.
            if (item.HoleRadius >= 1)
            {
                Rectangle holeRect = Rectangle.Inflate(centerRect, Convert.ToInt32(item.HoleRadius), Convert.ToInt32(item.HoleRadius));
                path.AddArc(boundsRect, item.StartAngle, item.SweepAngle);
                path.AddArc(holeRect, item.StartAngle + item.SweepAngle, -item.SweepAngle);
            }
            else
            {
                path.AddPie(boundsRect, item.StartAngle, item.SweepAngle);
            }
            path.CloseFigure();
            return path;
        }

        #endregion

        #region Appearance
        
        void ApplyItemAppearance(SunburstItemViewData itemSunburst)
        {
            SunburstItem item = itemSunburst.Item as SunburstItem;
            // The source item first merges the default and configured styles, and then the view
            // data copies the configured style.
            item?.ApplyStyle(appearance.DefaultStyleProvider.DefaultStyle, appearance.ItemStyle);
            itemSunburst.SetStyle(appearance.ItemStyle);

            // A view item whose Item is not a SunburstItem has no owner here, so the leaf text
            // pattern is used.
            InnerSunburst owner = (InnerSunburst)item?.Owner;
            ILabelFormatter formatter = owner?.LabelFormatter;
            if (formatter == null)
                itemSunburst.UpdateLabel(GetPatternParser(appearance.LeafTextPattern));
            else
            {
                itemSunburst.UpdateLabel(formatter);
            }
        }

        void FillItemsViewData(IEnumerable<IHierarchicalItem> source, SunburstViewDataCollection target, int groupLevel)
        {
            // A MaxVisibleLevel of 0 or less means no depth limit; with a limit of 2, level-3 view
            // data is never created, so level-2 nodes become leaves in the view.
            if (appearance.MaxVisibleLevel > 0 && groupLevel > appearance.MaxVisibleLevel)
                return;
            
            maxGroupLevel = Math.Max(maxGroupLevel, groupLevel);
            // Every source item must implement ISunburstItem, or the foreach cast throws.
            foreach (ISunburstItem sourceItem in source)
            {
                SunburstItemViewData viewData = new SunburstItemViewData(sourceItem);
                ApplyItemAppearance(viewData);
                // Children are filled before the parent is added, so each subtree is complete when
                // it joins the collection.
                if (((IHierarchicalItem)sourceItem).Children.Count > 0)
                    FillItemsViewData(((IHierarchicalItem)sourceItem).Children, viewData.Children, groupLevel + 1);
                target.Add(viewData);
                // Only first-level nodes feed the legend.
                if (groupLevel == StartNestingIndex)
                    ItemsForLegend.Add(viewData);
            }
            // Siblings are reordered once all of them are added, so layout and rendering walk them
            // in that order.
            target.OrderByDescending();
        }
        void ApplyAppearanceInternal(SunburstViewDataCollection items)
        {
            foreach (SunburstItemViewData sunburstElementViewData in items)
            {
                ApplyItemAppearance(sunburstElementViewData);
                if (sunburstElementViewData.IsGroup)
                    ApplyAppearanceInternal(sunburstElementViewData.Children);
            }
        }
        void RenderHighlightedItems(SunburstViewDataCollection items)
        {
            foreach (SunburstItemViewData e in items)
            {
                if (e.IsHighlighted || e.IsSelected)
                    RenderItem(e, true);
                if (e.IsGroup)
                    RenderHighlightedItems(e.Children);
            }
        }
        #endregion Appearance

        #region Layout Calculation
        void CalculateItemsLayout(SunburstViewDataCollection items, double itemsSum, double parentValue, float startAngle, float finishAngle, float holeRadius)
        {
            // A group whose children sum to zero or less keeps its children unpositioned.
            if (itemsSum <= 0) return;
            // The children share only their share of the parent's sweep; for a parent value of
            // 100, children summing to 80 and a 90° span, they get 72°, leaving 18° empty.
            double currentAngle = (finishAngle - startAngle) * Math.Min(itemsSum / parentValue, 1);
            float currentStartAngle = IsClockwiseDirection ? startAngle : 0;
            foreach (SunburstItemViewData item in items)
            {
                // Each child gets its fraction of the shared sweep; a value of 40 out of 80 over
                // 72° yields 36°.
                float angle = (float)Math.Abs(((item.Item.Value / itemsSum) * currentAngle));
                if (angle > DoublePi)
                    angle %= DoublePi;
                // Counter-clockwise layout starts at 0 and subtracts from finishAngle, so with
                // finish 90 the first 36° item starts at 54 and the next at 18, filling the span
                // from its end.
                float sa = IsClockwiseDirection ? currentStartAngle % DoublePi : (finishAngle - angle - currentStartAngle) % DoublePi;
                item.UpdateLayout(center, holeRadius, groupWidth, sa, angle, appearance.Label);
                currentStartAngle += angle;
                if (item.IsGroup)
                    CalculateItemsLayout(item.Children, item.Item.Children.Sum(i => i.Value), item.Item.Value, sa, sa + angle, item.Radius);
            }
        }

        void ApplyCenterLabelAppearance(SunburstDefaultStyleProvider styleProvider)
        {
            centerLabelViewData.ApplyStyle(styleProvider);
            centerLabelViewData.CalculateLabelText(this, appearance.CenterLabel.TextPattern);
        }

        void RenderCenterLabel()
        {
            Renderer.FillEllipse(centerLabelViewData.LabelBounds, centerLabelViewData.BackgroundColor);
            DXTextRenderingHint hint = CalcTextRenderingHint(null, centerLabelViewData.BackgroundColor);
            Renderer.DrawBoundedText(centerLabelViewData.LabelText, centerLabelViewData.TextFont, centerLabelViewData.ForegroundColor, centerLabelViewData.LabelBounds, DXStringAlignment.Center, DXStringAlignment.Center, hint);
        }
        #endregion

        protected internal override void UpdateItems(IEnumerable<IHierarchicalItem> items)
        {
            // Resetting the depth before refilling keeps a shallower new hierarchy from inheriting
            // a deeper old ring width.
            maxGroupLevel = StartNestingIndex;
            itemsViewData.Clear();
            ItemsForLegend.Clear();
            if (items != null)
            {
                totalValue = items.Sum(i => i.Value);
                FillItemsViewData(items, itemsViewData, StartNestingIndex);
            }
            // The center label text is recomputed even when items is null.
            centerLabelViewData.CalculateLabelText(this, appearance.CenterLabel.TextPattern);
        }
        protected override void RenderContent()
        {
            if (itemsViewData.Count > 0)
            {
                // The center label is painted before the rings.
                if (CanRenderCenterLabel)
                    RenderCenterLabel();
                RenderItems(itemsViewData, ContentRect);
            }
        }
        protected override void RenderHighlightedItems()
        {
            RenderHighlightedItems(itemsViewData);
        }

        protected override Rectangle CalculateLayoutCore(IViewDataProvider dataProvider, Rectangle bounds)
        {
            bounds = base.CalculateLayoutCore(dataProvider, bounds);

            // The geometry is skipped when the bounds equal ContentRect.
            if (ContentRect != bounds)
            {
                center = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);

                // Radius is half the shorter side: 400×300 bounds give 150; a 20 HoleRadiusPercent
                // gives a 30 hole, and with three levels each ring is (150 − 30) / 3 = 40 wide.
                int radius = bounds.Height > bounds.Width ? bounds.Width / 2 : bounds.Height / 2;
                float holeRadius = (float)(radius * appearance.HoleRadiusPercent / 100d);
                centerLabelViewData.UpdateLayout(holeRadius, center);
                groupWidth = (radius - holeRadius) / maxGroupLevel;
                float start = (float)appearance.StartAngle;
                // Make the start angle non-negative
                for (; start < 0; start += DoublePi);
                // At the top level the children sum equals the parent value, so the rings cover
                // the full 360°.
                CalculateItemsLayout(itemsViewData, totalValue, totalValue, start, start + DoublePi, holeRadius);
            }
            return bounds;
        }
        protected override void ApplyAppearance()
        {
            ApplyCenterLabelAppearance(appearance.DefaultStyleProvider);
            ApplyAppearanceInternal(itemsViewData);
        }

        protected override void ColorizeItems(IColorizerController colorizerController)
        {
            colorizerController.ColorizeItems(itemsViewData, maxGroupLevel);
        }

        internal Color ObtainBorderColor(HierarchicalItemViewDataBase item)
        {
            // A coefficient of exactly 1 means the item's own BorderColor is blended with its
            // fill; any other value scales the fill instead.
            if (appearance.ItemStyle.BorderBrightnessCoeff == 1)
                return GraphicUtils.ApplyTransparency(item.ActualFill, item.BorderColor);

            Color color = item.ActualFill;
            float coeff = appearance.ItemStyle.BorderBrightnessCoeff;
            // Each channel is scaled and clamped, and alpha is kept: red 200 becomes 100 at 0.5
            // and 255 at 1.5.
            return Color.FromArgb(color.A, (int)Math.Min(255, (color.R * coeff)), (int)Math.Min(255, ((color.G * coeff))), (int)Math.Min(255, ((color.B * coeff))));
        }
    }
}
