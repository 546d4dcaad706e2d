/*
 * Reads BIFF5 drawing object records for text boxes, buttons, pictures, groups and drop-downs from
 * an XlReader and turns each into a document model drawing object. Each builder's ReadCore
 * consumes the record's fields in stream order and keeps what it needs in fields; BuildCore later
 * creates the model object from those fields and the shared ContentBuilder. The fill, outline,
 * name/formula and scroll content objects are created in ReadCore and executed in BuildCore, so
 * BuildCore relies on ReadCore having run first. The group builder pushes onto two ContentBuilder
 * stacks that persist across builders.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	/// Text box builder; the button builder below inherits all of its reading and its run,
	/// alignment and rotation helpers.
	/// </summary>
	public class BIFF5TextDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		/// <summary>
		/// Bound used by the composing path: text bytes before offset BIFF5MaxRecordSize - runsSize
		/// come first, then the runs, then the rest of the text.
		/// </summary>
		const int BIFF5MaxRecordSize = 2080;
		/// <summary>
		/// Runs in stream order; each CharIndex marks where that run starts in text.
		/// </summary>
		readonly List<BIFF5Txoruns> runs = new List<BIFF5Txoruns>();
		/// <summary>
		/// Bit 0x02 adds a shadow in BuildCore.
		/// </summary>
		int structureStyle;
		/// <summary>
		/// 3-bit codes taken from the flags word and mapped by ConvertHorizAlignment and
		/// ConvertVertAlignment.
		/// </summary>
		int horizontalAlignment;
		int verticalAlignment;
		bool lockText;
		/// <summary>
		/// Code 0 to 3 mapped by ApplyRotation.
		/// </summary>
		int rotation;
		/// <summary>
		/// Stays null when textLength is 0 and the composing path is not taken; runs are then empty
		/// too, so ApplyRuns never reads it.
		/// </summary>
		string text;
		/// <summary>
		/// Each read advances the reader, so the order of these calls must match the record layout.
		/// </summary>
		protected override void ReadCore(XlReader reader) {
			FillContent = new BIFF5DrawingObjectFillContent();
			OutlineContent = new BIFF5DrawingObjectOutlineContent();
			NameAndFmlaContent = new BIFF5DrawingObjectNameAndFmlaContent();
			FillContent.Read(reader);
			OutlineContent.Read(reader);
			structureStyle = reader.ReadInt16();
			int textLength = reader.ReadInt16();
			int runsSize = ReadRunsSize(reader);
			ReadFlags(reader);
			rotation = reader.ReadInt16();
			ReadFormInfo(reader, ContentBuilder);
			ReadNameAndFormula(reader);
			// Example: runsSize 16 and position 100 take this path when ComposeStream is set,
			// since 100 < 2064.
			if(ComposeStream && reader.Position < BIFF5MaxRecordSize - runsSize)
				ReadComposingData(reader, textLength, runsSize);
			else {
				// A zero length reads neither text nor runs.
				if(textLength > 0) {
					text = ContentBuilder.Options.ActualEncoding.GetString(reader.ReadBytes(textLength));
					// After the text come alignment, any surplus formula bytes and finally the
					// runs, in this order.
					WordBoundaryAlignmentStream(reader);
					SkipFormulaIfExist(reader, runsSize);
					ReadRuns(reader, runsSize);
				}
			}
		}
		protected bool GetLockText() { return lockText; }
		/// <summary>
		/// Skips 2 bytes, reads the run block size in bytes, then skips 4 more; virtual so a
		/// subclass can read a different layout.
		/// </summary>
		protected virtual int ReadRunsSize(XlReader reader) {
			reader.Seek(2, System.IO.SeekOrigin.Current);
			int runsSize = reader.ReadInt16();
			reader.Seek(4, System.IO.SeekOrigin.Current); 
			return runsSize;
		}
		/// <summary>
		/// Skips what EndOfCommand reports beyond runsSize so the runs are read next, e.g. 24 and
		/// 16 skip 8; a difference of zero or less skips nothing.
		/// </summary>
		void SkipFormulaIfExist(XlReader reader, int runsSize) {
			int formulaSize = EndOfCommand(reader);
			if(formulaSize - runsSize > 0) reader.Seek(formulaSize - runsSize, System.IO.SeekOrigin.Current);
		}
		/// <summary>
		/// Example: runsSize 16 at position 100 reads 1964 text bytes, then two runs, then
		/// textLength - 1964 more text bytes, and decodes them all together.
		/// </summary>
		void ReadComposingData(XlReader reader, int textLength, int runsSize) {
			List<byte> bytes = new List<byte>(reader.ReadBytes((BIFF5MaxRecordSize - runsSize) - (int)reader.Position));
			ReadRuns(reader, runsSize);
			bytes.AddRange(reader.ReadBytes(textLength - bytes.Count));
			text = ContentBuilder.Options.ActualEncoding.GetString(bytes.ToArray());
		}
		/// <summary>
		/// One run per full 8 bytes; e.g. runsSize 20 reads two runs and leaves the last 4 bytes
		/// unread.
		/// </summary>
		void ReadRuns(XlReader reader, int runsSize) {
			while(runsSize >= 8) {
				runs.Add(BIFF5Txoruns.FromStream(reader));
				runsSize -= 8;
			}
		}
		/// <summary>
		/// Skips 12 bytes; virtual so a subclass can read them instead.
		/// </summary>
		protected virtual void ReadFormInfo(XlReader reader, XlsContentBuilder contentBuilder) {
			reader.Seek(12, System.IO.SeekOrigin.Current);
		}
		/// <summary>
		/// Bits 1-3 give horizontal and bits 4-6 vertical alignment, bit 9 the lock flag. Example:
		/// 0x0224 gives horizontal 2, vertical 2 (both centered) and lockText true.
		/// </summary>
		void ReadFlags(XlReader reader) {
			short flags = reader.ReadInt16();
			horizontalAlignment = (flags >> 1) & 0x07;
			verticalAlignment = (flags >> 4) & 0x07;
			lockText = ((flags & 0x200) != 0);
		}
		/// <summary>
		/// Builds a rectangle in text box mode holding one paragraph with all runs.
		/// </summary>
		protected override IDrawingObject BuildCore() {
			ModelShape modelShape = new ModelShape(DObject);
			modelShape.BeginUpdate();
			if((structureStyle & 0x02) != 0)
				AddShadow(modelShape.ShapeProperties);
			modelShape.ShapeProperties.ShapeType = ShapePreset.Rect;
			FillContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			OutlineContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			NameAndFmlaContent.Execute(ContentBuilder, modelShape);
			modelShape.TextBoxMode = true;
			modelShape.TextProperties.BodyProperties.Anchor = ConvertVertAlignment();
			ApplyRotation(modelShape.TextProperties);
			DrawingTextParagraph paragraph = new DrawingTextParagraph(ContentBuilder.DocumentModel);
			paragraph.ApplyParagraphProperties = true;
			paragraph.ParagraphProperties.TextAlignment = ConvertHorizAlignment();
			ApplyRuns(paragraph);
			modelShape.TextProperties.Paragraphs.AddWithoutHistoryAndNotifications(paragraph);
			return modelShape;
		}
		/// <summary>
		/// Each run ends where the next begins, the last at the end of text. Example: text "Hello
		/// world" with runs at 0 and 6 gives "Hello " and "world". Zero-length runs are skipped;
		/// the font index is reduced by one before the style sheet lookup.
		/// </summary>
		protected void ApplyRuns(DrawingTextParagraph paragraph) {
			for(int i = 0; i < runs.Count; i++) {
				int length  ;
				if(i + 1 <  runs.Count)
					length = runs[i + 1].CharIndex - runs[i].CharIndex;
				else
					length = text.Length - runs[i].CharIndex;
				if(length == 0)
					continue;
				DrawingTextRun textRun = new DrawingTextRun(ContentBuilder.DocumentModel);
				RunFontInfo fontInfo = ContentBuilder.DocumentModel.Cache.FontInfoCache[ContentBuilder.StyleSheet.GetFontInfoIndex(runs[i].FontIndex - 1)];
				XlsCharacterPropertiesHelper.SetupCharacterProperties(textRun.RunProperties, fontInfo, ContentBuilder.DocumentModel);
				textRun.SetTextCore(text.Substring(runs[i].CharIndex, length));
				paragraph.Runs.AddWithoutHistoryAndNotifications(textRun);
			}
		}
		/// <summary>
		/// UprightText is always set; code 0 or any unknown code leaves VerticalText unchanged.
		/// </summary>
		protected void ApplyRotation(TextProperties textProperties) {
			textProperties.BodyProperties.UprightText = true;
			switch(rotation) {
				case 0: break;
				case 1: textProperties.BodyProperties.VerticalText = DrawingTextVerticalTextType.WordArtVertical;
					break;
				case 2: 
					textProperties.BodyProperties.VerticalText = DrawingTextVerticalTextType.Vertical270;
					break;
				case 3: 
					textProperties.BodyProperties.VerticalText = DrawingTextVerticalTextType.Vertical;						
					break;
			}
		}
		/// <summary>
		/// Code 0 and any code above 4 fall back to Top.
		/// </summary>
		protected DrawingTextAnchoringType ConvertVertAlignment() {
			switch(verticalAlignment) {
				case 0x01: return DrawingTextAnchoringType.Top;
				case 0x02: return DrawingTextAnchoringType.Center;
				case 0x03: return DrawingTextAnchoringType.Bottom;
				case 0x04: return DrawingTextAnchoringType.Justified;
			}
			return DrawingTextAnchoringType.Top;
		}
		/// <summary>
		/// Code 0 and any code above 4 fall back to Left.
		/// </summary>
		protected DrawingTextAlignmentType ConvertHorizAlignment() {
			switch(horizontalAlignment) {
				case 0x01: return DrawingTextAlignmentType.Left;
				case 0x02: return DrawingTextAlignmentType.Center;
				case 0x03: return DrawingTextAlignmentType.Right;
				case 0x04: return DrawingTextAlignmentType.Justify;
			}
			return DrawingTextAlignmentType.Left;
		}
		public override string ToString() {
			return "Text box";
		}
	}
	/// <summary>
	/// One 8-byte run entry: 16-bit character index, 16-bit font index, then 4 skipped bytes.
	/// </summary>
	public struct BIFF5Txoruns {
		int charIndex;
		int fontIndex;
		public static BIFF5Txoruns FromStream(XlReader reader) {
			BIFF5Txoruns run = new BIFF5Txoruns();
			run.Read(reader);
			return run;
		}
		public int CharIndex { get { return charIndex; } }
		public int FontIndex { get { return fontIndex; } }
		void Read(XlReader reader) {
			charIndex = reader.ReadInt16();
			fontIndex = reader.ReadInt16();
			reader.Seek(4, System.IO.SeekOrigin.Current);
		}
	}
	/// <summary>
	/// Reads exactly like the text box builder but builds a button form control.
	/// </summary>
	public class BIFF5ButtonDrawingObjectBuilder : BIFF5TextDrawingObjectBuilder {
		protected override void ReadFormInfo(XlReader reader, XlsContentBuilder contentBuilder) { reader.Seek(12, System.IO.SeekOrigin.Current); }
		/// <summary>
		/// Unlike the text box, executes no fill or outline content, and applies the name and
		/// formula after the paragraph is added.
		/// </summary>
		protected override IDrawingObject BuildCore() { 
			FormControlProperties formControlProperties = new FormControlProperties(ContentBuilder.DocumentModel);
			ButtonFormControl buttonFormControl = new ButtonFormControl(DObject, (InternalSheetBase)DObject.Worksheet, formControlProperties);
			buttonFormControl.BeginUpdate();
			buttonFormControl.Properties.ObjectType = ObjectType.Button;
			buttonFormControl.ShapeProperties.ShapeType = ShapePreset.Rect;
			ApplyRotation(buttonFormControl.TextProperties);
			buttonFormControl.TextProperties.BodyProperties.Anchor = ConvertVertAlignment();
			DrawingTextParagraph paragraph = new DrawingTextParagraph(ContentBuilder.DocumentModel);
			paragraph.ApplyParagraphProperties = true;
			paragraph.ParagraphProperties.TextAlignment = ConvertHorizAlignment();
			ApplyRuns(paragraph);
			buttonFormControl.TextProperties.Paragraphs.AddWithoutHistoryAndNotifications(paragraph);
			NameAndFmlaContent.Execute(ContentBuilder, buttonFormControl);
			buttonFormControl.Properties.AutoFill = true;
			buttonFormControl.Properties.AutoLine = true;
			return buttonFormControl; 
		}
		public override string ToString() {
			return "Button";
		}
	}
	/// <summary>
	/// Picture builder; reads an optional picture formula and embedded image data that may span
	/// continuation records.
	/// </summary>
	public class BIFF5PictureDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		/// <summary>
		/// Record type code that introduces embedded image data.
		/// </summary>
		const int EmbeddedImageTypeCode = 0x7F;
		int structureStyle;
		BIFF5ImageFormat imageFormat;
		int expressionLength;
		byte[] pictFormulaData;
		byte[] pictureData;
		protected override void ReadCore(XlReader reader) {
			FillContent = new BIFF5DrawingObjectFillContent();
			OutlineContent = new BIFF5DrawingObjectOutlineContent();
			NameAndFmlaContent = new BIFF5DrawingObjectNameAndFmlaContent();
			FillContent.Read(reader);
			OutlineContent.Read(reader);
			// Bit 0x02 adds a shadow in BuildCore.
			structureStyle = reader.ReadInt16();
			imageFormat = (BIFF5ImageFormat)reader.ReadInt16();
			reader.Seek(4, System.IO.SeekOrigin.Current); 
			int fmlaSize = reader.ReadInt16();
			reader.Seek(2, System.IO.SeekOrigin.Current);
			ReadFlags(reader);
			// A positive value means more data follows in this record.
			int endOfCommand = EndOfCommand(reader);
			if(endOfCommand > 0) { 
				reader.Seek(4, System.IO.SeekOrigin.Current);
				ReadNameAndFormula(reader);
				// fmlaSize covers the 2-byte length, 4 skipped bytes and the formula bytes, e.g.
				// 20 leaves 14 bytes of formula data.
				if(fmlaSize != 0) {
					expressionLength = reader.ReadUInt16();
					reader.Seek(4, System.IO.SeekOrigin.Current);
					pictFormulaData = reader.ReadBytes(fmlaSize - 6);
					WordBoundaryAlignmentStream(reader);
				}
				// Skips whatever remains of the record before the image.
				endOfCommand = EndOfCommand(reader);
				if(endOfCommand > 0)
					reader.Seek(endOfCommand, System.IO.SeekOrigin.Current);
			}
			ReadImage(reader);
		}
		/// <summary>
		/// If the next type code is 0x7F, reads an 8-byte header and data, appending 0x3C
		/// continuation records until streamLength is used up. Example: imageSize 100 and
		/// streamLength 300 take 92 bytes first, leaving 208 for continuations. Any other code
		/// rewinds 2 bytes and pictureData stays null.
		/// </summary>
		private void ReadImage(XlReader reader) {
			int typeCode = reader.ReadNotCryptedInt16();
			if(typeCode == EmbeddedImageTypeCode) {
				int imageSize = reader.ReadNotCryptedInt16();
				reader.SetRecordSize(imageSize);
				imageFormat = (BIFF5ImageFormat)reader.ReadInt16();
				reader.Seek(2, System.IO.SeekOrigin.Current);
				int streamLength = reader.ReadInt32();
				List<byte> buffer = new List<byte>();
				imageSize -= 8;
				buffer.AddRange(reader.ReadBytes(imageSize));
				streamLength -= imageSize;
				while(streamLength > 0) {
					typeCode = reader.ReadNotCryptedInt16();
					// A different record in the middle of image data stops the import through
					// ThrowInvalidFile.
					if(typeCode != 0x3C) ContentBuilder.ThrowInvalidFile("Invalid picture");
					imageSize = reader.ReadNotCryptedInt16();
					reader.SetRecordSize(imageSize);
					buffer.AddRange(reader.ReadBytes(imageSize));
					streamLength -= imageSize;
				}
				pictureData = buffer.ToArray();				
			}
			else reader.Seek(-2, System.IO.SeekOrigin.Current);
		}
		/// <summary>
		/// Skips the 2-byte flags word unread.
		/// </summary>
		void ReadFlags(XlReader reader) {
			reader.Seek(2, System.IO.SeekOrigin.Current);
		}
		protected override IDrawingObject BuildCore() {
			// Without image data, or for formats other than bitmap and metafile, a plain rectangle
			// is built instead.
			if(pictureData == null || (imageFormat != BIFF5ImageFormat.Bitmap && imageFormat != BIFF5ImageFormat.Metafile)) return GetPictureRectangle();
			Picture picture = new Picture(DObject);
			picture.BeginUpdate();
			FillContent.Execute(ContentBuilder, picture.ShapeProperties);
			OutlineContent.Execute(ContentBuilder, picture.ShapeProperties);
			NameAndFmlaContent.Execute(ContentBuilder, picture);
			if(expressionLength > 0)
				SetPictureFormula(picture);
			if((structureStyle & 0x02) != 0)
				AddShadow(picture.ShapeProperties);
			OfficeImage image = null;
			using(System.IO.MemoryStream stream = new System.IO.MemoryStream(pictureData)) {
				if(imageFormat == BIFF5ImageFormat.Bitmap)
					image = OfficeImage.CreateImage(DibHelper.CreateDibFromDib12(stream));
				else
				if(imageFormat == BIFF5ImageFormat.Metafile) {
					// The metafile data starts 8 bytes in, after a header that is skipped.
					stream.Seek(8, System.IO.SeekOrigin.Current);
					image = OfficeImage.CreateImage(DXImage.FromStream(stream));
				}
			}
			// The image is swapped for the instance returned by the document's image cache.
			image = ContentBuilder.DocumentModel.ImageCache.AddImage(image.EncapsulatedOfficeNativeImage);
			picture.Image = image;
			picture.PictureFill.Stretch = true;
			picture.NoChangeAspect = true;
			return picture;
		}
		/// <summary>
		/// Expressions starting with a data table or NameX token are ignored. The worksheet and
		/// cell (0,0) are pushed as context for conversion and popped in finally, so the context is
		/// restored even on an exception. A valid formula also gives the picture a white solid
		/// fill.
		/// </summary>
		void SetPictureFormula(Picture picture) {
			ParsedExpression expression = ContentBuilder.RPNContext.BinaryToExpression(pictFormulaData, expressionLength);
			if(expression[0] is ParsedThingDataTable  || expression[0] is ParsedThingNameX )
			    return;
		    WorkbookDataContext dataContext = ContentBuilder.DocumentModel.DataContext;
			dataContext.PushCurrentWorksheet(picture.Worksheet);
			dataContext.PushCurrentCell(0, 0);
			try {
				expression = XlsParsedThingConverter.ToModelExpression(expression, ContentBuilder.RPNContext);
				if(XlsParsedExpressionValidator.IsValidExpression(expression, ContentBuilder)) {
					picture.SetPictureFormulaCore(expression);					
					picture.ShapeProperties.Fill = DrawingSolidFill.Create(ContentBuilder.DocumentModel, DXColor.White); 
				}
			}
			finally {
				dataContext.PopCurrentCell();
				dataContext.PopCurrentWorksheet();
			}
		}
		/// <summary>
		/// Same rectangle as the text box builder, without text.
		/// </summary>
		IDrawingObject GetPictureRectangle() {
			ModelShape modelShape = new ModelShape(DObject);
			modelShape.BeginUpdate();
			if((structureStyle & 0x02) != 0)
				AddShadow(modelShape.ShapeProperties);
			modelShape.ShapeProperties.ShapeType = ShapePreset.Rect;
			FillContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			OutlineContent.Execute(ContentBuilder, modelShape.ShapeProperties);
			NameAndFmlaContent.Execute(ContentBuilder, modelShape);
			return modelShape;
		}
		public override string ToString() {
			return "Picture";
		}
	}
	/// <summary>
	/// Group builder; records which drawing id follows the group.
	/// </summary>
	public class BIFF5GroupDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		int idAfterGroup;
		protected override void ReadCore(XlReader reader) {
			NameAndFmlaContent = new BIFF5DrawingObjectNameAndFmlaContent();
			reader.Seek(4, System.IO.SeekOrigin.Current); 
			// Zero means the value is taken from the enclosing group in BuildCore.
			idAfterGroup = reader.ReadInt16(); 
			reader.Seek(16, System.IO.SeekOrigin.Current); 
			ReadNameAndFormula(reader);
		}
		protected override IDrawingObject BuildCore() { 
			GroupShape groupShape = new GroupShape(DObject);
			groupShape.BeginUpdate();
			Transform2D transform = groupShape.GroupShapeProperties.ChildTransform2D;
			transform.SetOffsetXCore(groupShape.CoordinateX);
			transform.SetOffsetYCore(groupShape.CoordinateY);
			transform.SetCxCore(groupShape.Width);
			transform.SetCyCore(groupShape.Height);
			ContentBuilder.BIFF5GroupShapesStack.Push(groupShape);
			// A zero id inherits the top of the stack from the enclosing group; a value is pushed
			// for every group, nested or not.
			if(idAfterGroup == 0 && ContentBuilder.BIFF5DrawingIdAfterGroupStack.Count > 0)
				idAfterGroup = ContentBuilder.BIFF5DrawingIdAfterGroupStack.Peek();
			ContentBuilder.BIFF5DrawingIdAfterGroupStack.Push(idAfterGroup);
			// Only the name is applied; the group carries no formula.
			NameAndFmlaContent.ExecuteName(groupShape.DrawingObject);
			return groupShape; 
		}
		public override string ToString() {
			return "Group";
		}
	}
	/// <summary>
	/// Drop-down builder; reads macro, cell link and input range formulas and list settings.
	/// </summary>
	public class BIFF5DropDownDrawingObjectBuilder : BIFF5DrawingObjectBuilderBase {
		bool noShading3DSecond;
		int macroFormulaLength;
		int cellLinkFormulaLength;
		int inputRangeFormulaLength;
		byte[] cellLinkFormulaData;
		byte[] inputRangeFormulaData;
		int selectedElementIndex;
		int secondFlags;
		XlsDropDownStyle style;
		int maxLinesWithoutScroll;
		protected override void ReadCore(XlReader reader) {
			NameAndFmlaContent = new BIFF5DrawingObjectNameAndFmlaContent();
			ScrollContent = new BIFF5DrawingObjectScrollContent();
			// Fixed-size fields before and after the scroll data are skipped unread.
			reader.Seek(14, System.IO.SeekOrigin.Current);
			ScrollContent.Read(reader);
			reader.Seek(18, System.IO.SeekOrigin.Current);
			reader.Seek(28, System.IO.SeekOrigin.Current);
			if(NameExist) {
				NameAndFmlaContent.ReadName(reader, ContentBuilder);
				WordBoundaryAlignmentStream(reader);
			}
			// Length of the macro formula, read by the name/formula content.
			macroFormulaLength = reader.ReadInt16();
			NameAndFmlaContent.ReadFormula(reader, macroFormulaLength);
			cellLinkFormulaLength = reader.ReadInt16();
			if(cellLinkFormulaLength > 0) {
				cellLinkFormulaData = reader.ReadBytes(cellLinkFormulaLength);
				WordBoundaryAlignmentStream(reader);
			}
			inputRangeFormulaLength = reader.ReadInt16();
			if(inputRangeFormulaLength > 0) {
				inputRangeFormulaData = reader.ReadBytes(inputRangeFormulaLength);
				WordBoundaryAlignmentStream(reader);
			}
			reader.Seek(2, System.IO.SeekOrigin.Current);
			selectedElementIndex = reader.ReadUInt16();
			secondFlags = reader.ReadUInt16();
			// Bit 0x0008 of the second flags word.
			noShading3DSecond = (secondFlags & 0x0008) != 0;
			reader.Seek(2, System.IO.SeekOrigin.Current);
			// Only the low 2 bits hold the style.
			style = (XlsDropDownStyle)(reader.ReadUInt16() & 0x03);
			maxLinesWithoutScroll = reader.ReadUInt16();
			reader.Seek(4, System.IO.SeekOrigin.Current);
		}
		protected override IDrawingObject BuildCore() { 
			// The Simple style yields no drawing object.
			if(style == XlsDropDownStyle.Simple)
				return null; 
			FormControlProperties formControlProperties = new FormControlProperties(ContentBuilder.DocumentModel);
			ComboBoxFormControl comboBoxFormControl = new ComboBoxFormControl(DObject, (InternalSheetBase)DObject.Worksheet, formControlProperties);
			comboBoxFormControl.BeginUpdate();
			ScrollContent.Execute(formControlProperties);
			// Starts with an empty list source expression; the input range is set from the read
			// data below.
			formControlProperties.ListItemsSourceRangeFormula = new ParsedExpression();
			formControlProperties.NoThreeD2 = noShading3DSecond;
			comboBoxFormControl.Properties.ObjectType = ObjectType.Drop;
			comboBoxFormControl.ShapeProperties.ShapeType = ShapePreset.Rect;
			NameAndFmlaContent.Execute(ContentBuilder, comboBoxFormControl);
			comboBoxFormControl.Properties.AutoFill = true;
			comboBoxFormControl.Properties.AutoLine = true;
			comboBoxFormControl.SelectedItem = selectedElementIndex;
			comboBoxFormControl.DropDownLines = maxLinesWithoutScroll;
			comboBoxFormControl.DropDownStyle = (DropStyle)style;
			comboBoxFormControl.ResizingBehavior = AnchorType.OneCell;
			// Each formula is converted only if its length was positive when read.
			if(cellLinkFormulaData != null)
				comboBoxFormControl.CellLink = ContentBuilder.RPNContext.BinaryToExpression(cellLinkFormulaData, cellLinkFormulaLength);
			if(inputRangeFormulaData != null)
				comboBoxFormControl.InputRange = ContentBuilder.RPNContext.BinaryToExpression(inputRangeFormulaData, inputRangeFormulaLength);
			return comboBoxFormControl;
		}
		public override string ToString() {
			return "Drop down";
		}
	}
}
