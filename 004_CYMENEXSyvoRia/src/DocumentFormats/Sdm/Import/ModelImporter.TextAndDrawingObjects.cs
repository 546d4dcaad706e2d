/*
 * Rebuilds spreadsheet text formatting and floating drawing objects from a binary stream. It reads
 * paragraph and character properties, text runs, pictures, charts, shapes, group shapes,
 * connectors, form controls, SmartArt, slicers, timelines, extended charts and simple text boxes.
 * Every reader takes fields from the shared reader in a fixed order, so each read must match the
 * writer's layout exactly, and one extra or missing read shifts every later field. Most records
 * begin with a persistent id that RegisterHistoryTarget links to the newly created model object.
 * The groupShapes stack holds the nesting state: while a group is open, its children are parented
 * to it and inserted into it. Images are cached by id in importedImages, so a repeated id reuses
 * one native image.
 */
#region Using Directives

using System;
using System.IO;
using System.Globalization;

using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.Utils;
using System.Data;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.DrawingML;

#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	public partial class ModelImporter : IHistoryReader {
		#region TextProperties
		/// <summary>
		/// Layout: history id, paragraph info index, three spacing indexes, default character
		/// properties, four bullet records, then the tab stops.
		/// </summary>
		void ReadTextParagraphProperties(DrawingTextParagraphProperties properties) {
			RegisterHistoryTarget(reader.ReadInt32(), properties);
			properties.AssignTextParagraphInfoIndex(reader.ReadInt32());
			// The stream has no count field here; exactly three spacing indexes are read and
			// assigned to slots 0, 1 and 2.
			for (int i = 0; i < 3; i++)
				properties.AssignTextSpacingInfoIndex(i, reader.ReadInt32());
			ReadTextCharacterProperties(properties.DefaultCharacterProperties);
			// Each call consumes one full bullet record, and the slot it fills is decided only by
			// position. These four calls must stay in this order to line up with the stream.
			properties.SetBulletCore(DrawingBulletType.Common, ReadBullet());
			properties.SetBulletCore(DrawingBulletType.Color, ReadBullet());
			properties.SetBulletCore(DrawingBulletType.Typeface, ReadBullet());
			properties.SetBulletCore(DrawingBulletType.Size, ReadBullet());
			ReadTextTabStops(properties.TabStopList);
		}
		/// <summary>
		/// Layout: id, index, outline, fill, effects, highlight, underline fill, stroke underline,
		/// four fonts, two cultures and a bookmark string, in exactly this order.
		/// </summary>
		void ReadTextCharacterProperties(DrawingTextCharacterProperties properties) {
			RegisterHistoryTarget(reader.ReadInt32(), properties);
			properties.SetIndexInitial(reader.ReadInt32());
			ReadOutline(properties.Outline);
			properties.SetDrawingFillCore(ReadDrawingFill());
			ReadContainerEffectCore(properties.Effects);
			ReadDrawingColorCore(properties.Highlight);
			properties.SetUnderlineFillCore(ReadUnderlineFill());
			properties.SetStrokeUnderlineCore(ReadStrokeUnderline());
			ReadDrawingTextFont(properties.Latin);
			ReadDrawingTextFont(properties.EastAsian);
			ReadDrawingTextFont(properties.Symbol);
			ReadDrawingTextFont(properties.ComplexScript);
			// ReadCulture maps a null or empty name to InvariantCulture, so an absent language
			// reads back as invariant.
			properties.SetLanguageCore(ReadCulture());
			properties.SetAlternateLanguageCore(ReadCulture());
			properties.Bookmark = ReadUnicodeString();
		}
		/// <summary>
		/// The leading byte picks the kind. Only FollowsText carries its own id and resolves to the
		/// shared instance. For any other byte the following bytes are a drawing fill record, and
		/// the cast requires that fill to implement IUnderlineFill.
		/// </summary>
		IUnderlineFill ReadUnderlineFill() {
			DrawingUnderlineFillType fillType = (DrawingUnderlineFillType)reader.ReadByte();
			if (fillType == DrawingUnderlineFillType.FollowsText) {
				RegisterHistoryTarget(reader.ReadInt32(), DrawingUnderlineFill.FollowsText);
				return DrawingUnderlineFill.FollowsText;
			}
			return (IUnderlineFill)ReadDrawingFill();
		}
		/// <summary>
		/// Automatic and FollowsText are shared instances, each registered under the id that
		/// follows the type byte. Any other type byte means a complete outline record follows, and
		/// it is read into a fresh Outline.
		/// </summary>
		IStrokeUnderline ReadStrokeUnderline() {
			DrawingStrokeUnderlineType underlineType = (DrawingStrokeUnderlineType)reader.ReadByte();
			if (underlineType == DrawingStrokeUnderlineType.Automatic) {
				RegisterHistoryTarget(reader.ReadInt32(), DrawingStrokeUnderline.Automatic);
				return DrawingStrokeUnderline.Automatic;
			}
			if (underlineType == DrawingStrokeUnderlineType.FollowsText) {
				RegisterHistoryTarget(reader.ReadInt32(), DrawingStrokeUnderline.FollowsText);
				return DrawingStrokeUnderline.FollowsText;
			}
			Outline outline = new Outline(model);
			ReadOutline(outline);
			return outline;
		}
		CultureInfo ReadCulture() {
			string name = ReadUnicodeString();
			// Example: an empty name yields InvariantCulture, while a non-empty name is passed to
			// CultureGlobalization.CreateCultureInfo.
			return String.IsNullOrEmpty(name) ? CultureInfo.InvariantCulture : CultureGlobalization.CreateCultureInfo(name);
		}
		/// <summary>
		/// Layout: id, typeface string, panose string, charset byte, pitch family byte.
		/// </summary>
		void ReadDrawingTextFont(DrawingTextFont font) {
			RegisterHistoryTarget(reader.ReadInt32(), font);
			font.Typeface = ReadUnicodeString();
			font.Panose = ReadUnicodeString();
			font.Charset = reader.ReadByte();
			font.PitchFamily = reader.ReadByte();
		}
		/// <summary>
		/// Registers the bullet and returns it unchanged, so each switch case below can register
		/// and return in one expression.
		/// </summary>
		IDrawingBullet RegisterDrawingBullet(int persistentId, IDrawingBullet bullet) {
			RegisterHistoryTarget(persistentId, bullet);
			return bullet;
		}
		/// <summary>
		/// Layout: id, type byte, then a second byte that selects the concrete bullet unless the
		/// type is Automatic. Example: a non-Automatic type with a second byte of 0 reads one Int32
		/// for DrawingBulletSizePoints.
		/// </summary>
		IDrawingBullet ReadBullet() {
			int persistentId = reader.ReadInt32();
			DrawingBulletType bulletType = (DrawingBulletType)reader.ReadByte();
			if (bulletType == DrawingBulletType.Automatic)
				return RegisterDrawingBullet(persistentId, DrawingBullet.Automatic);
			else {
				byte propType = reader.ReadByte();
				switch (propType) {
					case 0: return RegisterDrawingBullet(persistentId, new DrawingBulletSizePoints(reader.ReadInt32()));
					case 1: return RegisterDrawingBullet(persistentId, new DrawingBulletSizePercentage(reader.ReadInt32()));
					// ReadDrawingTextFont reads and registers its own id, so in this case the
					// outer persistentId is only consumed and not registered.
					case 2: {
						DrawingTextFont font = new DrawingTextFont(model);
						ReadDrawingTextFont(font);
						return font;
					}
					case 3: return ReadDrawingColor();
					case 4: {
						DrawingBlip blip = new DrawingBlip(model);
						ReadBlip(blip);
						return blip;
					}
					case 5: return RegisterDrawingBullet(persistentId, new DrawingBulletCharacter(ReadUnicodeString()));
					// Two Int16 values are read: first the scheme type, then a second value passed
					// to the constructor. C# evaluates the arguments left to right, which fixes
					// this order.
					case 6: return RegisterDrawingBullet(persistentId, new DrawingBulletAutoNumbered((DrawingTextAutoNumberSchemeType)reader.ReadInt16(), reader.ReadInt16()));
					case 7: return RegisterDrawingBullet(persistentId, DrawingBullet.ColorFollowText);
					case 8: return RegisterDrawingBullet(persistentId, DrawingBullet.SizeFollowText);
					case 9: return RegisterDrawingBullet(persistentId, DrawingBullet.TypefaceFollowText);
					case 10: return RegisterDrawingBullet(persistentId, DrawingBullet.NoBullets);
				}
			}
			// An unknown second byte yields null after the id and both bytes have been consumed.
			return null;
		}
		/// <summary>
		/// ClearCore runs first, so reading into a populated collection replaces its stops instead
		/// of appending. A count of zero leaves the collection empty.
		/// </summary>
		void ReadTextTabStops(DrawingTextTabStopCollection collection) {
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				DrawingTextTabStop tabStop = ReadTextTabStop();
				collection.AddInternal(tabStop);
			}
		}
		DrawingTextTabStop ReadTextTabStop() {
			int persistentId = reader.ReadInt32();
			// The flag tells whether an Int32 follows the alignment byte. The object is registered
			// only afterwards, because it cannot be built until these fields are read.
			DrawingTextTabStop result = reader.ReadBoolean() ?
				new DrawingTextTabStop((DrawingTextTabAlignmentType)reader.ReadByte(), reader.ReadInt32()) :
				new DrawingTextTabStop((DrawingTextTabAlignmentType)reader.ReadByte());
			RegisterHistoryTarget(persistentId, result);
			return result;
		}
		/// <summary>
		/// This follows the same clear-then-fill pattern as the tab stops, with one typed run
		/// record per count.
		/// </summary>
		void ReadTextRuns(DrawingTextRunCollection collection) {
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				IDrawingTextRun textRun = ReadTextRun();
				collection.AddInternal(textRun);
			}
		}
		/// <summary>
		/// Format byte: 0 plain run, 1 field, 2 line break, 3 chart field. The order of the cases
		/// does not matter. An unknown byte returns null, which ReadTextRuns passes to AddInternal.
		/// </summary>
		IDrawingTextRun ReadTextRun() {
			byte runFormat = reader.ReadByte();
			switch (runFormat) {
				case (byte)0:
					return ReadDrawingTextRun();
				case (byte)1:
					return ReadDrawingTextField();
				case (byte)3:
					return ReadChartTextField();
				case (byte)2:
					return ReadDrawingTextLineBreak();
			}
			return null;
		}
		DrawingTextRun ReadDrawingTextRun() {
			int persistentId = reader.ReadInt32();
			// The text is read before registration because the constructor needs it.
			DrawingTextRun result = new DrawingTextRun(model, ReadUnicodeString());
			RegisterHistoryTarget(persistentId, result);
			ReadTextCharacterProperties(result.RunProperties);
			return result;
		}
		IDrawingTextRun ReadDrawingTextField() {
			DrawingTextField result = new DrawingTextField(model);
			ReadDrawingTextFieldBase(result);
			return result;
		}
	   /// <summary>
	   /// A chart field shares the base field layout and adds one trailing byte for its field type,
	   /// so the base must be read first.
	   /// </summary>
	   IDrawingTextRun ReadChartTextField() {
			ChartTextField result = new ChartTextField(model);
			ReadDrawingTextFieldBase(result);
			result.SetChartFieldType((ChartTextFieldType)reader.ReadByte());
			return result;
		}
		/// <summary>
		/// The field id is 16 raw bytes converted to a Guid. The paragraph properties come last in
		/// the record.
		/// </summary>
		void ReadDrawingTextFieldBase(DrawingTextField result) {
			RegisterHistoryTarget(reader.ReadInt32(), result);
			result.SetTextCore(ReadUnicodeString());
			ReadTextCharacterProperties(result.RunProperties);
			result.SetFieldIdCore(new Guid(reader.ReadBytes(16)));
			result.SetFieldTypeCore(ReadUnicodeString());
			ReadTextParagraphProperties(result.ParagraphProperties);
		}
		/// <summary>
		/// A line break has no id of its own in the stream; only its character properties are read.
		/// </summary>
		IDrawingTextRun ReadDrawingTextLineBreak() {
			DrawingTextLineBreak result = new DrawingTextLineBreak(model);
			ReadTextCharacterProperties(result.RunProperties);
			return result;
		}
		#endregion
		#region DrawingObject
		/// <summary>
		/// RegisterConnectionShapes runs only after the whole tree, nested groups included, has
		/// been read and inserted, so it sees every object.
		/// </summary>
		void ReadDrawingObjects(Worksheet sheet) {
			ReadDrawingObjectsCore(sheet);
			sheet.DrawingObjects.RegisterConnectionShapes();
		}
		/// <summary>
		/// Each entry holds an index, a draw order and then the typed object. This method also
		/// reads group children recursively. When the type is unknown, the object is skipped, but
		/// its index and draw order have already been consumed.
		/// </summary>
		void ReadDrawingObjectsCore(Worksheet sheet) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				int index = reader.ReadInt32();
				int drawOrder = reader.ReadInt32();
				IDrawingObject drawingObject = ReadDrawingObjectCore(sheet);
				// The container is looked up after the object has been read. For a group,
				// ReadGroupShape has already popped itself, so the group goes into its parent
				// container rather than into itself.
				if (drawingObject != null)
					GetDrawingObjectContainer(sheet).DrawingObjects.Insert(index, drawingObject, drawOrder);
			}
		}
		IDrawingObject ReadDrawingObjectCore(Worksheet sheet) {
			// The type is an Int16. An unknown value returns null without reading anything
			// further.
			DrawingObjectType type = (DrawingObjectType)reader.ReadInt16();
			switch (type) {
				case DrawingObjectType.Picture: return ReadPicture(sheet);
				case DrawingObjectType.Chart: return ReadChart(sheet);
				case DrawingObjectType.Shape: return ReadShape(sheet);
				case DrawingObjectType.GroupShape: return ReadGroupShape(sheet);
				case DrawingObjectType.ConnectionShape: return ReadConnectionShape(sheet);
				case DrawingObjectType.FormControl: return ReadFormControl(sheet);
				case DrawingObjectType.SmartArt: return ReadSmartArt(sheet);
				case DrawingObjectType.Slicer: return ReadSlicerFloatingObject(sheet);
				case DrawingObjectType.Timeline: return ReadTimelineFloatingObject(sheet);
				case DrawingObjectType.ChartEx: return ReadChartEx(sheet);
				case DrawingObjectType.SimpleTextBox: return ReadSimpleTextBox(sheet);
			}
			return null;
		}
		/// <summary>
		/// The body is read with reader.ReadString, not ReadUnicodeString. When the flag is false,
		/// the macro is left untouched.
		/// </summary>
		void ReadMacro(FormulaData macro) {
			bool hasMacro = reader.ReadBoolean();
			if (hasMacro) {
				string body = reader.ReadString();
				macro.SetFormulaBodyTemporarily(body);
			}
		}
		/// <summary>
		/// An object without anchor data consumes nothing here. TwoCell reads a resizing type and
		/// two anchor points. OneCell reads one point and two extent floats. Absolute reads x, y
		/// and an extent. Any other type reads nothing after the type.
		/// </summary>
		void ReadAnchorData(DrawingObject drawingObject) {
			AnchorData anchorData = drawingObject.GetAnchorData();
			if (anchorData == null)
				return;
			RegisterHistoryTarget(reader.ReadInt32(), anchorData);
			AnchorType anchorType = (AnchorType)reader.ReadInt16();
			anchorData.SetAnchorTypeCore(anchorType);
			switch (anchorType) {
				case AnchorType.TwoCell:
					anchorData.SetResizingBehaviorCore((AnchorType)reader.ReadInt16());
					drawingObject.From = ReadAnchorPoint(drawingObject);
					drawingObject.To = ReadAnchorPoint(drawingObject);
					break;
				case AnchorType.OneCell:
					drawingObject.From = ReadAnchorPoint(drawingObject);
					anchorData.SetExtentCore(reader.ReadSingle(), reader.ReadSingle());
					break;
				case AnchorType.Absolute:
					anchorData.SetCoordinateXCore(reader.ReadSingle());
					anchorData.SetCoordinateYCore(reader.ReadSingle());
					anchorData.SetExtentCore(reader.ReadSingle(), reader.ReadSingle());
					break;
			}
		}
		AnchorPoint ReadAnchorPoint(DrawingObject drawingObject) {
			// Two Int32 values and then two floats are read, in left-to-right argument order, and
			// the point is tied to the object's worksheet SheetId.
			return new AnchorPoint(drawingObject.Worksheet.SheetId, reader.ReadInt32(), reader.ReadInt32(), reader.ReadSingle(), reader.ReadSingle());
		}
		/// <summary>
		/// This is the common header every drawing object type reads right after its anchor
		/// section.
		/// </summary>
		void ReadDrawingObject(DrawingObject drawingObject) {
			RegisterHistoryTarget(reader.ReadInt32(), drawingObject);
			drawingObject.SetIdCore(reader.ReadInt32());
			drawingObject.SetNameCore(ReadUnicodeString());
			drawingObject.AssignDrawingInfoIndex(reader.ReadInt32());
			ReadTransform2D(drawingObject.Transform2D);
			RegisterHistoryTarget(reader.ReadInt32(), drawingObject.Locks);
			drawingObject.Locks.SetIndexInitial(reader.ReadInt32());
		}
		void ReadTransform2D(Transform2D transform) {
			RegisterHistoryTarget(reader.ReadInt32(), transform);
			// Transform2D reads its own fields, so that part of the layout is defined inside Read.
			transform.Read(reader);
		}
		#endregion
		#region OfficeImage
		/// <summary>
		/// The first occurrence of an id carries length-prefixed bytes, which are decoded by
		/// model.CreateImage and cached by native root image. Example: id 7 seen twice reads the
		/// bytes once; the second time only the id is read and a new reference to the cached image
		/// is returned.
		/// </summary>
		OfficeImage ReadOfficeImage() {
			int persistentId = reader.ReadInt32();
			OfficeNativeImage cloneSource;
			if (importedImages.TryGetValue(persistentId, out cloneSource))
				return new OfficeReferenceImage(model, cloneSource);
			else {
				int length = reader.ReadInt32();
				byte[] imageBytes = reader.ReadBytes(length);
				Stream stream = new MemoryStream(imageBytes);
				OfficeReferenceImage image = model.CreateImage(stream);
				importedImages.Add(persistentId, image.NativeRootImage);
				return image;
			}
		}
		OfficeImage ReadNullableOfficeImage() {
			// A true flag means an image record follows; false yields null and nothing more is
			// read.
			bool isNull = reader.ReadBoolean();
			return isNull ? ReadOfficeImage() : null;
		}
		#endregion
		#region DrawingObjects
		/// <summary>
		/// At top level the object gets anchor data read from the stream. Inside a group it is
		/// parented to the top group and no anchor section is read, so child records omit it.
		/// </summary>
		DrawingObject CreateDrawingObject(Worksheet sheet) {
			DrawingObject result;
			if (groupShapes.Count == 0) {
				result = new DrawingObject(sheet);
				ReadAnchorData(result);
			}
			else {
				result = new DrawingObject(sheet, groupShapes.Peek());
			}
			return result;
		}
		IDrawingObjectsContainer GetDrawingObjectContainer(Worksheet sheet) {
			return (groupShapes.Count == 0) ? (IDrawingObjectsContainer)sheet : groupShapes.Peek();
		}
		/// <summary>
		/// Order: id, anchor (top level only), header, index, blip fill, shape properties, style,
		/// optional formula, macro. The anchor comes before the header because CreateDrawingObject
		/// reads it.
		/// </summary>
		IDrawingObject ReadPicture(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			Picture picture = new Picture(drawingObject);
			RegisterHistoryTarget(persistentId, picture);
			ReadDrawingObject(picture.DrawingObject);
			picture.SetIndexInitial(reader.ReadInt32());
			ReadBlipFillCore(picture.PictureFill);
			ReadShapeProperties(picture.ShapeProperties);
			ReadShapeStyle(picture.ShapeStyle);
			// The flag decides whether a binary expression follows for PictureFormula.
			bool hasFormula = reader.ReadBoolean();
			if (hasFormula)
				picture.PictureFormula = ReadExpressionBinary();
			ReadMacro(picture.Macro);
			return picture;
		}
		#region ChartImport
		/// <summary>
		/// A chart record follows the common prefix with a long fixed sequence of chart parts. The
		/// primary axis group is read before the secondary one.
		/// </summary>
		IDrawingObject ReadChart(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			Chart chart = new Chart(drawingObject);
			RegisterHistoryTarget(persistentId, chart);
			ReadDrawingObject(chart.DrawingObject);
			chart.SetIndexInitial(reader.ReadInt32());
			chart.SetStyleCore(reader.ReadInt32());
			ReadShapeProperties(chart.ShapeProperties);
			ReadTextProperties(chart.TextProperties);
			ReadPrintSettings(chart.PrintSettings);
			// The color map override has its own id and then reads its remaining fields itself.
			RegisterHistoryTarget(reader.ReadInt32(), chart.ColorMapOverride);
			chart.ColorMapOverride.Read(reader);
			ReadPlotArea(chart.PlotArea);
			ReadSurfaceOptions(chart.Floor);
			ReadSurfaceOptions(chart.SideWall);
			ReadSurfaceOptions(chart.BackWall);
			ReadView3DOptions(chart.View3D);
			ReadTitleOptions(chart.Title);
			ReadLegend(chart.Legend);
			ReadDataTableOptions(chart.DataTable);
			ReadAxisGroup(chart.PrimaryAxes, chart);
			ReadAxisGroup(chart.SecondaryAxes, chart);
			ReadChartViews(chart.Views);
			chart.Antialiasing = (ChartAntialiasing)reader.ReadByte();
			chart.SeriesDirection = (ChartViewSeriesDirection)reader.ReadByte();
			ReadChartPivotFormats(chart);
			ReadChartPivotSource(chart);
			chart.ExternalData.Id = ReadUnicodeString();
			chart.ExternalData.AutoUpdate = reader.ReadBoolean();
			return chart;
		}
		#endregion
		#region ShapeImport
		IDrawingObject ReadShape(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			ModelShape shape = new ModelShape(drawingObject);
			RegisterHistoryTarget(persistentId, shape);
			ReadDrawingObject(shape.DrawingObject);
			shape.SetIndexInitial(reader.ReadInt32());
			ReadShapeProperties(shape.ShapeProperties);
			ReadShapeStyle(shape.ShapeStyle);
			bool hasTextProperties = reader.ReadBoolean();
			if (hasTextProperties)
				ReadTextProperties(shape.TextProperties);
			ReadMacro(shape.Macro);
			// Both macros use the same flagged format: one for Macro, then one for
			// TextLinkFormula.
			ReadMacro(shape.TextLinkFormula);
			return shape;
		}
		#region GroupShapeImport
		IDrawingObject ReadGroupShape(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			GroupShape groupShape = new GroupShape(drawingObject);
			RegisterHistoryTarget(persistentId, groupShape);
			ReadDrawingObject(groupShape.DrawingObject);
			groupShape.SetIndexInitial(reader.ReadInt32());
			ReadGroupShapeProperties(groupShape.GroupShapeProperties);
			// The group is pushed before its children are read, so nested objects take it as
			// parent and container. The finally block pops it even if reading throws, which keeps
			// the stack balanced for later siblings.
			groupShapes.Push(groupShape);
			try {
				ReadDrawingObjectsCore(sheet);
			}
			finally {
				groupShapes.Pop();
			}
			return groupShape;
		}
		#endregion
		#region ConnectionShapeImport
		IDrawingObject ReadConnectionShape(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			// Two ids precede the anchor: the connector's own and its container's. The container
			// is registered only after construction, because that is when it exists.
			int containerPersistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			ConnectionShape connectionShape = new ConnectionShape(drawingObject);
			RegisterHistoryTarget(persistentId, connectionShape);
			RegisterHistoryTarget(containerPersistentId, connectionShape.DrawingObject.Container);
			ReadDrawingObject(connectionShape.DrawingObject);
			connectionShape.SetIndexInitial(reader.ReadInt32());
			ReadConnectionShapeProperties(connectionShape.ShapeProperties);
			ReadShapeStyle(connectionShape.ShapeStyle);
			// Each end has a flag followed by two Int32 values when connected. The variable is
			// reused for the end flag.
			bool startConnected = reader.ReadBoolean();
			if (startConnected)
			   connectionShape.StartConnectCore(reader.ReadInt32(), reader.ReadInt32());
			startConnected = reader.ReadBoolean();
			if (startConnected)
				connectionShape.EndConnectCore(reader.ReadInt32(), reader.ReadInt32());
			ReadMacro(connectionShape.Macro);
			return connectionShape;
		}
		#endregion
		#endregion
		#region FormControlImport
		IDrawingObject ReadFormControl(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			// The control type byte is read before the anchor because it selects the class
			// CreateFormControl builds.
			FormControlType formControlType = (FormControlType)reader.ReadByte();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			// The properties object exists before the control is created but is filled only after
			// the header and text properties have been read.
			FormControlProperties properties = new FormControlProperties(sheet.Workbook);
			FormControlBase formControl = CreateFormControl(formControlType, drawingObject, sheet, properties);
			RegisterHistoryTarget(persistentId, formControl);
			ReadDrawingObject(formControl.DrawingObject);
			formControl.SetIndexInitial(reader.ReadInt32());
			ReadShapeProperties(formControl.ShapeProperties);
			bool hasTextProperties = reader.ReadBoolean();
			if (hasTextProperties)
				ReadTextProperties(formControl.TextProperties);
			ReadFormControlProperties(properties, sheet);
			// ActiveX controls have extra trailing data, and the cast relies on CreateFormControl
			// having built an ActiveXFormControl for this type.
			if (formControlType == FormControlType.ActiveX)
				ReadActiveXFormControl((ActiveXFormControl)formControl);
			return formControl;
		}
		#endregion
		#region SmartArtDiagramImport
		IDrawingObject ReadSmartArt(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			SmartArtDiagram diagram = new SmartArtDiagram(drawingObject);
			RegisterHistoryTarget(persistentId, diagram);
			ReadDrawingObject(diagram.DrawingObject);
			diagram.SetIndexInitial(reader.ReadInt32());
			diagram.ColorsPart = ReadUnicodeString();
			diagram.LayoutPart = ReadUnicodeString();
			diagram.StylesPart = ReadUnicodeString();
			// Each data part is a pair of strings, read key first because arguments are evaluated
			// left to right. The same variable is reused below as the image count.
			int dataPartsCount = reader.ReadInt32();
			for (int k = 0; k < dataPartsCount; k++)
				diagram.DataParts.Add(ReadUnicodeString(), ReadUnicodeString());
			diagram.DataModelExtensionMinVersion = ReadUnicodeString();
			diagram.DataModelExtensionPart = ReadUnicodeString();
			dataPartsCount = reader.ReadInt32();
			for (int k = 0; k < dataPartsCount; k++)
				diagram.Images.Add(ReadUnicodeString(), ReadOfficeImage());
			return diagram;
		}
		#endregion
		#region SlicerFloatingObjectImport
		IDrawingObject ReadSlicerFloatingObject(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			// Slicer records carry only the common prefix and an index, and null is passed as the
			// second constructor argument.
			SlicerFloatingObject floatingObject = new SlicerFloatingObject(drawingObject, null);
			RegisterHistoryTarget(persistentId, floatingObject);
			ReadDrawingObject(floatingObject.DrawingObject);
			floatingObject.SetIndexInitial(reader.ReadInt32());
			return floatingObject;
		}
		#endregion
		#region TimelineFloatingObjectImport
		IDrawingObject ReadTimelineFloatingObject(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			// The layout matches the slicer's: common prefix, index, and null for the second
			// constructor argument.
			TimelineFloatingObject floatingObject = new TimelineFloatingObject(drawingObject, null);
			RegisterHistoryTarget(persistentId, floatingObject);
			ReadDrawingObject(floatingObject.DrawingObject);
			floatingObject.SetIndexInitial(reader.ReadInt32());
			return floatingObject;
		}
		#endregion
		#region Chart2002Import
		/// <summary>
		/// The extended chart follows the same opening as ReadChart, then its own sequence of
		/// parts, a flag and a namespace table of string pairs.
		/// </summary>
		IDrawingObject ReadChartEx(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			ChartEx chart = new ChartEx(drawingObject);
			RegisterHistoryTarget(persistentId, chart);
			ReadDrawingObject(chart.DrawingObject);
			chart.SetIndexInitial(reader.ReadInt32());
			ReadShapeProperties(chart.ShapeProperties);
			ReadTextProperties(chart.TextProperties);
			ReadPrintSettings(chart.PrintSettings);
			RegisterHistoryTarget(reader.ReadInt32(), chart.ColorMapOverride);
			chart.ColorMapOverride.Read(reader);
			ReadFormatOverrides(chart.FormatOverrides);
			ReadTitleEx(chart.Title);
			ReadLegendEx(chart.Legend);
			ReadPlotAreaEx(chart.PlotArea);
			ReadAxisExCollection(chart.Axes);
			ReadSeriesExCollection(chart.Series);
			ReadDataExCollection(chart.Data);
			ReadExternalData(chart.ExternalData);
			ReadChartStyle(chart.Style);
			chart.ImportedFromOldVersion = reader.ReadBoolean();
			int namespaceTableSize = reader.ReadInt32();
			for (int i = 0; i < namespaceTableSize; i++)
				chart.NamespaceTable.Add(ReadUnicodeString(), ReadUnicodeString());
			// DetermineLayout runs after the namespace table, yet the antialiasing byte still
			// follows it in the stream and must be read afterwards.
			chart.DetermineLayout(false);
			chart.Antialiasing = (ChartAntialiasing)reader.ReadByte();
			return chart;
		}
		#endregion
		#region SimpleTextBox
		/// <summary>
		/// The simple text box has the common prefix, an index, and text properties only when the
		/// flag is true.
		/// </summary>
		IDrawingObject ReadSimpleTextBox(Worksheet sheet) {
			int persistentId = reader.ReadInt32();
			DrawingObject drawingObject = CreateDrawingObject(sheet);
			SimpleTextBox simpleTextBox = new SimpleTextBox(drawingObject);
			RegisterHistoryTarget(persistentId, simpleTextBox);
			ReadDrawingObject(simpleTextBox.DrawingObject);
			simpleTextBox.SetIndexInitial(reader.ReadInt32());
			bool hasTextProperties = reader.ReadBoolean();
			if (hasTextProperties)
				ReadTextProperties(simpleTextBox.TextProperties);
			return simpleTextBox;
		}
		#endregion
		#endregion
	}
}
