/*
 * Presents an IDateIntervalsHashTree as a horizontal range control whose values are integer
 * positions among the tree's visible items. Setting HashTree installs a nested client that listens
 * to the tree's VisualUpdateRequired event, disposes the previous client and seeds the selection
 * from the tree's current range. The client converts between normalized positions and item indices
 * by scaling with VisibleCount, snaps dragged ranges to whole items, draws a three-row
 * tick-and-label ruler and passes each selection change back through SelectRange. When the tree
 * raises its event, the owner re-reads the range and lays itself out again.
 */
using System;
using System.Drawing;

using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Filtering.Internal;

namespace CYMENEX.XtraEditors.Filtering.Controls {
    [ToolboxItem(false)]
    public class DateRangeSelectorControl : RangeControl {
        [Browsable(false)]
        public IDateIntervalsHashTree HashTree {
            // Assigning the tree the current client already holds returns at once, so the
            // selection is not reset; wasClient is null when Client is not this client type, and
            // using accepts null.
            set {
                var wasClient = Client as DateRangeSelectorControlClient;
                if(wasClient?.HashTree == value)
                    return;
                // The old client is disposed only after the new one is in place, which detaches
                // its handler from the old tree; assigning null just clears Client.
                using(wasClient) {
                    Client = value != null ? CreateClient(value) : null;
                    if(value != null)
                        InitializeSelection(value);
                }
            }
        }
        protected virtual IRangeControlClient CreateClient(IDateIntervalsHashTree value)
            => new DateRangeSelectorControlClient(this, value);
        /// <summary>
        /// Reached from the client's event handler; with no tree-backed client attached it does
        /// nothing.
        /// </summary>
        protected internal void OnVisualUpdateRequired() {
            var client = Client as DateRangeSelectorControlClient;
            var hashTree = client?.HashTree;
            if(hashTree != null) {
                InitializeSelection(hashTree);
                LayoutChangedCore(true);
            }
        }
        protected override Size CalcSizeableMinSize() {
            return new Size(ScaleInteger(100), 0);
        }
        protected override Size CalcSizeableMaxSize() {
            return Size.Empty;
        }
        /// <summary>
        /// A null Begin or End falls back to the full span 0..VisibleCount, e.g. VisibleCount 10
        /// with Begin 2 and End null gives selection 2..10 and normalized 0.2..1.0; the (int) casts
        /// require the stored Minimum and Maximum to be boxed ints.
        /// </summary>
        void InitializeSelection(IDateIntervalsHashTree hashTree) {
            var range = hashTree.GetRange();
            SelectedRange.InternalSetMinimum(range.Begin ?? 0);
            SelectedRange.InternalSetMaximum(range.End ?? hashTree.VisibleCount);
            NormalizedSelectedRange.InternalSetMinimum((int)SelectedRange.Minimum / (double)hashTree.VisibleCount);
            NormalizedSelectedRange.InternalSetMaximum((int)SelectedRange.Maximum / (double)hashTree.VisibleCount);
        }
        /// <summary>
        /// Adapts the hash tree to IRangeControlClient; most members are fixed answers or empty,
        /// the real work being value mapping, range snapping and ruler drawing.
        /// </summary>
        protected class DateRangeSelectorControlClient : IRangeControlClient, IDisposable {
            IDateIntervalsHashTree hashTree;
            DateRangeSelectorControl owner;
            /// <summary>
            /// Pixels reserved at the bottom of the content; it is both the range box's bottom
            /// indent and the ruler height, and the label rows sit 30, 16 and 2 pixels above its
            /// bottom.
            /// </summary>
            int rulerHeight = 45;
            public DateRangeSelectorControlClient(DateRangeSelectorControl owner, IDateIntervalsHashTree hashTree) {
                this.owner = owner;
                this.hashTree = hashTree;
                // The subscription holds this client on the tree until Dispose removes it.
                hashTree.VisualUpdateRequired += OnVisualUpdateRequired;
            }
            void IDisposable.Dispose() {
                if (hashTree != null)
                    hashTree.VisualUpdateRequired -= OnVisualUpdateRequired;
                // After disposal IsValid reports false because hashTree is null.
                hashTree = null;
                owner = null;
                GC.SuppressFinalize(this);
            }
            void OnVisualUpdateRequired(object sender, EventArgs e) {
                owner.OnVisualUpdateRequired();
            }
            public IDateIntervalsHashTree HashTree{ get { return hashTree; } }
            bool IRangeControlClient.IsValidType(Type type)
                => true;
            Rectangle IRangeControlClient.CalculateSelectionBounds(RangeControlPaintEventArgs e, Rectangle selection) {
                return selection;
            }
            void IRangeControlClient.UpdateHotInfo(RangeControlHitInfo hitInfo) {
            }
            void IRangeControlClient.UpdatePressedInfo(RangeControlHitInfo hitInfo) {
            }
            void IRangeControlClient.OnClick(RangeControlHitInfo hitInfo) {
            }
            bool IRangeControlClient.IsValid => hashTree != null;
            string IRangeControlClient.InvalidText => "There are no data available.";
            object IRangeControlClient.GetOptions() {
                return this;
            }
            bool IRangeControlClient.SupportOrientation(RangeControlClientOrientation orientation) {
                return orientation == RangeControlClientOrientation.Horizontal;
            }
            bool IRangeControlClient.IsCustomRuler => false;
            string IRangeControlClient.RulerToString(int index) {
                return String.Empty;
            }
            System.Collections.Generic.List<object> IRangeControlClient.GetRuler(RulerInfoArgs e) {
                return null;
            }
            object IRangeControlClient.RulerDelta => 1.0D;
            /// <summary>
            /// One item spans 1/VisibleCount of the normalized axis, e.g. 0.05 for 20 items.
            /// </summary>
            double IRangeControlClient.NormalizedRulerDelta => 1.0D / HashTree.VisibleCount;
            /// <summary>
            /// Truncates toward zero, e.g. 0.57 with VisibleCount 10 gives item 5; OnRangeChanged
            /// later receives these boxed ints.
            /// </summary>
            object IRangeControlClient.GetValue(double normalizedValue) {
                return (int)(normalizedValue * HashTree.VisibleCount);
            }
            double IRangeControlClient.GetNormalizedValue(object value) {
                return (int)value / (double)HashTree.VisibleCount;
            }
            string IRangeControlClient.ValueToString(double normalizedValue) {
                return String.Empty;
            }
            int IRangeControlClient.RangeBoxTopIndent => 0;
            int IRangeControlClient.RangeBoxBottomIndent => rulerHeight;
            /// <summary>
            /// Snaps outward to whole items: with VisibleCount 10, 0.23..0.57 becomes 2..6, i.e.
            /// 0.2..0.6; an equal pair such as 3..3 is widened to 3..4 so at least one item stays
            /// selected, and the result is clamped to 0..1.
            /// </summary>
            void IRangeControlClient.ValidateRange(NormalizedRangeInfo info) {
                var visibleCount = (double)HashTree.VisibleCount;
                var min = (int)Math.Floor(info.Range.Minimum * visibleCount);
                var max = (int)Math.Ceiling(info.Range.Maximum * visibleCount);
                if (max == min) max = min + 1;
                info.Range.Minimum = Math.Max(0, min / visibleCount);
                info.Range.Maximum = Math.Min(1, max / visibleCount);

            }
            void IRangeControlClient.OnRangeControlChanged(IRangeControl rangeControl) {
            }
            void IRangeControlClient.OnResize() {
            }
            void IRangeControlClient.Calculate(Rectangle contentRect) {
            }
            double IRangeControlClient.ValidateScale(double newScale) {
                return newScale;
            }
            void IRangeControlClient.DrawContent(RangeControlPaintEventArgs e) {
            }
            void IRangeControlClient.DrawSelection(RangeControlPaintEventArgs e) {
            }
            bool IRangeControlClient.DrawRuler(RangeControlPaintEventArgs e) {
                var penw = owner.ScaleInteger(1);
                var count = HashTree.VisibleCount;
                var rulerRect = new Rectangle(e.ContentBounds.X, e.ContentBounds.Bottom - rulerHeight, e.ContentBounds.Width, rulerHeight);
                e.Cache.FillRectangle(Brushes.White, rulerRect);
                e.Cache.DrawLine(new Point(e.ContentBounds.X, rulerRect.Y), new Point(e.ContentBounds.Right, rulerRect.Y), e.BorderColor, penw);
                // Pixels per item, scaled by the fraction of the data currently shown, e.g. width
                // 400, count 20, VisibleRangeWidth 0.5 gives 40 pixels per item.
                var unit = rulerRect.Width / (count * e.RangeControl.VisibleRangeWidth);
                using(FrozenAppearance fa = new FrozenAppearance(AppearanceObject.ControlAppearance)) {
                    var c = (GraphicsCache)e.Cache;
                    // d1, d2 and d3 hold the last label drawn in the top, middle and bottom rows;
                    // a label overlapping the previous one in its row is skipped.
                    var d1 = RectangleF.Empty;
                    var d2 = RectangleF.Empty;
                    var d3 = RectangleF.Empty;
                    for (int i = 0; i < count; i++) {
                        // i is the on-screen position and GetIndex maps it to a tree index; the
                        // text lookups below use that index and its predecessors.
                        int index = HashTree.GetIndex(i);
                        var item = HashTree[index];
                        float point = (float)(i * unit);
                        // Ordinary items get a short tick ending 30 pixels above the bottom and a
                        // centred label in the top row.
                        if (!item.IsOrigin) {
                            e.Cache.DrawLine(new PointF(point, rulerRect.Top), new PointF(point, rulerRect.Bottom - 30), e.RulerColor, penw);
                            var t = HashTree.GetText(index);
                            var sz = fa.CalcTextSizeInt(c, t, 1000);
                            var r = new RectangleF(point - (sz.Width / 2), rulerRect.Bottom - 30, sz.Width, sz.Height);
                            if (d1.IsEmpty || !r.IntersectsWith(d1)) {
                                fa.DrawString(c, t, Rectangle.Round(r), e.Cache.GetSolidBrush(e.LabelColor));
                                d1 = r;
                            }
                        } else {
                            // Origin ticks run longer, to 16 pixels above the bottom, or to 2
                            // pixels for a year origin.
                            e.Cache.DrawLine(new PointF(point, rulerRect.Top), new PointF(point, rulerRect.Bottom - (item.IsYearOrigin ? 2 : 16)), e.RulerColor, penw);
                            if(item.IsDay) {
                                var t = HashTree.GetText(index - 1);
                                var sz = fa.CalcTextSizeInt(c, t, 1000);
                                // The first visible label starts 2 pixels right of its tick
                                // instead of being centred on it.
                                var r = new RectangleF(point + (i == 0 ? 2 : -(sz.Width / 2)), rulerRect.Bottom - 16, sz.Width, sz.Height);
                                if (d2.IsEmpty || !r.IntersectsWith(d2)) {
                                    fa.DrawString(c, t, Rectangle.Round(r), e.Cache.GetSolidBrush(e.LabelColor));
                                    d2 = r;
                                }
                            }
                            // The bottom row uses the entry one before for a month origin, or two
                            // before for a day origin that is also a year origin.
                            if(item.IsMonth || (item.IsDay && item.IsYearOrigin)) {
                                var t = item.IsMonth ? HashTree.GetText(index- 1) : HashTree.GetText(index - 2);
                                var sz = fa.CalcTextSizeInt(c, t, 1000);
                                var r = new RectangleF(point + (i == 0 ? 2 : -(sz.Width / 2)), rulerRect.Bottom - 2, sz.Width, sz.Height);
                                if (d3.IsEmpty || !r.IntersectsWith(d3)) {
                                    fa.DrawString(c, t, Rectangle.Round(r), e.Cache.GetSolidBrush(e.LabelColor));
                                    d3 = r;
                                }
                            }
                        }
                    }
                }
                return true;
            }
            void IRangeControlClient.OnRangeChanged(object rangeMinimum, object rangeMaximum) {
                // The casts rely on the values being the ints produced by GetValue.
                HashTree.SelectRange((int)rangeMinimum, (int)rangeMaximum);
            }
            /// <summary>
            /// Subscriptions are ignored, so this client never raises RangeChanged.
            /// </summary>
            event ClientRangeChangedEventHandler IRangeControlClient.RangeChanged {
                add { }
                remove { }
            }
        }
    }
}
