/*
 * Wraps a drawing-object run of a subdocument's piece table as a public shape, and exposes the
 * text settings of a shape's text box. NativeShape looks up the run by its index and builds a
 * companion NativeDrawingObject for the format-specific members. It routes each property to that
 * wrapper, to the run's non-visual properties or to its container properties, converting between
 * API units and model units through the owning subdocument. Setters that change two values go
 * through DocumentModel.DoAtomicAction so both change in one step. When its run is about to be
 * removed, the shape releases itself and its drawing-object wrapper; NativeTextBox likewise
 * returns the subdocument it obtained for the text box content.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export.Pdf;
using CYMENEX.IxriVik.Export;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Export;
using CYMENEX.Office;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Office.Drawing.Geometry.Presets;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Options;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Export.OpenDocument;
using System.Collections.Generic;
using CYMENEX.IxriVik.Native;
using CYMENEX.IxriVik.Export.Odf;
using CYMENEX.Office.DrawingML;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeShape
	internal class NativeShape : ModelObjectWrapper<DrawingObjectContainerRun>, Shape, DrawingObject, DocumentImage {
		#region Static Methods
		/// <summary>
		/// The cast uses as, so this returns null when the run at runIndex is not a
		/// DrawingObjectContainerRun; both arguments are checked first so the lookup never
		/// dereferences null.
		/// </summary>
		static DrawingObjectContainerRun GetDrawingObjectRun(NativeSubDocument document, RunIndex runIndex) {
			Guard.ArgumentNotNull(document, "document");
			Guard.ArgumentNotNull(runIndex, "runIndex");
			return document.PieceTable.Runs[runIndex] as DrawingObjectContainerRun;
		}
		#endregion
		/// <summary>
		/// One-position range over the run's start; RunIndex, LogPosition and ParagraphIndex below
		/// all read from its start rather than from a separately stored index.
		/// </summary>
		readonly NativeDocumentRange range;
		/// <summary>
		/// Cached wrapper around the click hyperlink, rebuilt by UpdateHyperlink whenever the
		/// model's hyperlink properties no longer match it.
		/// </summary>
		NativeHyperlink hyperlink;
		/// <summary>
		/// Last wrap side known to this wrapper, returned when the model's text wrap carries no
		/// side.
		/// </summary>
		TextWrappingSide textWrappingSide;
		internal NativeShape(NativeSubDocument document, RunIndex runIndex)
			: base(GetDrawingObjectRun(document, runIndex)) {
			this.Document = document;
			// The factory builds the type-specific wrapper for the model drawing object; it runs
			// after base construction because ModelDrawingObject reads the wrapped run.
			this.DrawingObject = new NativeDrawingObjectFactory(document, null).Create(ModelDrawingObject, this);
			DocumentModelPosition start = DocumentModelPosition.FromRunStart(document.PieceTable, runIndex);
			DocumentModelPosition end = start.Clone();
			// The drawing object occupies one log position, so the end is the start plus one; a
			// run starting at position 120 yields the range 120 to 121.
			end.LogPosition = start.LogPosition + 1;
			range = new NativeDocumentRange(document.MainDocument, start, end);
			// Releasing the wrapper when its run is removed keeps later property access from
			// reaching a run that is no longer in the piece table.
			DrawingObjectRun.BeforeRunRemove += OnBeforeRunRemove;
		}
		internal NativeDrawingObject DrawingObject { get; private set; }
		NonVisualDrawingObjectProperties DrawingObjectProperties { get { return DrawingObjectRun.DrawingObjectProperties; } }
		internal IDrawingObject ModelDrawingObject { get { return DrawingObjectRun.DrawingObject; } }
		protected internal RunIndex RunIndex { get { return range.Start.Position.RunIndex; } }
		internal DocumentLogPosition LogPosition { get { return range.Start.LogPosition; } }
		internal ParagraphIndex ParagraphIndex { get { return range.Start.Position.ParagraphIndex; } }
		protected internal DrawingObjectContainerRun DrawingObjectRun { get { return ModelObject; } }
		internal NativeSubDocument Document { get; private set; }
		internal DrawingObjectContainerProperties ContainerProperties { get { return DrawingObjectRun.ContainerProperties; } }
		internal DocumentModel DocumentModel { get { return Document.DocumentModel; } }
		internal PieceTable PieceTable { get { return Document.PieceTable; } }
		public DocumentModelUnitConverter UnitConverter { get { return DocumentModel.UnitConverter; } }
		/// <summary>
		/// Null means the shape has no click hyperlink; AddHyperlink and DeleteHyperlink switch
		/// between the two states through this setter.
		/// </summary>
		internal HyperlinkProperties HyperlinkProperties { get { return DrawingObjectProperties.ClickHyperlink; } set { DrawingObjectProperties.ClickHyperlink = value; } }
		public TextWrappingType TextWrapping { get { return GetTextWrapping(DrawingObjectRun.TextWrap.Type); } set { SetTextWrapping(value); } }
		public TextWrappingSide TextWrappingSide { get { return GetTextWrappingSide(); } set { SetTextWrappingSide(value); } }
		/// <summary>
		/// The name is written to both the drawing-object wrapper and the non-visual properties so
		/// the two copies stay equal; the getter reads only the properties.
		/// </summary>
		public string Name { get { return DrawingObjectProperties.Name; } set { DrawingObject.Name = value; DrawingObjectProperties.Name = value; } }
		public DocumentRange Range { get { CheckIsReleased(); return range; } }
		/// <summary>
		/// Scale is derived from the current Size by the drawing-object wrapper, and setting it
		/// writes back a new Size computed from the requested factor.
		/// </summary>
		public virtual float ScaleX { get { return DrawingObject.GetScaleX(Size); } set { Size = DrawingObject.SetScaleX(Size, value); } }
		public virtual float ScaleY { get { return DrawingObject.GetScaleY(Size); } set { Size = DrawingObject.SetScaleY(Size, value); } }
		public float RotationAngle { get { return DrawingObject.RotationAngle; } set { DrawingObject.RotationAngle = value; } }
		public PointF Offset {
			get { return new PointF(OffsetX, OffsetY); }
			set {
				// Both offsets change inside one atomic model action, so the pair is applied as a
				// single step rather than two separate edits.
				DocumentModel.DoAtomicAction(() =>
				{
					OffsetX = value.X;
					OffsetY = value.Y;
				});
			}
		}
		public SizeF OriginalSize { get { return DrawingObject.OriginalSize; } }
		/// <summary>
		/// Each dimension is converted from API units to model units, and the pair is assigned to
		/// the model object together.
		/// </summary>
		public SizeF Size { get { return new SizeF(Width, Height); } set { int width = Document.UnitsToModelUnits(value.Width); int height = Document.UnitsToModelUnits(value.Height); ModelObject.Size = new Size(width, height); } }
		/// <summary>
		/// The casts map by underlying numeric value, so each API member corresponds to the model
		/// member with the same value; the same holds for the position types below.
		/// </summary>
		public ShapeHorizontalAlignment HorizontalAlignment { get { return (ShapeHorizontalAlignment)ContainerProperties.HorizontalPositionAlignment; } set { ContainerProperties.HorizontalPositionAlignment = (DrawingObjectHorizontalPositionAlignment)value; } }
		public ShapeVerticalAlignment VerticalAlignment { get { return (ShapeVerticalAlignment)ContainerProperties.VerticalPositionAlignment; } set { ContainerProperties.VerticalPositionAlignment = (DrawingObjectVerticalPositionAlignment)value; } }
		public ShapeRelativeHorizontalPosition RelativeHorizontalPosition { get { return (ShapeRelativeHorizontalPosition)ContainerProperties.HorizontalPositionType; } set { ContainerProperties.HorizontalPositionType = (DrawingObjectHorizontalPositionType)value; } }
		public ShapeRelativeVerticalPosition RelativeVerticalPosition { get { return (ShapeRelativeVerticalPosition)ContainerProperties.VerticalPositionType; } set { ContainerProperties.VerticalPositionType = (DrawingObjectVerticalPositionType)value; } }
		public int ZOrder { get { return ContainerProperties.ZOrder; } set { ContainerProperties.ZOrder = value; } }
		/// <summary>
		/// Turning the lock on also resizes a model DrawingObject so its proportions match
		/// OriginalSize; turning it off only clears the flag, and other drawing-object kinds only
		/// get the flag.
		/// </summary>
		public bool LockAspectRatio { get { return DrawingObjectRun.GraphicFrameProperties.Locks.NoChangeAspect; } set { DrawingObjectRun.GraphicFrameProperties.Locks.NoChangeAspect = value; if ((DrawingObjectRun.DrawingObject as Model.DrawingObject) != null && value) ((Model.DrawingObject) DrawingObjectRun.DrawingObject).RecalculateSizeKeepAspectRatio(OriginalSize); } }
		/// <summary>
		/// Margins are the distances between the shape and surrounding text, stored in model units
		/// and returned as float API units.
		/// </summary>
		public float MarginTop { get { return Document.ModelUnitsToUnitsF(ContainerProperties.TopDistance); } set { ContainerProperties.TopDistance = Document.UnitsToModelUnits(value); } }
		public float MarginBottom { get { return Document.ModelUnitsToUnitsF(ContainerProperties.BottomDistance); } set { ContainerProperties.BottomDistance = Document.UnitsToModelUnits(value); } }
		public float MarginLeft { get { return Document.ModelUnitsToUnitsF(ContainerProperties.LeftDistance); } set { ContainerProperties.LeftDistance = Document.UnitsToModelUnits(value); } }
		public float MarginRight { get { return Document.ModelUnitsToUnitsF(ContainerProperties.RightDistance); } set { ContainerProperties.RightDistance = Document.UnitsToModelUnits(value); } }
		/// <summary>
		/// Null when the drawing object has no picture format; in that case the PictureUri setter
		/// does nothing.
		/// </summary>
		public OfficeImage Picture { get { return DrawingObject.PictureFormat?.Picture; } }
		public TextBox TextBox { get { return DrawingObject.ShapeFormat?.TextBox; } }
		public string PictureUri { get { return DrawingObject.PictureFormat?.PictureUri; } set { if (DrawingObject.PictureFormat != null) DrawingObject.PictureFormat.PictureUri = value; } }
		public ShapeFill Fill { get { return DrawingObject.Fill; } }
		public ShapeLine Line { get { return DrawingObject.Line; } }
		/// <summary>
		/// The cached wrapper is reconciled with the model first, so the result reflects the
		/// current click hyperlink, or is null when there is none.
		/// </summary>
		public Hyperlink Hyperlink {
			get {
				if (ShouldUpdateHyperlink())
					UpdateHyperlink();
				return hyperlink;
			}
		}
		/// <summary>
		/// The previous wrapper is marked invalid before it is dropped; a new one is created only
		/// when the model has hyperlink properties.
		/// </summary>
		void UpdateHyperlink() {
			if (hyperlink != null) {
				hyperlink.IsValid = false;
				hyperlink = null;
			}
			if(HyperlinkProperties != null)
				hyperlink = new NativeHyperlink(Document, new FloatingObjectHyperlinkSource(Document.PieceTable, RunIndex, DrawingObjectProperties));
		}
		/// <summary>
		/// True when exactly one of the model properties and the cached wrapper exists, or when
		/// both exist but the model's hyperlink info differs from the wrapper's; the last check is
		/// reached only with a non-null wrapper, since the first two cover the other cases.
		/// </summary>
		bool ShouldUpdateHyperlink() {
			if (HyperlinkProperties == null && hyperlink != null)
				return true;
			if (HyperlinkProperties != null && hyperlink == null)
				return true;
			return HyperlinkProperties != null && !HyperlinkProperties.Info.Equals(hyperlink.HyperlinkInfo);
		}
		/// <summary>
		/// Empty hyperlink properties are created only if none exist, so calling this twice returns
		/// a wrapper for the same hyperlink instead of replacing it.
		/// </summary>
		public Hyperlink AddHyperlink() {
			if (HyperlinkProperties == null)
				HyperlinkProperties = new HyperlinkProperties(DrawingObjectRun.PieceTable);
			return Hyperlink;
		}
		/// <summary>
		/// Clearing the properties is enough; the next Hyperlink read sees the mismatch,
		/// invalidates the cached wrapper and returns null.
		/// </summary>
		public void DeleteHyperlink() {
			HyperlinkProperties = null;
		}
		public bool LockAnchor { get { return ContainerProperties.Locked; } set { ContainerProperties.Locked = value; } }
		public ShapeType Type { get { return DrawingObject.Type; } }
		/// <summary>
		/// Values that convert to zero or fewer model units are raised to 1, so the run never gets
		/// an empty width; Height does the same.
		/// </summary>
		public float Width { get { return Document.ModelUnitsToUnitsF(DrawingObjectRun.Width); } set { DrawingObjectRun.Width = Math.Max(1, Document.UnitsToModelUnits(value)); } }
		public float Height { get { return Document.ModelUnitsToUnitsF(DrawingObjectRun.Height); } set { DrawingObjectRun.Height = Math.Max(1, Document.UnitsToModelUnits(value)); } }
		public SizeF SizeRelative {
			get { return new SizeF(WidthRelative, HeightRelative); }
			set { DocumentModel.DoAtomicAction(() => { WidthRelative = value.Width; HeightRelative = value.Height; }); }
		}
		/// <summary>
		/// The value is converted to the model's integer percentage and passed through
		/// ValidateRelativeSize, and the existing From reference is kept when the new size is
		/// stored.
		/// </summary>
		public float WidthRelative { get { return (float) DrawingValueConverter.FromPercentage(ContainerProperties.RelativeHorizontalSize.Width); } set { int width = DrawingValueConverter.ToPercentage(value); DrawingObjectRelativeHorizontalSize size = ContainerProperties.RelativeHorizontalSize; ContainerProperties.RelativeHorizontalSize = new DrawingObjectRelativeHorizontalSize(size.From, ValidateRelativeSize(width)); } }
		public float HeightRelative { get { return (float) DrawingValueConverter.FromPercentage(ContainerProperties.RelativeVerticalSize.Height); } set { int height = DrawingValueConverter.ToPercentage(value); DrawingObjectRelativeVerticalSize size = ContainerProperties.RelativeVerticalSize; ContainerProperties.RelativeVerticalSize = new DrawingObjectRelativeVerticalSize(size.From, ValidateRelativeSize(height)); } }
		public float OffsetX {
			get { return Document.ModelUnitsToUnits(ContainerProperties.HorizontalOffset); }
			set {
				// Only a converted offset of exactly 0 has an absolute value below 1, so a zero
				// offset is stored as 1 model unit and any other value is stored as converted.
				int offset = Document.UnitsToModelUnits(value);
				if (Math.Abs(offset) < 1)
					offset = 1;
				ContainerProperties.HorizontalOffset = offset;
			}
		}

		public float OffsetY {
			get { return Document.ModelUnitsToUnits(ContainerProperties.VerticalOffset); }
			set {
				int offset = Document.UnitsToModelUnits(value);
				if (Math.Abs(offset) < 1)
					offset = 1;
				ContainerProperties.VerticalOffset = offset;
			}
		}
		public PointF OffsetRelative {
			get { return new PointF(OffsetXRelative, OffsetYRelative); }
			set {
				DocumentModel.DoAtomicAction(() => {
					OffsetXRelative = value.X;
					OffsetYRelative = value.Y;
				});
			}
		}
		/// <summary>
		/// Relative offsets are converted to the model's integer percentage and clamped to plus or
		/// minus 1000000 by ValidateRelativeOffset.
		/// </summary>
		public float OffsetXRelative { get { return (float) DrawingValueConverter.FromPercentage(ContainerProperties.PercentHorizontalOffset); } set { ContainerProperties.PercentHorizontalOffset = ValidateRelativeOffset(DrawingValueConverter.ToPercentage(value)); } }
		public float OffsetYRelative { get { return (float) DrawingValueConverter.FromPercentage(ContainerProperties.PercentVerticalOffset); } set { ContainerProperties.PercentVerticalOffset = ValidateRelativeOffset(DrawingValueConverter.ToPercentage(value)); } }
		/// <summary>
		/// Changing the reference frame rebuilds the relative size with the new From and the
		/// existing width, because the size value is replaced as a whole.
		/// </summary>
		public ShapeRelativeHorizontalSize RelativeHorizontalSize { get { return (ShapeRelativeHorizontalSize)ContainerProperties.RelativeHorizontalSize.From; } set { DrawingObjectRelativeHorizontalSize size = ContainerProperties.RelativeHorizontalSize; ContainerProperties.RelativeHorizontalSize = new DrawingObjectRelativeHorizontalSize((DrawingObjectRelativeFromHorizontal)value, size.Width); } }
		public ShapeRelativeVerticalSize RelativeVerticalSize { get { return (ShapeRelativeVerticalSize)ContainerProperties.RelativeVerticalSize.From; } set { DrawingObjectRelativeVerticalSize size = ContainerProperties.RelativeVerticalSize; ContainerProperties.RelativeVerticalSize = new DrawingObjectRelativeVerticalSize((DrawingObjectRelativeFromVertical)value, size.Height); } }
		public string Title { get { return DrawingObjectProperties.Title; } set { DrawingObjectProperties.Title = value; } }
		/// <summary>
		/// Description, Decorative and AltText are written to both the wrapper and the non-visual
		/// properties, like Name; Title goes only to the properties.
		/// </summary>
		public string Description { get { return DrawingObjectProperties.Description; } set { DrawingObject.Description = value; DrawingObjectProperties.Description = value; } }
		public bool Decorative { get { return DrawingObjectProperties.Decorative; } set { DrawingObject.Decorative = value; DrawingObjectProperties.Decorative = value; } }
		public string AltText { get { return DrawingObjectProperties.AltText; } set { DrawingObject.AltText = value; DrawingObjectProperties.AltText = value; } }
		public int Id { get { return DrawingObjectProperties.Id; } }
		public virtual ConnectorFormat ConnectorFormat { get { return DrawingObject.ConnectorFormat; } }
		public virtual ShapeFormat ShapeFormat { get { return DrawingObject.ShapeFormat; } }
		public virtual PictureFormat PictureFormat { get { return DrawingObject.PictureFormat; } }
		public virtual OleFormat OleFormat { get { return DrawingObject.OleFormat; } }
		public virtual ActiveXFormat ActiveXFormat { get { return DrawingObject.ActiveXFormat; } }
		public ChartFormat ChartFormat { get { return DrawingObject.ChartFormat; } }
		public virtual WatermarkFormat WatermarkFormat { get { return DrawingObject.WatermarkFormat; } }
		public virtual GroupShapeCollection GroupItems { get { return DrawingObject.GroupItems; } }
		public virtual CanvasShapeCollection CanvasItems { get { return DrawingObject.CanvasItems; } }
		/// <summary>
		/// Explicit DocumentImage members forward to PictureUri and Picture, so both interfaces see
		/// the same data.
		/// </summary>
		string DocumentImage.Uri { get { return PictureUri; } set { PictureUri = value; } }
		OfficeImage DocumentImage.Image { get { return Picture; } }
		/// <summary>
		/// Values below 1000 become 0, not 1000, and values above 1000000 are capped; 500 is stored
		/// as 0, 2000 stays 2000, and 2000000 is stored as 1000000.
		/// </summary>
		int ValidateRelativeSize(int value) {
			if (value < 1000)
				value = 0;
			if (value > 1000000)
				value = 1000000;
			return value;
		}
		/// <summary>
		/// Clamps into the range -1000000 to 1000000; -1500000 becomes -1000000, while values
		/// inside the range pass unchanged.
		/// </summary>
		int ValidateRelativeOffset(int value) {
			if (value < -1000000)
				value = -1000000;
			if (value > 1000000)
				value = 1000000;
			return value;
		}
		void OnBeforeRunRemove(object sender, EventArgs e) {
			ReleaseModelObject();
		}
		TextWrappingType GetTextWrapping(DrawingObjectTextWrapType wrapType) {
			// An inline run reports InLineWithText whatever wrap type is stored, so the inline
			// flag takes precedence.
			if (DrawingObjectRun.Inline)
				return TextWrappingType.InLineWithText;
			switch(wrapType) {
				// The model has one None wrap type for both floating cases, and
				// DisplayBehindDocumentText decides between behind and in front of text.
				case DrawingObjectTextWrapType.None:
					if(ContainerProperties.DisplayBehindDocumentText)
						return TextWrappingType.BehindText;
					else
						return TextWrappingType.InFrontOfText;
				case DrawingObjectTextWrapType.TopAndBottom:
					return TextWrappingType.TopAndBottom;
				case DrawingObjectTextWrapType.Tight:
					return TextWrappingType.Tight;
				case DrawingObjectTextWrapType.Through:
					return TextWrappingType.Through;
				case DrawingObjectTextWrapType.Square:
					return TextWrappingType.Square;
				default:
					return TextWrappingType.InFrontOfText;
			}
		}
		void SetTextWrapping(TextWrappingType wrapType) {
			// Outside the main and header/footer piece tables only inline wrapping is applied; any
			// other request returns without changing anything.
			if (!ModelDrawingObject.PieceTable.IsMain && ! ModelDrawingObject.PieceTable.IsHeaderFooter && wrapType != TextWrappingType.InLineWithText)
				return;
			// BeginUpdate and EndUpdate bracket the flag and wrap changes so they are applied as
			// one batch.
			Document.BeginUpdate();
			if (wrapType == TextWrappingType.InLineWithText)
				DrawingObjectRun.Inline = true;
			else {
				DrawingObjectRun.Inline = false;
				if(wrapType == TextWrappingType.BehindText)
					ContainerProperties.DisplayBehindDocumentText = true;
				else
					ContainerProperties.DisplayBehindDocumentText = false;
				// The accessor reads the current wrap side and polygon so that recreating the wrap
				// with a new type keeps them; a missing side becomes the side enum's default
				// value.
				TextWrapPropertiesAccessor accessor = new TextWrapPropertiesAccessor(DrawingObjectRun.TextWrap);
				DrawingObjectRun.CreateTextWrap(GetTextWrapType(wrapType), accessor.WrapSide.GetValueOrDefault(), accessor.WrapPolygon);
			}
			Document.EndUpdate();
		}
		TextWrappingSide GetTextWrappingSide() {
			// Reading the side refreshes the cached field from the model, so a later read with no
			// model side returns the last side seen or set.
			DrawingObjectTextWrapSide? wrappingSide = new TextWrapPropertiesAccessor(DrawingObjectRun.TextWrap).WrapSide;
			if (wrappingSide == null)
				return textWrappingSide;
			textWrappingSide = ConvertWrapSide(wrappingSide);
			return textWrappingSide;
		}
		void SetTextWrappingSide(TextWrappingSide value) {
			textWrappingSide = value;
			// The wrap is recreated with its current type and the new side, with null passed as
			// the polygon.
			DrawingObjectRun.CreateTextWrap(DrawingObjectRun.TextWrap.Type, ConvertWrapSide(value), null);
		}
		/// <summary>
		/// Any value not listed, including Both, maps to Both.
		/// </summary>
		static DrawingObjectTextWrapSide ConvertWrapSide(TextWrappingSide value) {
			switch(value) {
				case TextWrappingSide.Largest: return DrawingObjectTextWrapSide.Largest;
				case TextWrappingSide.Left: return DrawingObjectTextWrapSide.Left;
				case TextWrappingSide.Right: return DrawingObjectTextWrapSide.Right;
				default: return DrawingObjectTextWrapSide.Both;
			}
		}
		/// <summary>
		/// Null and Both both fall to the default and return Both.
		/// </summary>
		static TextWrappingSide ConvertWrapSide(DrawingObjectTextWrapSide? wrappingSide) {
			switch(wrappingSide) {
				case DrawingObjectTextWrapSide.Largest:return TextWrappingSide.Largest;
				case DrawingObjectTextWrapSide.Left: return TextWrappingSide.Left;
				case DrawingObjectTextWrapSide.Right: return TextWrappingSide.Right;
				default: return TextWrappingSide.Both;
			}
		}
		/// <summary>
		/// InLineWithText, BehindText and InFrontOfText all map to None; the inline flag and
		/// DisplayBehindDocumentText carry the difference.
		/// </summary>
		DrawingObjectTextWrapType GetTextWrapType(TextWrappingType wrappingType) {
			switch(wrappingType) {
				case TextWrappingType.Square: return DrawingObjectTextWrapType.Square;
				case TextWrappingType.Tight: return DrawingObjectTextWrapType.Tight;
				case TextWrappingType.Through: return DrawingObjectTextWrapType.Through;
				case TextWrappingType.TopAndBottom: return DrawingObjectTextWrapType.TopAndBottom;
				default: return DrawingObjectTextWrapType.None;
			}
		}
		/// <summary>
		/// The drawing-object wrapper is released before the base class finishes releasing this
		/// shape.
		/// </summary>
		protected override void OnModelObjectReleased() {
			DrawingObject.ReleaseModelObject();
			base.OnModelObjectReleased();
		}
	}
	#endregion
	#region NativeTextBox
	/// <summary>
	/// Exposes a model shape's text body settings and the subdocument that holds its text; that
	/// subdocument is obtained from the main document at construction and returned to it on
	/// release.
	/// </summary>
	internal class NativeTextBox : ModelObjectWrapper<ModelShape>, TextBox {
		readonly NativeSubDocument document;
		readonly NativeSubDocument textBoxContentDocument;
		internal NativeTextBox(NativeSubDocument document, ModelShape modelShape)
			: base(modelShape) {
			Guard.ArgumentNotNull(document, "document");
			Guard.ArgumentNotNull(modelShape, "modelShape");
			this.document = document;
			// The text content lives in its own piece table, which the main document maps to a
			// native subdocument.
			this.textBoxContentDocument = document.MainDocument.GetNativeSubDocument(modelShape.TextBox.Content.PieceTable);
		}
		DrawingTextBodyProperties BodyProperties { get { return ModelObject.BodyProperties; } }
		DrawingTextInset Inset { get { return BodyProperties.Inset; } }
		public SubDocument Document {
			get {
				// Validity is checked on every access before the content document is returned.
				textBoxContentDocument.CheckValid();
				return textBoxContentDocument;
			}
		}
		public float MarginTop { get { return document.ModelUnitsToUnitsF(Inset.Top); } set { Inset.Top = document.UnitsToModelUnits(value); } }
		public float MarginBottom { get { return document.ModelUnitsToUnitsF(Inset.Bottom); } set { Inset.Bottom = document.UnitsToModelUnits(value); } }
		public float MarginLeft { get { return document.ModelUnitsToUnitsF(Inset.Left); } set { Inset.Left = document.UnitsToModelUnits(value); } }
		public float MarginRight { get { return document.ModelUnitsToUnitsF(Inset.Right); } set { Inset.Right = document.UnitsToModelUnits(value); } }
		/// <summary>
		/// Only AutoFit.Shape reads as Auto; every other fit value reads as Fixed, and setting
		/// Fixed stores None.
		/// </summary>
		public TextBoxSizeRule HeightRule {
			get { return BodyProperties.AutoFit == DrawingTextAutoFit.Shape ? TextBoxSizeRule.Auto : TextBoxSizeRule.Fixed; }
			set {
				if (value == TextBoxSizeRule.Auto)
					BodyProperties.AutoFit = DrawingTextAutoFit.Shape;
				else
					BodyProperties.AutoFit = DrawingTextAutoFit.None;
			}
		}
		/// <summary>
		/// The API flag is the inverse of UprightText, and the setter writes only when the value
		/// actually changes.
		/// </summary>
		public bool RotateTextWithShape {
			get { return !BodyProperties.UprightText; }
			set {
				if (value != RotateTextWithShape)
					BodyProperties.UprightText = !value;
			}
		}
		public VerticalTextAlignmentType VerticalTextAlignment {
			get {
				// Anchors other than Center and Bottom read as Top, and any value other than
				// Center or Bottom is stored as Top.
				switch (BodyProperties.Anchor) {
					case DrawingTextAnchoringType.Center: return VerticalTextAlignmentType.Center;
					case DrawingTextAnchoringType.Bottom: return VerticalTextAlignmentType.Bottom;
					default:
						return VerticalTextAlignmentType.Top;
				}
			}
			set {
				switch (value) {
					case VerticalTextAlignmentType.Center: BodyProperties.Anchor = DrawingTextAnchoringType.Center; break;
					case VerticalTextAlignmentType.Bottom: BodyProperties.Anchor = DrawingTextAnchoringType.Bottom; break;
					default:
						BodyProperties.Anchor = DrawingTextAnchoringType.Top;
						break;
				}
			}
		}
		public bool ResizeShapeToFitText {
			// A text wrapping of None reads as resizing the shape to fit its text; turning this
			// off stores Square wrapping.
			get { return BodyProperties.TextWrapping == DrawingTextWrappingType.None; }
			set { BodyProperties.TextWrapping = value ? DrawingTextWrappingType.None : DrawingTextWrappingType.Square; }
		}
		/// <summary>
		/// The content subdocument is handed back to the main document after the base release,
		/// pairing with the GetNativeSubDocument call in the constructor.
		/// </summary>
		protected override void OnModelObjectReleased() {
			base.OnModelObjectReleased();
			document.MainDocument.ReleaseNativeSubDocument(textBoxContentDocument);
		}
	}
	#endregion
}
