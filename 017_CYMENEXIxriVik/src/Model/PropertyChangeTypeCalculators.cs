/*
 * Turns a property key reported by an outline or a blip fill into the kind of drawing object
 * change it causes. Each class uses its own dictionary, filled once in its static constructor.
 * Every listed key, including PropertyKey.Undefined, maps to View. The two lookups differ on keys
 * missing from their tables: the outline calculator goes to ThrowInternalException, while the blip
 * fill calculator returns None.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
namespace CYMENEX.IxriVik.Model {
	#region OutlineProperty change calculator
	public static class OutlinePropertyChangeTypeCalculator {
		static readonly Dictionary<PropertyKey, DrawingObjectChangeType> outlinePropertyChangeTypeTable;
		static OutlinePropertyChangeTypeCalculator() {
			// Built once on first use of the class. Dictionary.Add throws on a duplicate key, so
			// each key may appear only once or the type fails to initialize.
			outlinePropertyChangeTypeTable = new Dictionary<PropertyKey, DrawingObjectChangeType>();
			// Undefined is listed so that a change reported without a specific key still maps to
			// View.
			outlinePropertyChangeTypeTable.Add(PropertyKey.Undefined, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.CompoundTypePropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.DashingPropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.EndCapStylePropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.FillPropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.HeadLengthPropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.HeadTypePropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.HeadWidthPropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.JoinStylePropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.MiterLimitPropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.StrokeAlignmentPropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.TailLengthPropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.TailTypePropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.TailWidthPropertyKey, DrawingObjectChangeType.View);
			outlinePropertyChangeTypeTable.Add(Outline.WidthPropertyKey, DrawingObjectChangeType.View);
		}
		public static DrawingObjectChangeType Calculate(PropertyKey propertyKey) {
			DrawingObjectChangeType result;
			// TryGetValue avoids the indexer's KeyNotFoundException and leaves unknown keys to the
			// branch below.
			if (outlinePropertyChangeTypeTable.TryGetValue(propertyKey, out result))
				return result;
			else {
				// Any key outside the fifteen listed above reaches this call.
				Office.Utils.Exceptions.ThrowInternalException();
				return DrawingObjectChangeType.None;
			}
		}
	}
	#endregion
	#region FillProperty change calculators
	public static class BlipFillPropertyChangeTypeCalculator {
		static readonly Dictionary<PropertyKey, DrawingObjectChangeType> blipFillPropertyChangeTypeTable;
		static BlipFillPropertyChangeTypeCalculator() {
			// Laid out like the outline table: one Add per blip fill property key, all mapping to
			// View, and a duplicate key would again fail type initialization.
			blipFillPropertyChangeTypeTable = new Dictionary<PropertyKey, DrawingObjectChangeType>();
			blipFillPropertyChangeTypeTable.Add(PropertyKey.Undefined, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.DpiPropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.FillRectanglePropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.OffsetXPropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.OffsetYPropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.ScaleXPropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.ScaleYPropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.SourceRectanglePropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.StretchPropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.TileAlignPropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.TileFlipPropertyKey, DrawingObjectChangeType.View);
			blipFillPropertyChangeTypeTable.Add(DrawingBlipFill.RotateWithShapePropertyKey, DrawingObjectChangeType.View);
		}
		public static DrawingObjectChangeType Calculate(PropertyKey propertyKey) {
			DrawingObjectChangeType result;
			if (blipFillPropertyChangeTypeTable.TryGetValue(propertyKey, out result))
				return result;
			else
				return DrawingObjectChangeType.None;
		}
	}
	#endregion
}
