/*
 * Reads and writes the fill color, outline color and outline width of drawing objects through
 * visitors. Each public Get or Set call hands the instance to Accept, which dispatches to the
 * Visit overload for the concrete object type. Getters gather their answer in a Result property
 * during the visit, and setters keep the value to apply in a Value property, so an instance holds
 * per-call state and cannot serve two visits at once. The outline classes recurse into the items
 * of groups and locked canvases, while the fill classes act on the container's own properties.
 * Graphic frames are left alone, so a frame visited by itself yields an empty color or a width of
 * 0.
 */
#region Using Directives

using System;
using System.Drawing;

using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Options;
using CYMENEX.IxriVik.Printing;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Native;

#endregion

namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectFillColorGetter
	/// <summary>
	/// Returns the color of a solid fill, or DXColor.Empty when the fill is of any other kind; each
	/// Visit overload only chooses which fill to inspect.
	/// </summary>
	public class DrawingObjectFillColorGetter : IDrawingObjectVisitor {
		#region Properties
		/// <summary>
		/// Written by the Visit overload that Accept dispatches to, and read back by Get as soon as
		/// Accept returns.
		/// </summary>
		Color Result { get; set; }
		#endregion
		public Color Get(IDrawingObject drawingObject) {
			drawingObject.Accept(this);
			return Result;
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			Result = GetFillColor(shape.ShapeProperties);
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			Result = GetFillColor(connector.ShapeProperties);
		}
		/// <summary>
		/// A canvas keeps its fill on its background rather than in shape properties.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			Result = GetFillColor(canvas.Background.Fill);
		}
		/// <summary>
		/// Frames report no fill color at all.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
			Result = DXColor.Empty;
		}
		/// <summary>
		/// Groups and locked canvases report their own group fill, not a color derived from their
		/// items.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			Result = GetFillColor(group.GroupShapeProperties);
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			Result = GetFillColor(lockedCanvas.GroupShapeProperties);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			Result = GetFillColor(picture.ShapeProperties);
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			Result = GetFillColor(embeddedObject.ShapeProperties);
		}		
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			Result = GetFillColor(watermark.ShapeProperties);
		}
		#endregion
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			Result = GetFillColor(chart.ShapeProperties);
		}
		Color GetFillColor(ShapePropertiesBase shapeProperties) {
			return GetFillColor(shapeProperties.Fill);
		}
		/// <summary>
		/// Gradient, pattern or no fill all fall through to empty, so callers cannot tell "no fill"
		/// from "non-solid fill" by this result alone.
		/// </summary>
		Color GetFillColor(IDrawingFill fill) {
			DrawingSolidFill solidFill = fill as DrawingSolidFill;
			return (solidFill != null)?solidFill.Color.FinalColor:DXColor.Empty;
		}
	}
	#endregion
	#region DrawingObjectFillColorSetter
	/// <summary>
	/// Replaces the target's fill with a new solid fill created in the document model; unlike the
	/// outline setters it does not descend into group items.
	/// </summary>
	public class DrawingObjectFillColorSetter : IDrawingObjectVisitor {
		public DrawingObjectFillColorSetter(DocumentModel documentModel) {
			this.DocumentModel = documentModel;
		}
		#region Properties
		Color Value { get; set; }
		DocumentModel DocumentModel { get; set; }
		#endregion
		/// <summary>
		/// Value must be stored before Accept because the explicit Visit methods read it instead of
		/// taking a parameter.
		/// </summary>
		public void Set(IDrawingObject drawingObject, Color value) {
			this.Value = value;
			drawingObject.Accept(this);
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			SetFillColor(shape.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			SetFillColor(connector.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			// The canvas background gets a new solid fill object rather than having its existing
			// fill recolored.
			canvas.Background.Fill = DrawingSolidFill.Create(DocumentModel, Value);
		}
		/// <summary>
		/// Frames are left unchanged.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
			return;
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			SetFillColor(group.GroupShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			SetFillColor(lockedCanvas.GroupShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			SetFillColor(picture.ShapeProperties, Value);
		}		
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			SetFillColor(embeddedObject.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			SetFillColor(watermark.ShapeProperties, Value);
		}
		#endregion
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			SetFillColor(chart.ShapeProperties, Value);
		}
		void SetFillColor(ShapePropertiesBase shapeProperties, Color value) {
			shapeProperties.Fill = DrawingSolidFill.Create(DocumentModel, value);
		}
	}
	#endregion
	#region DrawingObjectOutlineColorGetter
	/// <summary>
	/// Computes one outline color for an object or for all leaves of a group: equal colors collapse
	/// to that color, and differing ones collapse to empty.
	/// </summary>
	public class DrawingObjectOutlineColorGetter : IDrawingObjectVisitor {
		#region Properties
		/// <summary>
		/// Null until the first leaf is seen; it stays null, and so reads as empty, for an empty
		/// group or a lone frame.
		/// </summary>
		Nullable<Color> Result { get; set; }
		#endregion
		public Color Get(IDrawingObject drawingObject) {
			drawingObject.Accept(this);
			return GetResult();
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			SetResult(GetOutlineColor(shape.ShapeProperties));
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			SetResult(GetOutlineColor(connector.ShapeProperties));
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			// For a canvas the outline is read from its Whole part.
			SetResult(GetOutlineColor(canvas.Whole.Outline));
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
			return;
		}
		/// <summary>
		/// A group contributes nothing itself; each item is visited with this same instance so
		/// SetResult accumulates over all of them, nested groups included.
		/// </summary>
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			foreach (IDrawingObject item in group.Items)
				item.Accept(this);
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			foreach (IDrawingObject item in lockedCanvas.Items)
				item.Accept(this);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			SetResult(GetOutlineColor(picture.ShapeProperties));
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			SetResult(GetOutlineColor(embeddedObject.ShapeProperties));
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			SetResult(GetOutlineColor(watermark.ShapeProperties));
		}
		#endregion
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			SetResult(GetOutlineColor(chart.ShapeProperties));
		}
		/// <summary>
		/// Folds one leaf color into Result. Trace: red then red keeps red; red then blue gives
		/// Empty, and any later color also compares unequal to Empty, so the result stays Empty.
		/// </summary>
		void SetResult(Color value) {
			if (Result.HasValue && ColorComparer.EqualsByArgb(Result.Value, value))
				return;
			if (!Result.HasValue)
				Result = value;
			else
				Result = DXColor.Empty;
		}
		Color GetResult() {
			return Result ?? DXColor.Empty;
		}
		Color GetOutlineColor(ShapeProperties shapeProperties) {
			return GetOutlineColor(shapeProperties.Outline);
		}
		/// <summary>
		/// A non-solid outline fill, including none, reads as empty, so it counts as different from
		/// any solid-colored sibling.
		/// </summary>
		Color GetOutlineColor(Outline outline) {
			DrawingSolidFill solidFill = outline.Fill as DrawingSolidFill;
			return (solidFill != null) ? solidFill.Color.FinalColor : DXColor.Empty;
		}
	}
	#endregion
	#region DrawingObjectOutlineColorSetter
	/// <summary>
	/// Applies one outline color to the target or, for groups and locked canvases, to every nested
	/// leaf item.
	/// </summary>
	public class DrawingObjectOutlineColorSetter : IDrawingObjectVisitor {
		public DrawingObjectOutlineColorSetter(DocumentModel documentModel) {
			this.DocumentModel = documentModel;
		}
		#region Properties
		Color Value { get; set; }
		DocumentModel DocumentModel { get; set; }
		#endregion
		public void Set(IDrawingObject drawingObject, Color value) {
			this.Value = value;
			drawingObject.Accept(this);
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			SetOutlineColor(shape.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			SetOutlineColor(connector.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			SetOutlineColor(canvas.Whole.Outline, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
			return;
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			foreach (IDrawingObject item in group.Items)
				item.Accept(this);
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			foreach (IDrawingObject item in lockedCanvas.Items)
				item.Accept(this);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			SetOutlineColor(picture.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			SetOutlineColor(embeddedObject.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			SetOutlineColor(watermark.ShapeProperties, Value);
		}
		#endregion
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			SetOutlineColor(chart.ShapeProperties, Value);
		}
		void SetOutlineColor(ShapeProperties shapeProperties, Color value) {
			SetOutlineColor(shapeProperties.Outline, value);
		}
		/// <summary>
		/// An empty or transparent value removes the outline fill by setting DrawingFill.None
		/// instead of creating a transparent solid fill.
		/// </summary>
		void SetOutlineColor(Outline outline, Color value) {
			if (DXColor.IsEmpty(value) || DXColor.IsTransparentColor(value)) {
				outline.Fill = DrawingFill.None;
			}
			else
				outline.Fill = DrawingSolidFill.Create(DocumentModel, value);
		}
	}
	#endregion
	#region DrawingObjectOutlineWidthGetter
	/// <summary>
	/// Uses the same folding scheme as the outline color getter, with 0 standing for both a mixed
	/// and an unknown width.
	/// </summary>
	public class DrawingObjectOutlineWidthGetter : IDrawingObjectVisitor {
		#region Properties
		Nullable<int> Result { get; set; }
		#endregion
		public int Get(IDrawingObject drawingObject) {
			drawingObject.Accept(this);
			return GetResult();
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			SetResult(GetOutlineWidth(shape.ShapeProperties));
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			SetResult(GetOutlineWidth(connector.ShapeProperties));
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			SetResult(GetOutlineWidth(canvas.Whole.Outline));
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
			return;
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			foreach (IDrawingObject item in group.Items)
				item.Accept(this);
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			foreach (IDrawingObject item in lockedCanvas.Items)
				item.Accept(this);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			SetResult(GetOutlineWidth(picture.ShapeProperties));
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			SetResult(GetOutlineWidth(embeddedObject.ShapeProperties));
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			SetResult(GetOutlineWidth(watermark.ShapeProperties));
		}
		#endregion
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			SetResult(GetOutlineWidth(chart.ShapeProperties));
		}
		/// <summary>
		/// Trace: widths 3 then 3 give 3; 3 then 5 give 0. A result of 0 can therefore mean mixed
		/// widths, no leaves, or leaves whose width really is 0.
		/// </summary>
		void SetResult(int value) {
			if (Result.HasValue && Result.Value == value) return;
			if (!Result.HasValue) 
				Result = value;
			else
				Result = 0;
		}
		int GetResult() {
			return Result ?? 0;
		}
		int GetOutlineWidth(ShapeProperties shapeProperties) {
			return GetOutlineWidth(shapeProperties.Outline);
		}
		int GetOutlineWidth(Outline outline) {
			return outline.Width;
		}
	}
	#endregion
	#region DrawingObjectOutlineWidthSetter
	/// <summary>
	/// Writes one outline width to the target, or recursively to every leaf of groups and locked
	/// canvases; the value is stored as given, with no range check.
	/// </summary>
	public class DrawingObjectOutlineWidthSetter : IDrawingObjectVisitor {
		public DrawingObjectOutlineWidthSetter(DocumentModel documentModel) {
			this.DocumentModel = documentModel;
		}
		#region Properties
		int Value { get; set; }
		DocumentModel DocumentModel { get; set; }
		#endregion
		public void Set(IDrawingObject drawingObject, int value) {
			this.Value = value;
			drawingObject.Accept(this);
		}
		#region IDrawingObjectVisitor Members
		void IDrawingObjectVisitor.Visit(ModelShape shape) {
			SetOutlineWidth(shape.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelConnector connector) {
			SetOutlineWidth(connector.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas) {
			SetOutlineWidth(canvas.Whole.Outline, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame) {
			return;
		}
		void IDrawingObjectVisitor.Visit(ModelGroup group) {
			foreach (IDrawingObject item in group.Items)
				item.Accept(this);
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas) {
			foreach (IDrawingObject item in lockedCanvas.Items)
				item.Accept(this);
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture) {
			SetOutlineWidth(picture.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(EmbeddedObject embeddedObject) {
			SetOutlineWidth(embeddedObject.ShapeProperties, Value);
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark) {
			SetOutlineWidth(watermark.ShapeProperties, Value);
		}
		#endregion
		void IDrawingObjectVisitor.Visit(ModelChart chart) {
			SetOutlineWidth(chart.ShapeProperties, Value);
		}
		void SetOutlineWidth(ShapeProperties shapeProperties, int value) {
			SetOutlineWidth(shapeProperties.Outline, value);
		}
		void SetOutlineWidth(Outline outline, int value) {
			outline.Width = value;
		}
	}
	#endregion
}
