/*
 * Holds one chart style entry: its own shape, text-body and character properties and four color
 * style references, all parented to the chart, plus a line width scale and two override flags. The
 * three scalar setters act only on a changed value, add a history item and execute it, and each
 * Core method then invalidates the parent. GetActualStyle hands the entry to
 * ChartExActualStyleCalculator, which reads these parts together with the document theme. CopyFrom
 * copies the base ShapeStyle state first, then every part.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartExStyleEntry : ShapeStyle, ISupportsCopyFrom<ChartExStyleEntry> {
		public const double DefaultLineWidthScale = 1.0d;

		bool allowNoFillOverride;
		bool allowNoLineOverride;
		double lineWidthScale = DefaultLineWidthScale;
		public ChartExStyleEntry(IChartBase parent)
			: base(parent.DocumentModel) {
			Parent = parent;

			this.ShapeProperties = new ShapeProperties(parent.DocumentModel) { Parent = parent };
			this.TextBodyProperties = new DrawingTextBodyProperties(parent.DocumentModel) { Parent = parent };
			this.TextCharacterProperties = new DrawingTextCharacterProperties(parent.DocumentModel) { Parent = parent };

			this.FillColorStyleRef = new ChartExColorStyleReference(parent);
			this.LineColorStyleRef = new ChartExColorStyleReference(parent);
			this.EffectColorStyleRef = new ChartExColorStyleReference(parent);
			this.FontColorStyleRef = new ChartExColorStyleReference(parent);
			// LineColor, FillColor, EffectColor and FontColor are inherited from ShapeStyle and
			// are cleared only after the sub-objects above exist.
			ClearColors();
		}
		public ShapeProperties ShapeProperties { get; }
		public DrawingTextBodyProperties TextBodyProperties { get; }
		public DrawingTextCharacterProperties TextCharacterProperties { get; }
		public ChartExColorStyleReference FillColorStyleRef { get; }
		public ChartExColorStyleReference LineColorStyleRef { get; }
		public ChartExColorStyleReference EffectColorStyleRef { get; }
		public ChartExColorStyleReference FontColorStyleRef { get; }

		public double LineWidthScale {
			get { return lineWidthScale; }
			// Exact double comparison: an equal value adds no history item and does not
			// invalidate. A different one is recorded with the old and new values, then executed,
			// which calls SetLineWidthScaleCore.
			set {
				if (lineWidthScale != value) {
					ActionDoubleHistoryItem item = new ActionDoubleHistoryItem(DocumentModelPart, LineWidthScale, value, SetLineWidthScaleCore);
					DocumentModel.History.Add(item);
					item.Execute();
				}
			}
		}
		/// <summary>
		/// Sets the field without touching history; the history item calls it when executed, and
		/// every call invalidates Parent.
		/// </summary>
		protected internal void SetLineWidthScaleCore(double value) {
			lineWidthScale = value;
			Parent.Invalidate();
		}
		public bool AllowNoFillOverride {
			get { return allowNoFillOverride; }
			set {
				if (allowNoFillOverride != value) {
					ActionBooleanHistoryItem item = new ActionBooleanHistoryItem(DocumentModelPart, allowNoFillOverride, value, SetAllowNoFillOverrideCore);
					DocumentModel.History.Add(item);
					item.Execute();
				}
			}
		}
		protected internal void SetAllowNoFillOverrideCore(bool value) {
			allowNoFillOverride = value;
			Parent.Invalidate();
		}
		public bool AllowNoLineOverride {
			get { return allowNoLineOverride; }
			set {
				if (allowNoLineOverride != value) {
					ActionBooleanHistoryItem item = new ActionBooleanHistoryItem(DocumentModelPart, allowNoLineOverride, value, SetAllowNoLineOverrideCore);
					DocumentModel.History.Add(item);
					item.Execute();
				}
			}
		}
		protected internal void SetAllowNoLineOverrideCore(bool value) {
			allowNoLineOverride = value;
			Parent.Invalidate();
		}
		void ClearColors() {
			LineColor.Clear();
			FillColor.Clear();
			EffectColor.Clear();
			FontColor.Clear();
		}
		public ChartExActualStyleInfo GetActualStyle() {
			ChartExActualStyleCalculator calculator = new ChartExActualStyleCalculator(this);
			return calculator.Calculate();
		}
		public void CopyFrom(ChartExStyleEntry other) {
			Guard.ArgumentNotNull(other, "ChartExStyleEntry");
			base.CopyFrom(other);
			ShapeProperties.CopyFrom(other.ShapeProperties);
			TextBodyProperties.CopyFrom(other.TextBodyProperties);
			TextCharacterProperties.CopyFrom(other.TextCharacterProperties);
			FillColorStyleRef.CopyFrom(other.FillColorStyleRef);
			LineColorStyleRef.CopyFrom(other.LineColorStyleRef);
			EffectColorStyleRef.CopyFrom(other.EffectColorStyleRef);
			FontColorStyleRef.CopyFrom(other.FontColorStyleRef);
			// The scalars go through the public setters, so only values differing from this
			// entry's are recorded in history and invalidate the parent; the part CopyFrom calls
			// above are not wrapped in history items here.
			LineWidthScale = other.LineWidthScale;
			AllowNoFillOverride = other.AllowNoFillOverride;
			AllowNoLineOverride = other.AllowNoLineOverride;
		}
	}
}
