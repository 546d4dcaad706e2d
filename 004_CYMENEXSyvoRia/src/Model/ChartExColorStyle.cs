/*
 * Produces concrete colors for chart items from a palette of base colors and optional transform
 * lists called variations. GetColor chooses an iteration method and passes the item position to a
 * cycle, within-linear or across-linear helper. The linear helpers call PrepareFadeTrasform to add
 * a shade or tint that depends on the item's position. Id and IterationMethod changes are recorded
 * as undoable history items. GetColor turns history off while it builds its result.
 */
using System;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartExColorStyle : CYMENEX.Office.ISupportsCopyFrom<ChartExColorStyle> {
		#region Fields
		int id;
		ChartColorIterationMethod iterationMethod = ChartColorIterationMethod.Cycle;
		#endregion
		public ChartExColorStyle(IChartBase parent) {
			Parent = parent;
			Colors = new ChartStyleColorCollection(parent);
			Variations = new ChartStyleColorVariationCollection(parent);
		}
		#region Properties
		public IChartBase Parent { get; }
		protected internal DocumentModel DocumentModel { get { return Parent.DocumentModel; } }
		public int Id {
			get { return id; }
			// Assigning the current value records nothing; any other value is added to history as
			// an item and then applied through SetIdCore.
			set {
				if(id == value)
					return;
				ActionIntHistoryItem item = new ActionIntHistoryItem(DocumentModel, id, value, SetIdCore);
				DocumentModel.History.Add(item);
				item.Execute();
			}
		}
		protected internal void SetIdCore(int value) { this.id = value; }
		public ChartColorIterationMethod IterationMethod {
			get { return iterationMethod; }
			set {
				if(iterationMethod == value)
					return;
				ActionIntHistoryItem item = new ActionIntHistoryItem(DocumentModel, (int)iterationMethod, (int)value, SetIterationMethodCore);
				DocumentModel.History.Add(item);
				item.Execute();
			}
		}
		/// <summary>
		/// Unlike SetIdCore, this also invalidates the parent chart, because the iteration method
		/// changes what GetColor returns.
		/// </summary>
		protected internal void SetIterationMethodCore(int value) {
			this.iterationMethod = (ChartColorIterationMethod)value;
			Parent.Invalidate();
		}
		public ChartStyleColorCollection Colors { get; }
		public ChartStyleColorVariationCollection Variations { get; }
		#endregion
		#region ISupportsCopyFrom<ChartExColorStyle> Members
		/// <summary>
		/// Goes through the public setters, so history records each change. Colors are cloned into
		/// this document model, and each variation is rebuilt as a new collection of cloned
		/// transforms.
		/// </summary>
		public void CopyFrom(ChartExColorStyle other) {
			Guard.ArgumentNotNull(other, "ChartExColorStyle");
			this.Id = other.Id;
			this.IterationMethod = other.IterationMethod;
			this.Colors.Clear();
			foreach(DrawingColor color in other.Colors)
				this.Colors.Add(color.CloneTo(DocumentModel));
			this.Variations.Clear();
			foreach(ColorTransformCollection variation in other.Variations) {
				ColorTransformCollection newVariation = new ColorTransformCollection(DocumentModel);
				foreach(ColorTransformBase transform in variation)
					newVariation.Add(transform.Clone());
				this.Variations.Add(newVariation);
			}
		}
		#endregion
		/// <summary>
		/// History is disabled for the whole call and re-enabled in finally, even if a helper
		/// throws. The reference's own transforms are appended last, after any variation or fade.
		/// </summary>
		public DrawingColor GetColor(ChartExColorStyleReference colorStyleRef, int itemIndex, int itemCount) {
			DocumentModel.History.DisableHistory();
			try {
				// An explicit Index on the reference forces Cycle, so a fixed palette slot
				// overrides any linear iteration method.
				ChartColorIterationMethod method = colorStyleRef.Index.HasValue ? ChartColorIterationMethod.Cycle : this.IterationMethod;
				bool ignoreStyleTransforms = colorStyleRef.IgnoreStyleTransforms;
				DrawingColor color;
				switch(method) {
					case ChartColorIterationMethod.AcrossLinear:
						color = GetColor_AcrossLinear(itemIndex, itemCount, ignoreStyleTransforms, false);
						break;
					case ChartColorIterationMethod.AcrossLinearReversed:
						color = GetColor_AcrossLinear(itemIndex, itemCount, ignoreStyleTransforms, true);
						break;
					case ChartColorIterationMethod.WithinLinear:
						color = GetColor_WithinLinear(itemIndex, itemCount, ignoreStyleTransforms, false);
						break;
					case ChartColorIterationMethod.WithinLinearReversed:
						color = GetColor_WithinLinear(itemIndex, itemCount, ignoreStyleTransforms, true);
						break;
					default:
						color = GetColor_Cycle(GetIndex(colorStyleRef, itemIndex), ignoreStyleTransforms);
						break;
				}
				color.Transforms.AddRangeCore(colorStyleRef.Transforms);
				return color;
			}
			finally {
				DocumentModel.History.EnableHistory();
			}
		}
		/// <summary>
		/// Auto takes precedence over Index; if neither is set, slot 0 is used.
		/// </summary>
		int GetIndex(ChartExColorStyleReference colorStyleRef, int itemIndex) {
			if(colorStyleRef.Auto)
				return itemIndex;
			if(colorStyleRef.Index.HasValue)
				return colorStyleRef.Index.Value;
			return 0;
		}
		/// <summary>
		/// Colors vary fastest, then variations. With 3 colors and 2 variations there are 6 slots,
		/// and index 7 wraps to 1, giving color 1 with variation 0. Index 4 gives color 1 with
		/// variation 1.
		/// </summary>
		DrawingColor GetColor_Cycle(int index, bool ignoreStyleTransforms) {
			int colorCount = this.Colors.Count;
			int variationCount = this.Variations.Count;
			int count = colorCount * (variationCount > 0 ? variationCount : 1);
			if(index >= count)
				index %= count;
			DrawingColor color = this.Colors[index % colorCount].CloneTo(DocumentModel);
			if(!ignoreStyleTransforms && variationCount > 0)
				color.Transforms.AddRangeCore(this.Variations[index / colorCount]);
			return color;
		}
		/// <summary>
		/// Only the first palette color is used, shaded by position. Reversed mirrors the position,
		/// so with 4 items, index 0 fades like index 3.
		/// </summary>
		DrawingColor GetColor_WithinLinear(int index, int itemCount, bool ignoreStyleTransforms, bool reversed) {
			DrawingColor color = this.Colors[0].CloneTo(DocumentModel);
			if(!ignoreStyleTransforms)
				PrepareFadeTrasform(color.Transforms, reversed ? (itemCount - 1 - index) : index, itemCount);
			return color;
		}
		/// <summary>
		/// Walks the palette and fades each further pass through it. With 3 colors and 7 items,
		/// index 4 gets color 1, fade position 1 and 7 / 3 + 1 = 3 fade steps.
		/// </summary>
		DrawingColor GetColor_AcrossLinear(int index, int itemCount, bool ignoreStyleTransforms, bool reversed) {
			int colorCount = this.Colors.Count;
			int colorIndex = reversed ? (itemCount - 1 - index) : index;
			DrawingColor color = this.Colors[colorIndex % colorCount].CloneTo(DocumentModel);
			if(!ignoreStyleTransforms)
				PrepareFadeTrasform(color.Transforms, colorIndex / colorCount, itemCount / colorCount + 1);
			return color;
		}
		/// <summary>
		/// Maps positions 0 to itemCount - 1 onto a strength between -0.7 and 0.7. Below zero it
		/// adds a shade, above zero a tint, and at exactly zero nothing. With 3 items, position 0
		/// gives -0.35 and a shade of about 65000, position 1 gives 0, and position 2 gives 0.35
		/// and a tint of about 65000.
		/// </summary>
		void PrepareFadeTrasform(ColorTransformCollection transforms, int fadeIndex, int itemCount) {
			float value = -0.7f + 1.4f * ((float)(fadeIndex + 1) / (float)(itemCount + 1));
			if(value < 0) {
				int tintValue = (int)((1.0f + value) * 100000f);
				transforms.Add(new ShadeColorTransform(tintValue));
			} else if(value > 0) {
				int tintValue = (int)((1.0f - value) * 100000f);
				transforms.Add(new TintColorTransform(tintValue));
			}
			// The first variation, if any, is appended after the fade at every position.
			if(this.Variations.Count > 0)
				transforms.AddRangeCore(this.Variations[0]);
		}
	}
}
