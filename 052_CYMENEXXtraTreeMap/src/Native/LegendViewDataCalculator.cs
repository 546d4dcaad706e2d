/*
 * Places the legends around the diagram and shrinks the diagram to leave room for them. Legends
 * that share an alignment pair stack on each other: each one's available bounds lose the height
 * already used at its position. The largest outside extent on each side is collected into a
 * correction rectangle. Once every legend is sized, the diagram is inset by that correction and
 * each legend is moved against the new bounds, offset by the legends stacked before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.TreeMap;

namespace CYMENEX.XtraTreeMap.Native {
	public static class LegendViewDataCalculator {
		public static Tuple<List<ViewDataBase>, Rectangle> CalculateViewData(Dictionary<LegendBase, IList<ILegendItem>> legendsData, IAppearanceProvider appearanceProvider, Rectangle bounds) {
			List<ViewDataBase> legendViewDataList = new List<ViewDataBase>();
			// With no legends, the input bounds come back unchanged together with an empty list.
			if(legendsData == null || legendsData.Count < 1) return new Tuple<List<ViewDataBase>, Rectangle>(legendViewDataList, bounds);
			Rectangle newBounds = CalculateLegendsViewData(legendsData, legendViewDataList, appearanceProvider, bounds);
			return new Tuple<List<ViewDataBase>, Rectangle>(legendViewDataList, newBounds);
		}
		/// <summary>
		/// The first legend at a position registers an empty size and gets the full bounds. Later
		/// legends get bounds reduced by the height already stacked there, and right-outside
		/// legends also lose the widest width.
		/// </summary>
		static Rectangle ObtainAvailableBounds(Dictionary<OverlayPositionKey, Size> sizeByPosition, OverlayPositionKey position, Rectangle bounds) {
			Size size;
			if(!sizeByPosition.TryGetValue(position, out size))
				sizeByPosition.Add(position, Size.Empty);
			else {
				bounds.Height -= size.Height;
				if(position.Horizontal == LegendHorizontalAlignment.RightOutside)
					bounds.Width -= size.Width;
			}
			return bounds;
		}
		static Rectangle UpdateBoundsCorrection(Dictionary<OverlayPositionKey, Size> sizeByPosition, OverlayPositionKey position, Size size, Rectangle boundsCorrection) {
			Size currentSize = sizeByPosition[position];
			// A stack keeps its widest width and sums its heights; for example 80x20 followed by
			// 60x30 gives 80x50.
			Size newSize = new Size(Math.Max(currentSize.Width, size.Width), currentSize.Height + size.Height);
			sizeByPosition[position] = newSize;
			// The correction rectangle holds insets rather than a rectangle: X is the left inset,
			// Y the top, Width the right and Height the bottom. Each inset is the largest stack on
			// that side.
			if(position.Vertical == LegendVerticalAlignment.TopOutside)
				boundsCorrection.Y = Math.Max(boundsCorrection.Y, newSize.Height);
			else if(position.Vertical == LegendVerticalAlignment.BottomOutside)
				boundsCorrection.Height = Math.Max(boundsCorrection.Height, newSize.Height);
			if(position.Horizontal == LegendHorizontalAlignment.LeftOutside)
				boundsCorrection.X = Math.Max(boundsCorrection.X, newSize.Width);
			else if(position.Horizontal == LegendHorizontalAlignment.RightOutside)
				boundsCorrection.Width = Math.Max(boundsCorrection.Width, newSize.Width);
			return boundsCorrection;
		}
		static Rectangle CalculateLegendsViewData(Dictionary<LegendBase, IList<ILegendItem>> legendsData, List<ViewDataBase> legendViewDataList, IAppearanceProvider appearanceProvider, Rectangle diagramBounds) {
			Rectangle boundsCorrection = new Rectangle();
			Dictionary<OverlayPositionKey, Size> usedSizeByOverlayPosition = new Dictionary<OverlayPositionKey, Size>();
			foreach(var pair in legendsData) {
				OverlayPositionKey key = new OverlayPositionKey(pair.Key.HorizontalAlignment, pair.Key.VerticalAlignment);
				Rectangle availableBounds = ObtainAvailableBounds(usedSizeByOverlayPosition, key, diagramBounds);
				LegendViewDataBase legendViewData = pair.Key.CreateViewData(pair.Value, appearanceProvider, availableBounds);
				if(legendViewData != null) {
					boundsCorrection = UpdateBoundsCorrection(usedSizeByOverlayPosition, key, legendViewData.OuterSize, boundsCorrection);
					legendViewDataList.Add(legendViewData);
				}
			}
			// For example, bounds (0,0,500,400) with a 100-wide left-outside stack and a 50-high
			// top-outside stack become (100,50,400,350).
			diagramBounds = new Rectangle(diagramBounds.X + boundsCorrection.X, diagramBounds.Y + boundsCorrection.Y, diagramBounds.Width - boundsCorrection.X - boundsCorrection.Width, diagramBounds.Height - boundsCorrection.Y - boundsCorrection.Height);
			Dictionary<OverlayPositionKey, int> processedSizeByOverlayPosition = new Dictionary<OverlayPositionKey, int>();
			foreach(LegendViewDataBase viewData in legendViewDataList) {
				OverlayPositionKey key = new OverlayPositionKey(viewData.Legend.HorizontalAlignment, viewData.Legend.VerticalAlignment);
				int curentSize;
				// The stacking offset starts at 0 for each position and grows by each legend's
				// height, in the order the first pass added the legends.
				if(!processedSizeByOverlayPosition.TryGetValue(key, out curentSize)) {
					curentSize = 0;
					processedSizeByOverlayPosition[key] = curentSize;
				}
				viewData.UpdateLocationAfterBoundsCorrection(diagramBounds, curentSize, boundsCorrection.Height);
				processedSizeByOverlayPosition[key] += viewData.OuterSize.Height;
			}
			return diagramBounds;
		}
	}
}
