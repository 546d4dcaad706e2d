/*
 * Holds shape properties for a connection shape, keeping its own preset type instead of the base
 * one. The public type setter records an undo history item. The Core methods write state directly,
 * then raise a property-change notification and invalidate the parent.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model.History;

namespace CYMENEX.SyvoRia.Model {
	public class ConnectionShapeProperties : CYMENEX.Office.Drawing.ShapeProperties {
		ShapePreset shapeType;
		public ConnectionShapeProperties(IDocumentModel documentModel)
			: base(documentModel) {
		}
		public ConnectionShapeProperties(IDocumentModel documentModel, Transform2D transform2D)
			: base(documentModel, transform2D) {
		}
		public override ShapePreset ShapeType {
			get { return shapeType; }
			// Equal values return early, so no empty history entry is recorded. Otherwise the item
			// is added to history before it is executed.
			set {
				if (shapeType == value)
					return;
				ConnectionShapeTypeHistoryItem historyItem = new ConnectionShapeTypeHistoryItem(this, value);
				DocumentModel.History.Add(historyItem);
				historyItem.Execute();
			}
		}
		protected internal void SetShapeTypeCore(ShapePreset value) {
			shapeType = value;
			Notifier.OnPropertyChanged(ShapeTypePropertyKey);
			InvalidateParent();
		}
		/// <summary>
		/// Rebuilds the adjust list from scratch: [10, 20] gives guide adj1 with "val 10" and guide
		/// adj2 with "val 20".
		/// </summary>
		protected internal void SetupConnectionShapeAdjustList(List<int> adjustValues) {
			PresetAdjustList.ClearCore();
			for (int i = 0; i < adjustValues.Count; i++) {
				int value = adjustValues[i];
				PresetAdjustList.AddCore(new ModelShapeGuide("adj" + (i + 1).ToString(), "val " + value.ToString()));
			}
			Notifier.OnPropertyChanged(PresetAdjustListPropertyKey);
			InvalidateParent();
		}
		public override void CopyFrom(CYMENEX.Office.Drawing.ShapeProperties value) {
			ConnectionShapeProperties castedValue = value as ConnectionShapeProperties;
			base.CopyFrom(castedValue);
			shapeType = castedValue.shapeType;
		}
	}
}
