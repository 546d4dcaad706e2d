/*
 * Creates a new shape on a worksheet from a preset and places the created shape in Result.
 * ExecuteCore builds either a connector or an ordinary shape, depending on the preset. It then
 * runs SetupShape and the style setup while the shape is in an update block. The style setup runs
 * inside a nested update block on the ShapeStyle. CreateShapeCommand adds the position and size,
 * and it supplies the concrete style values that subclasses must provide.
 */
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region CreateShapeCommandBase
	public abstract class CreateShapeCommandBase : SpreadsheetModelCommand {
		readonly ShapePreset shapePreset;
		protected CreateShapeCommandBase(Worksheet worksheet, ShapePreset shapePreset)
			: base(worksheet) {
			this.shapePreset = shapePreset;
		}
		/// <summary>
		/// Both setup steps run between BeginUpdate and EndUpdate. The finally block closes the
		/// update even if a setup step throws. Result is assigned only after a successful run.
		/// </summary>
		protected internal override void ExecuteCore() {
			ModelShapeBase shape = CreateShapeInstance();
			shape.BeginUpdate();
			try {
				SetupShape(shape);
				SetupShapeStyle(shape.ShapeStyle);
			} finally {
				shape.EndUpdate();
			}
			Result = shape;
		}
		/// <summary>
		/// Overrides should call this base method first so that the preset, id, name and anchor are
		/// set before their own changes.
		/// </summary>
		protected virtual void SetupShape(ModelShapeBase shape) {
			shape.ShapeProperties.ShapeType = shapePreset;
			// The new id is one above the sheet's current maximum, while the name suffix uses the
			// maximum itself. For example, with a maximum of 4 the shape gets Id 5 and the name
			// "<default name> 4".
			int maxDrawingId = Sheet.DrawingObjects.GetMaxDrawingId();
			shape.DrawingObject.Properties.Id = maxDrawingId + 1;
			shape.DrawingObject.Properties.Name = shape.GetDefaultName() + " " + maxDrawingId;
			shape.AnchorType = AnchorType.TwoCell;
			shape.HasStyle = true;
		}
		ModelShapeBase CreateShapeInstance() {
			ModelShapeBase shape;
			if (IsConnectionShape(shapePreset))
				shape = new ConnectionShape(Worksheet);
			else
				shape = new ModelShape(Worksheet);
			return shape;
		}
		/// <summary>
		/// Only the plain line and the straight, bent and curved connector presets produce a
		/// ConnectionShape. Every other preset yields a ModelShape.
		/// </summary>
		static bool IsConnectionShape(ShapePreset shapePreset) {
			switch (shapePreset) {
				case ShapePreset.Line:
				case ShapePreset.StraightConnector1:
				case ShapePreset.BentConnector2:
				case ShapePreset.BentConnector3:
				case ShapePreset.BentConnector4:
				case ShapePreset.BentConnector5:
				case ShapePreset.CurvedConnector2:
				case ShapePreset.CurvedConnector3:
				case ShapePreset.CurvedConnector4:
				case ShapePreset.CurvedConnector5:
					return true;
			}
			return false;
		}
		void SetupShapeStyle(ShapeStyle shapeStyle) {
			shapeStyle.BeginUpdate();
			try {
				SetupShapeStyleCore(shapeStyle);
			} finally {
				shapeStyle.EndUpdate();
			}
		}
		protected abstract void SetupShapeStyleCore(ShapeStyle shapeStyle);
	}
	#endregion
	#region CreateShapeCommand
	public class CreateShapeCommand : CreateShapeCommandBase {
		readonly float x;
		readonly float y;
		readonly float width;
		readonly float height;
		/// <summary>
		/// x and y may be zero, but width and height must be strictly positive.
		/// </summary>
		public CreateShapeCommand(Worksheet worksheet, ShapePreset shapePreset, float x, float y, float width, float height)
			: base(worksheet, shapePreset) {
			Guard.ArgumentNonNegative(x, "x");
			Guard.ArgumentNonNegative(y, "y");
			Guard.ArgumentPositive(width, "width");
			Guard.ArgumentPositive(height, "height");
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
		/// <summary>
		/// The base setup runs first, and then the coordinates and size given to the constructor
		/// are applied.
		/// </summary>
		protected override void SetupShape(ModelShapeBase shape) {
			base.SetupShape(shape);
			shape.CoordinateX = x;
			shape.CoordinateY = y;
			shape.Width = width;
			shape.Height = height;
		}
		/// <summary>
		/// The line, fill and effect colors use scheme color Accent1, and the font color uses
		/// Light1. The line color also gets a shade transform.
		/// </summary>
		protected override void SetupShapeStyleCore(ShapeStyle shapeStyle) {
			shapeStyle.LineReferenceIdx = 2;
			shapeStyle.FillReferenceIdx = 1;
			shapeStyle.EffectReferenceIdx = 0;
			shapeStyle.FontReferenceIdx = XlFontSchemeStyles.Minor;
			shapeStyle.LineColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Accent1));
			shapeStyle.LineColor.Transforms.Add(new ShadeColorTransform(50000));
			shapeStyle.FillColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Accent1));
			shapeStyle.EffectColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Accent1));
			shapeStyle.FontColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Light1));
		}
	}
	#endregion
}
