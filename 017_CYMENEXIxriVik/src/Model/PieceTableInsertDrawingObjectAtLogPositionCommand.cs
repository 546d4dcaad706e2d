/*
 * Commands that insert a drawing object run into a piece table at a log position, reporting the
 * change as a drawing-object insertion. The generic base inserts the run, then takes a fresh id
 * from the model's id manager and gives the run that id and a generated name. Subclasses shape the
 * drawing object before calling it and adjust it afterwards, so anything that reads
 * DrawingObjectRun must come after base.ExecuteCore. Text and picture watermark commands build
 * their own object, insert it floating and visible, size it, and place it centred on the margins
 * behind the text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Model {
	/// <summary>
	/// Inserts any drawing object with a fixed true for the log-position flag, and unlike the
	/// generic base below it assigns no id or name.
	/// </summary>
	public class PieceTableInsertDrawingObjectAtLogPositionCommand : PieceTableInsertObjectAtLogPositionCommand {
		public PieceTableInsertDrawingObjectAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, IDrawingObject drawingObject, bool inline, bool forceVisible)
			: base(pieceTable, logPosition, forceVisible) {
			Guard.ArgumentNotNull(drawingObject, "drawingObject");
			DrawingObject = drawingObject;
			Inline = inline;
		}
		public DrawingObjectRun DrawingObjectRun { get; private set; }
		public IDrawingObject DrawingObject { get; private set; }
		public bool Inline { get; private set; } 
		protected internal override DocumentModelChangeType ChangeType { 
			get { return DocumentModelChangeType.InsertDrawingObject; } 
		}
		protected internal override void ExecuteCore() {
			DrawingObjectRun drawingObjectRun = PieceTable.InsertDrawingObjectRunCore(ParagraphIndex, LogPosition, DrawingObject, Inline, ForceVisible, true, false);
			DrawingObjectRun = drawingObjectRun;
		}
	}
	public abstract class PieceTableInsertDrawingObjectAtLogPositionCommandBase<T> : PieceTableInsertObjectAtLogPositionCommand where T : IDrawingObject {
		/// <summary>
		/// Forwarded to InsertDrawingObjectRunCore in place of the fixed true used by the
		/// non-generic command.
		/// </summary>
		readonly bool CanChangeLogPosition;
		public PieceTableInsertDrawingObjectAtLogPositionCommandBase(PieceTable pieceTable, DocumentLogPosition logPosition, T drawingObject, bool inline, bool forceVisible, bool canChangeLogPosition = true)
			: base(pieceTable, logPosition, forceVisible) {
			Guard.ArgumentNotNull(drawingObject, "drawingObject");
			DrawingObject = drawingObject;
			Inline = inline;
			CanChangeLogPosition = canChangeLogPosition;
		}
		public DrawingObjectRun DrawingObjectRun { get; private set; }
		public T DrawingObject { get; private set; }
		public bool Inline { get; private set; }
		protected internal override DocumentModelChangeType ChangeType {
			get { return DocumentModelChangeType.InsertDrawingObject; }
		}
		protected internal override void ExecuteCore() {
			DrawingObjectRun = PieceTable.InsertDrawingObjectRunCore(ParagraphIndex, LogPosition, DrawingObject, Inline, ForceVisible, CanChangeLogPosition, false);
			// Each inserted run gets a new id from the shared id manager, and its name is
			// generated from the object and that id.
			int drawingObjectId = DocumentModel.DrawingObjectIdManager.GetId();
			DrawingObjectRun.DrawingObjectProperties.Id = drawingObjectId;
			DrawingObjectRun.DrawingObjectProperties.Name = DrawingObjectNameGenerator.Generate(DrawingObject, drawingObjectId);
		}
	}
	public class PieceTableInsertModelShapeAtLogPositionCommand : PieceTableInsertDrawingObjectAtLogPositionCommandBase<ModelShape> {
		public PieceTableInsertModelShapeAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, ModelShape drawingObject, bool inline, bool forceVisible, bool canChangeLogPosition = true)
			: base(pieceTable, logPosition, drawingObject, inline, forceVisible, canChangeLogPosition) {
		}
	}
	public class PieceTableInsertModelWatermarkAtLogPositionCommand : PieceTableInsertDrawingObjectAtLogPositionCommandBase<ModelWatermark> {
		/// <summary>
		/// Single adjust value passed along with the slanted text warp.
		/// </summary>
		const long DefaultWatermarkAdjustValue = 50000;
		/// <summary>
		/// Always inserts a newly created watermark object as floating (inline false) and
		/// force-visible.
		/// </summary>
		public PieceTableInsertModelWatermarkAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, TextWatermarkInsertOptions insertOptions, bool canChangeLogPosition = true)
			: base(pieceTable, logPosition, new ModelWatermark(pieceTable), false, true, canChangeLogPosition) {
				InsertOptions = insertOptions;
		}
		TextWatermarkInsertOptions InsertOptions { get; }
		protected internal override void ExecuteCore() {
			// The watermark must be filled in and sized before the run is created, and the
			// container can only be positioned once the run exists.
			SetWatermark();
			base.ExecuteCore();
			SetWatermarkContainerProperties();
		}
		void SetWatermark() {
			// An empty color leaves the shape's fill untouched.
			if (!InsertOptions.Color.IsEmpty)
				SetTextWatermarkFill();
			DrawingObject.RotationAngle = InsertOptions.WatermarkRotationAngle;
			SetTextProperties();
			DrawingTextBodyProperties bodyProperties = DrawingObject.BodyProperties;
			// Text is warped slanting up, with one adjust value set on the body properties.
			bodyProperties.PresetTextWarp = DrawingPresetTextWarp.TextSlantUp;
			List<long> values = new List<long>() { DefaultWatermarkAdjustValue };
			Office.Import.Binary.BinaryDrawingImportHelper.SetupWordArtAdjustValues(bodyProperties.PresetAdjustValues, values);
		}
		void SetTextWatermarkFill() {
			DrawingSolidFill solidFill = DrawingSolidFill.Create(DocumentModel, InsertOptions.Color);
			// The given opacity is applied to the fill color before the fill is attached to the
			// shape.
			Office.Import.Binary.BinaryDrawingImportHelper.SetupFillOpacity(solidFill.Color, InsertOptions.Opacity);
			DrawingObject.ShapeProperties.Fill = solidFill;
		}
		void SetTextProperties() {
			WatermarkTextProperties textProperties = DrawingObject.TextProperties;
			textProperties.FontName = InsertOptions.FontFamily;
			textProperties.Text = InsertOptions.Text;
			textProperties.AutoSize = InsertOptions.AutoSize;
			// Created after the font name, text and auto-size are set, so those are in place when
			// the adjuster is built.
			WatermarkTextBoundsAdjuster adjuster = new WatermarkTextBoundsAdjuster(DrawingObject);
			// With AutoSize, both font size and text size come from the adjuster; otherwise the
			// requested font size is used and the text is measured at that size.
			textProperties.FontSize = InsertOptions.AutoSize ? adjuster.FontSize : InsertOptions.FontSize;
			Size textSize = InsertOptions.AutoSize ? adjuster.TextSize : adjuster.GetTextSize(textProperties, InsertOptions.FontSize);
			// The measured size is converted from layout units to model units before it becomes
			// the shape's width and height.
			textSize = DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(textSize);
			DrawingObject.ShapeProperties.Transform2D.Cx = textSize.Width;
			DrawingObject.ShapeProperties.Transform2D.Cy = textSize.Height;
		}
		void SetWatermarkContainerProperties() { 
			DrawingObjectContainerProperties containerProperties = DrawingObjectRun.ContainerProperties;
			// Position is set between BeginInit and EndInit: centred horizontally and vertically
			// on the margins, behind the document text.
			containerProperties.BeginInit();
			containerProperties.HorizontalPositionType = DrawingObjectHorizontalPositionType.Margin;
			containerProperties.HorizontalPositionAlignment = DrawingObjectHorizontalPositionAlignment.Center;
			containerProperties.VerticalPositionType = DrawingObjectVerticalPositionType.Margin;
			containerProperties.VerticalPositionAlignment = DrawingObjectVerticalPositionAlignment.Center;
			containerProperties.DisplayBehindDocumentText = true;
			containerProperties.EndInit();
		}
	}
	/// <summary>
	/// Builds a new picture watermark from an image, optionally washed out and scaled; a scale of 0
	/// means the image is sized automatically to the page.
	/// </summary>
	public class PieceTableInsertPictureWatermarkAtLogPositionCommand : PieceTableInsertModelPictureAtLogPositionCommand {
		const int DefaultWatermarkWashedBright = 70000;
		public PieceTableInsertPictureWatermarkAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, Office.Utils.OfficeImage image, bool washout, double scale, bool canChangeLogPosition = true)
			: base(pieceTable, logPosition, new ModelPicture(pieceTable), false, true, canChangeLogPosition) {
				Image = image;
				Washout = washout;
				Scale = scale;
		}
		Office.Utils.OfficeImage Image { get; }
		bool Washout { get; }
		double Scale { get; }
		protected internal override void ExecuteCore() {
			SetPictureWatermark();
			base.ExecuteCore();
			// The id and name are copied from the run only after base.ExecuteCore has created it
			// and assigned them.
			DrawingObject.NonVisualDrawingProperties.Id = DrawingObjectRun.DrawingObjectProperties.Id;
			DrawingObject.NonVisualDrawingProperties.Name = DrawingObjectRun.DrawingObjectProperties.Name;
			SetWatermarkContainerProperties();
		}
		void SetPictureWatermark() {
			DrawingBlipFill blipFill = DrawingObject.BlipFill;
			blipFill.Blip.Image = Image;
			blipFill.Stretch = true;
			if (Washout)
				blipFill.Blip.Effects.Add(new LuminanceEffect(DefaultWatermarkWashedBright, -DefaultWatermarkWashedBright));
			// Scale is compared with exactly 0.0; any other value, including fractions, scales the
			// image directly.
			Size scaledSize = Scale == 0.0 ? CalculateActualSize() : CalculateScaledSize(Scale);
			DrawingObject.ShapeProperties.Transform2D.Cx = scaledSize.Width;
			DrawingObject.ShapeProperties.Transform2D.Cy = scaledSize.Height;
			DrawingObject.NonVisualDrawingProperties.Name = "WordPictureWatermark";
		}
		/// <summary>
		/// Fits the image to the first section's page client area: each ratio divides the page
		/// extent in model units by the image extent in twips, with a floor of 1 twip against
		/// division by zero. The smaller ratio is used but never below 1, so a small image grows to
		/// fit while a large one keeps its own size. Example: ratios 2.5 and 1.8 give 1.8; ratios
		/// 0.6 and 0.9 give 1.
		/// </summary>
		Size CalculateActualSize() {
			DocumentModelUnitToLayoutUnitConverter converter = DocumentModel.ToDocumentLayoutUnitConverter;
			Rectangle pageClientBounds = new Layout.Engine.PageBoundsCalculator(converter).CalculatePageClientBounds(DocumentModel.Sections.First);
			Size imageSizeTwips = Image.SizeInTwips;
			double widthScale = (double)converter.ToModelUnits(pageClientBounds.Width) / Math.Max(1, imageSizeTwips.Width);
			double heightScale = (double)converter.ToModelUnits(pageClientBounds.Height) / Math.Max(1, imageSizeTwips.Height);
			double maxScale = Math.Max(1, Math.Min(widthScale, heightScale));
			return CalculateScaledSize(maxScale);
		}
		/// <summary>
		/// Multiplies the twip size by scale, truncates it to int, then converts it to model units.
		/// Example: 1440 twips at scale 1.5 gives 2160 twips before conversion.
		/// </summary>
		Size CalculateScaledSize(double scale) {
			Size imageSizeTwips = Image.SizeInTwips;
			int width = DocumentModel.UnitConverter.TwipsToModelUnits((int)(scale * imageSizeTwips.Width));
			int height = DocumentModel.UnitConverter.TwipsToModelUnits((int)(scale * imageSizeTwips.Height));
			return new Size(width, height);
		}
		/// <summary>
		/// Same placement as the text watermark: centred on the margins, behind the text.
		/// </summary>
		void SetWatermarkContainerProperties() { 
			DrawingObjectContainerProperties containerProperties = DrawingObjectRun.ContainerProperties;
			containerProperties.BeginInit();
			containerProperties.HorizontalPositionType = DrawingObjectHorizontalPositionType.Margin;
			containerProperties.HorizontalPositionAlignment = DrawingObjectHorizontalPositionAlignment.Center;
			containerProperties.VerticalPositionType = DrawingObjectVerticalPositionType.Margin;
			containerProperties.VerticalPositionAlignment = DrawingObjectVerticalPositionAlignment.Center;
			containerProperties.DisplayBehindDocumentText = true;
			containerProperties.EndInit();
		}
	}
	/// <summary>
	/// Turns the given shape into a text box before insertion: it marks the shape as a text box,
	/// sets the text box preset and attaches a new ShapeTextBox.
	/// </summary>
	public class PieceTableInsertTextBoxAtLogPositionCommand : PieceTableInsertDrawingObjectAtLogPositionCommandBase<ModelShape> {
		public PieceTableInsertTextBoxAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, ModelShape drawingObject, bool inline, bool forceVisible) : base(pieceTable, logPosition, drawingObject, inline, forceVisible, true) { }
		protected internal override void ExecuteCore() {
			DrawingObject.DrawingShapeProperties.TextBox = true;
			DrawingObject.ShapeProperties.ShapeType = Office.Drawing.ShapePreset.TextBox;
			ShapeTextBox textBox = new ShapeTextBox(DocumentModel, default(int?));
			DrawingObject.TextBox = textBox;
			base.ExecuteCore();
		}
	}
	public class PieceTableInsertModelPictureAtLogPositionCommand : PieceTableInsertDrawingObjectAtLogPositionCommandBase<ModelPicture> {
		public PieceTableInsertModelPictureAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, ModelPicture drawingObject, bool inline, bool forceVisible, bool canChangeLogPosition = true)
			: base(pieceTable, logPosition, drawingObject, inline, forceVisible, canChangeLogPosition) {
		}
		/// <summary>
		/// After insertion, copies the run's id and name onto the picture's non-visual properties
		/// so both carry the same values.
		/// </summary>
		protected internal override void ExecuteCore() {
			base.ExecuteCore();
			DrawingObject.NonVisualDrawingProperties.Id = DrawingObjectRun.DrawingObjectProperties.Id;
			DrawingObject.NonVisualDrawingProperties.Name = DrawingObjectRun.DrawingObjectProperties.Name;
		}
	}
	public class PieceTableInsertModelGroupAtLogPositionCommand : PieceTableInsertDrawingObjectAtLogPositionCommandBase<ModelGroup> {
		public PieceTableInsertModelGroupAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, ModelGroup drawingObject, bool inline, bool forceVisible)
			: base(pieceTable, logPosition, drawingObject, inline, forceVisible, true) {
		}
	}
	public class PieceTableInsertModelLockedCanvasAtLogPositionCommand : PieceTableInsertDrawingObjectAtLogPositionCommandBase<ModelLockedCanvas> {
		public PieceTableInsertModelLockedCanvasAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, ModelLockedCanvas drawingObject, bool inline, bool forceVisible)
			: base(pieceTable, logPosition, drawingObject, inline, forceVisible, true) { }
	}
	public class PieceTableInsertModelCanvasAtLogPositionCommand : PieceTableInsertDrawingObjectAtLogPositionCommandBase<ModelCanvas> {
		public PieceTableInsertModelCanvasAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, ModelCanvas drawingObject, bool inline, bool forceVisible)
			: base(pieceTable, logPosition, drawingObject, inline, forceVisible, true) { }
	}
	public class PieceTableInsertModelConnectorAtLogPositionCommand : PieceTableInsertDrawingObjectAtLogPositionCommandBase<ModelConnector> {
		public PieceTableInsertModelConnectorAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, ModelConnector drawingObject, bool inline, bool forceVisible, bool canChangeLogPosition = true)
			: base(pieceTable, logPosition, drawingObject, inline, forceVisible, canChangeLogPosition) { }
		/// <summary>
		/// The straight-connector preset is set only after the run has been inserted.
		/// </summary>
		protected internal override void ExecuteCore() {
			base.ExecuteCore();
			DrawingObject.ShapeProperties.ShapeType = Office.Drawing.ShapePreset.StraightConnector1;
		}
	}
}
