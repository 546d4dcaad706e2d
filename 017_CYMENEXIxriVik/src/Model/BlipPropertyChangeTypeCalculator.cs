/*
 * Maps a changed property key to the DrawingObjectChangeType that the change causes. There are
 * four separate tables: blip, shape properties, text body properties and 2D transform. Each static
 * class fills its own table once in its static constructor, and its Calculate method only reads
 * that table. ModelPicture sends its blip, shape-properties and transform change events through
 * these calculators and forwards the result with the event. A key missing from a table yields
 * None.
 */
using System.Collections.Generic;

using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Model {
	public static class BlipPropertyChangeTypeCalculator {
		/// <summary>
		/// Filled only in the static constructor and never modified afterwards; Calculate only
		/// reads it.
		/// </summary>
		static readonly Dictionary<PropertyKey, DrawingObjectChangeType> blipPropertyChangeTypeTable;
		static BlipPropertyChangeTypeCalculator() {
			// Dictionary.Add throws on a duplicate key, so listing a key twice here makes the type
			// initializer fail. Every later use of the class would then throw
			// TypeInitializationException.
			blipPropertyChangeTypeTable = new Dictionary<PropertyKey, DrawingObjectChangeType>();
			// A change reported under PropertyKey.Undefined is treated like an image, link or
			// embedding change: Size.
			blipPropertyChangeTypeTable.Add(PropertyKey.Undefined, DrawingObjectChangeType.Size);
			blipPropertyChangeTypeTable.Add(DrawingBlip.CompressionStatePropertyKey, DrawingObjectChangeType.View);
			blipPropertyChangeTypeTable.Add(DrawingBlip.EffectsPropertyKey, DrawingObjectChangeType.Decoration);
			blipPropertyChangeTypeTable.Add(DrawingBlip.EmbeddedPropertyKey, DrawingObjectChangeType.Size);
			blipPropertyChangeTypeTable.Add(DrawingBlip.ImagePropertyKey, DrawingObjectChangeType.Size);
			blipPropertyChangeTypeTable.Add(DrawingBlip.LinkPropertyKey, DrawingObjectChangeType.Size);
		}
		/// <summary>
		/// Example: Calculate(DrawingBlip.EffectsPropertyKey) returns Decoration. A key from
		/// another object, such as Transform2D.RotationPropertyKey, is not in this table and
		/// returns None.
		/// </summary>
		public static DrawingObjectChangeType Calculate(PropertyKey propertyKey) {
			DrawingObjectChangeType result;
			if (blipPropertyChangeTypeTable.TryGetValue(propertyKey, out result))
				return result;
			return DrawingObjectChangeType.None;
		}
	}
	public static class ShapePropertyChangeTypeCalculator {
		static readonly Dictionary<PropertyKey, DrawingObjectChangeType> shapePropertyChangeTypeTable;
		static ShapePropertyChangeTypeCalculator() {
			shapePropertyChangeTypeTable = new Dictionary<PropertyKey, DrawingObjectChangeType>();
			// Here Undefined maps to View, unlike the blip and transform tables, which map it to
			// Size.
			shapePropertyChangeTypeTable.Add(PropertyKey.Undefined, DrawingObjectChangeType.View);
			shapePropertyChangeTypeTable.Add(ShapePropertiesBase.BlackAndWhiteModePropertyKey, DrawingObjectChangeType.View);
			shapePropertyChangeTypeTable.Add(ShapePropertiesBase.EffectStylePropertyKey, DrawingObjectChangeType.Decoration);
			shapePropertyChangeTypeTable.Add(ShapePropertiesBase.FillPropertyKey, DrawingObjectChangeType.View);
			shapePropertyChangeTypeTable.Add(ShapeProperties.CustomGeometryPropertyKey, DrawingObjectChangeType.View);
			shapePropertyChangeTypeTable.Add(ShapeProperties.PresetAdjustListPropertyKey, DrawingObjectChangeType.View);
			shapePropertyChangeTypeTable.Add(ShapeProperties.ShapeTypePropertyKey, DrawingObjectChangeType.View);
		}
		/// <summary>
		/// Only an effect-style change gives Decoration. Fill, black-and-white mode, custom
		/// geometry, preset adjustments and shape type all give View, and unlisted keys give None.
		/// </summary>
		public static DrawingObjectChangeType Calculate(PropertyKey propertyKey) {
			DrawingObjectChangeType result;
			if (shapePropertyChangeTypeTable.TryGetValue(propertyKey, out result))
				return result;
			return DrawingObjectChangeType.None;
		}
	}
	public static class BodyPropertyChangeTypeCalculator {
		static readonly Dictionary<PropertyKey, DrawingObjectChangeType> bodyPropertyChangeTypeTable;
		static BodyPropertyChangeTypeCalculator() {
			bodyPropertyChangeTypeTable = new Dictionary<PropertyKey, DrawingObjectChangeType>();
			// Anchor, wrapping and upright-text changes all map to Position; Undefined maps to
			// View.
			bodyPropertyChangeTypeTable.Add(PropertyKey.Undefined, DrawingObjectChangeType.View);
			bodyPropertyChangeTypeTable.Add(DrawingTextBodyProperties.AnchorKey, DrawingObjectChangeType.Position);
			bodyPropertyChangeTypeTable.Add(DrawingTextBodyProperties.TextWrappingKey, DrawingObjectChangeType.Position);
			bodyPropertyChangeTypeTable.Add(DrawingTextBodyProperties.UprightTextKey, DrawingObjectChangeType.Position);
		}
		public static DrawingObjectChangeType Calculate(PropertyKey propertyKey) {
			DrawingObjectChangeType result;
			if (bodyPropertyChangeTypeTable.TryGetValue(propertyKey, out result))
				return result;
			return DrawingObjectChangeType.None;
		}
	}
	public static class Transform2DPropertyChangeTypeCalculator {
		static readonly Dictionary<PropertyKey, DrawingObjectChangeType> transform2DPropertyChangeTypeTable;
		static Transform2DPropertyChangeTypeCalculator() {
			transform2DPropertyChangeTypeTable = new Dictionary<PropertyKey, DrawingObjectChangeType>();
			// Width and height (Cx, Cy) give Size, flips give View, offsets give Position and
			// rotation gives Rotation; Undefined is grouped with the size changes.
			transform2DPropertyChangeTypeTable.Add(PropertyKey.Undefined, DrawingObjectChangeType.Size);
			transform2DPropertyChangeTypeTable.Add(Transform2D.CxPropertyKey, DrawingObjectChangeType.Size);
			transform2DPropertyChangeTypeTable.Add(Transform2D.CyPropertyKey, DrawingObjectChangeType.Size);
			transform2DPropertyChangeTypeTable.Add(Transform2D.FlipHPropertyKey, DrawingObjectChangeType.View);
			transform2DPropertyChangeTypeTable.Add(Transform2D.FlipVPropertyKey, DrawingObjectChangeType.View);
			transform2DPropertyChangeTypeTable.Add(Transform2D.OffsetXPropertyKey, DrawingObjectChangeType.Position);
			transform2DPropertyChangeTypeTable.Add(Transform2D.OffsetYPropertyKey, DrawingObjectChangeType.Position);
			transform2DPropertyChangeTypeTable.Add(Transform2D.RotationPropertyKey, DrawingObjectChangeType.Rotation);
		}
		/// <summary>
		/// Example: Calculate(Transform2D.OffsetXPropertyKey) returns Position, so moving a picture
		/// is not reported as a resize.
		/// </summary>
		public static DrawingObjectChangeType Calculate(PropertyKey propertyKey) {
			DrawingObjectChangeType result;
			if (transform2DPropertyChangeTypeTable.TryGetValue(propertyKey, out result))
				return result;
			return DrawingObjectChangeType.None;
		}
	}
}
