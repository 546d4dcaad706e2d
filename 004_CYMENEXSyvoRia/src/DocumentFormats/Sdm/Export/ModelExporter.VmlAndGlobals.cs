/*
 * Serializes a spreadsheet model's VML drawings, workbook globals, document properties, VBA
 * project and data connections into one sequential binary stream through the shared writer. Fields
 * carry no tags, so a reader must consume them in exactly the order written here. Optional objects
 * are preceded by a boolean presence flag and collections by a count. The Export methods start a
 * part with WritePartHeader and then call the Write helpers in a fixed sequence. WriteVmlShapes
 * refills vmlShapeIdTable with the shapes of the drawing being written, and WriteVmlClientData
 * makes the owning worksheet current in its data context while its formulas are written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.External;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	#region ModelExporter
	public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor, IDataReferenceVisitor, IDrawingEffectVisitor, IColorTransformVisitor,
		IDrawingFillVisitor, IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor, IPathInstructionWalker, IDrawingObjectVisitor, IChainPrecedentVisitor,
		IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor {
		/// <summary>
		/// Writes a presence flag, then layout, shape types and shapes in that order. A sheet
		/// without a drawing adds only a false flag.
		/// </summary>
		void WriteVmlDrawing(InternalSheetBase sheet) {
			VmlDrawing drawing = sheet.VmlDrawing;
			writer.Write(drawing != null);
			if (drawing == null)
				return;
			WriteVmlShapeLayout(drawing.ShapeLayout);
			WriteVmlShapeTypes(drawing.ShapeTypes);
			WriteVmlShapes(drawing.Shapes);
		}
		/// <summary>
		/// Both behaviors are narrowed to one byte each, so the reader must widen them back before
		/// the idmap data string.
		/// </summary>
		void WriteVmlShapeLayout(VmlShapeLayout layout) {
			writer.Write((byte)layout.ExtensionHandlingBehavior);
			writer.Write((byte)layout.Idmap.ExtensionHandlingBehavior);
			WriteUnicodeString(layout.Idmap.Data);
		}
		/// <summary>
		/// Writes the count, then a fixed field sequence for each shape type. The nested helpers
		/// for fill, stroke, formulas, path, shadow and protections each write their own presence
		/// flag, so null members cost one byte.
		/// </summary>
		void WriteVmlShapeTypes(VmlShapeTypeCollection collection) {
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				VmlShapeType shapeType = collection[i];
				WriteUnicodeString(shapeType.Id);
				WriteUnicodeString(shapeType.Path);
				writer.Write(shapeType.Spt);
				WriteVmlCoordUnit(shapeType.CoordOrigin);
				WriteVmlCoordUnit(shapeType.CoordSize);
				WriteIntNullableArray(shapeType.AdjustValues);
				writer.Write((byte)shapeType.BlackAndWhiteMode);
				WriteNullableBool(shapeType.Filled);
				WriteColor(shapeType.FillColor);
				WriteVmlShapeFillProperties(shapeType.Fill);
				WriteNullableBool(shapeType.Stroked);
				WriteColor(shapeType.StrokeColor);
				writer.Write(shapeType.StrokeWeight);
				WriteVmlLineStrokeSettings(shapeType.Stroke);
				WriteVmlSingleFormulas(shapeType.Formulas);
				WriteVmlShapePath(shapeType.ShapePath);
				WriteVmlShadowEffect(shapeType.ShadowEffect);
				WriteVmlShapeProtections(shapeType.ShapeProtections);
			}
		}
		/// <summary>
		/// The table is cleared first, so after this call it maps only this collection's shapes to
		/// their keys.
		/// </summary>
		void WriteVmlShapes(VmlShapeCollection collection) {
			vmlShapeIdTable.Clear();
			int count = collection.Count;
			// The count comes from the collection while the loop walks InnerCollection. The two
			// must agree, or a reader expecting count entries falls out of step.
			writer.Write(count);
			foreach (KeyValuePair<int, VmlShape> item in collection.InnerCollection) {
				writer.Write(item.Key);
				// The drawing type precedes the shape body, so a reader knows the concrete shape
				// before it meets the ArcSize value that WriteVmlShape adds for round rectangles.
				writer.Write((byte)item.Value.DrawingType);
				WriteVmlShape(item.Value);
				// Each shape is registered only after its body has been written.
				vmlShapeIdTable.Add(item.Value, item.Key);
			}
			// LastIndex follows all entries, so a reader gets it only after consuming every shape.
			writer.Write(collection.LastIndex);
		}
		/// <summary>
		/// Writes X then Y with no presence flag, so every caller must supply a unit.
		/// </summary>
		void WriteVmlCoordUnit(VmlCoordUnit unit) {
			writer.Write(unit.X);
			writer.Write(unit.Y);
		}
		/// <summary>
		/// Writes a presence flag, then the fill in a fixed order. FocusPosition and FocusSize are
		/// split into four separate values (left, top, width, height).
		/// </summary>
		void WriteVmlShapeFillProperties(VmlShapeFillProperties properties) {
			writer.Write(properties != null);
			if (properties == null)
				return;
			WriteNullableBool(properties.Filled);
			writer.Write((byte)properties.Type);
			writer.Write((byte)properties.Method);
			WriteUnicodeString(properties.Title);
			writer.Write(properties.Angle);
			WriteColor(properties.Color);
			WriteColor(properties.Color2);
			WriteVmlIntermediateColors(properties.Colors);
			writer.Write(properties.Focus);
			writer.Write(properties.FocusPosition.Left);
			writer.Write(properties.FocusPosition.Top);
			writer.Write(properties.FocusSize.Width);
			writer.Write(properties.FocusSize.Height);
			writer.Write(properties.Opacity);
			writer.Write(properties.Opacity2);
			writer.Write(properties.OriginX);
			writer.Write(properties.OriginY);
			writer.Write(properties.PositionX);
			writer.Write(properties.PositionY);
			writer.Write(properties.SizeX);
			writer.Write(properties.SizeY);
			writer.Write(properties.Recolor);
			writer.Write(properties.Rotate);
			writer.Write((byte)properties.Aspect);
			WriteNullableOfficeImage(properties.EmbeddedImage);
		}
		/// <summary>
		/// Writes the count, then lets each entry serialize itself with its own Write(writer). No
		/// presence flag is written for the collection.
		/// </summary>
		void WriteVmlIntermediateColors(VmlIntermediateColors collection) {
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				collection[i].Write(writer);
		}
		/// <summary>
		/// Writes a presence flag, Ext as a byte, then eleven nullable booleans from AdjustHandles
		/// to Vertices in fixed order.
		/// </summary>
		void WriteVmlShapeProtections(VmlShapeProtections protections) {
			writer.Write(protections != null);
			if (protections == null)
				return;
			writer.Write((byte)protections.Ext);
			WriteNullableBool(protections.AdjustHandles);
			WriteNullableBool(protections.AspectRatio);
			WriteNullableBool(protections.Cropping);
			WriteNullableBool(protections.Grouping);
			WriteNullableBool(protections.Position);
			WriteNullableBool(protections.Rotation);
			WriteNullableBool(protections.Selection);
			WriteNullableBool(protections.ShapeType);
			WriteNullableBool(protections.Text);
			WriteNullableBool(protections.Ungrouping);
			WriteNullableBool(protections.Vertices);
		}
		/// <summary>
		/// Writes a presence flag, then title, four style values as bytes, two colors, opacity,
		/// stroked flag, weight and an optional image.
		/// </summary>
		void WriteVmlLineStrokeSettings(VmlLineStrokeSettings settings) {
			writer.Write(settings != null);
			if (settings == null)
				return;
			WriteUnicodeString(settings.Title);
			writer.Write((byte)settings.FillType);
			writer.Write((byte)settings.LineStyle);
			writer.Write((byte)settings.DashStyle);
			writer.Write((byte)settings.JoinStyle);
			WriteColor(settings.Color);
			WriteColor(settings.Color2);
			writer.Write(settings.Opacity);
			WriteNullableBool(settings.Stroked);
			writer.Write(settings.StrokeWeight);
			WriteNullableOfficeImage(settings.EmbeddedImage);
		}
		/// <summary>
		/// Writes a presence flag, four strings, the connect type byte, five Ok values, then LimoX
		/// and LimoY.
		/// </summary>
		void WriteVmlShapePath(VmlShapePath path) {
			writer.Write(path != null);
			if (path == null)
				return;
			WriteUnicodeString(path.Path);
			WriteUnicodeString(path.TextboxRect);
			WriteUnicodeString(path.ConnectionAngles);
			WriteUnicodeString(path.ConnectionSites);
			writer.Write((byte)path.ConnectType);
			writer.Write(path.ExtrusionOk);
			writer.Write(path.FillOk);
			writer.Write(path.GradientShapeOk);
			writer.Write(path.ShadowOk);
			writer.Write(path.StrokeOk);
			writer.Write(path.LimoX);
			writer.Write(path.LimoY);
		}
		/// <summary>
		/// Writes a presence flag, then the shadow fields. Matrix, Offset and Offset2 are written
		/// inline without their own presence flags.
		/// </summary>
		void WriteVmlShadowEffect(VmlShadowEffect effect) {
			writer.Write(effect != null);
			if (effect == null)
				return;
			writer.Write(effect.IsDefault);
			writer.Write((byte)effect.ShadowType);
			WriteColor(effect.Color);
			WriteColor(effect.Color2);
			WriteVmlMatrix(effect.Matrix);
			writer.Write(effect.On);
			writer.Write(effect.Obscured);
			WriteVmlCoordUnit(effect.Offset);
			WriteVmlCoordUnit(effect.Offset2);
			writer.Write(effect.Opacity);
			writer.Write(effect.OriginX);
			writer.Write(effect.OriginY);
		}
		/// <summary>
		/// Writes the six matrix components in fixed order: the two P values, then Sxx, Sxy, Syx,
		/// Syy.
		/// </summary>
		void WriteVmlMatrix(VmlMatrix matrix) {
			writer.Write(matrix.Px);
			writer.Write(matrix.Py);
			writer.Write(matrix.Sxx);
			writer.Write(matrix.Sxy);
			writer.Write(matrix.Syx);
			writer.Write(matrix.Syy);
		}
		/// <summary>
		/// Writes a presence flag, then a count, then only each formula's Equation text.
		/// </summary>
		void WriteVmlSingleFormulas(VmlSingleFormulasCollection collection) {
			writer.Write(collection != null);
			if (collection == null)
				return;
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				VmlSingleFormula formula = collection[i];
				WriteUnicodeString(formula.Equation);
			}
		}
		/// <summary>
		/// The common header is written first: persistent id, index, ids, alt text and hidden flag.
		/// Each optional part is passed as null when its Has* check is false, so the helper writes
		/// only a false flag and the property itself is never read.
		/// </summary>
		void WriteVmlShape(VmlShape shape) {
			WritePersistentId(shape);
			writer.Write(shape.Index);
			WriteUnicodeString(shape.Id);
			WriteUnicodeString(shape.SpId);
			WriteUnicodeString(shape.Alt);
			writer.Write(shape.IsHidden);
			// ArcSize exists only for round rectangles. The reader must use the drawing type
			// written before the body to know whether this value is present.
			if (shape.DrawingType == VmlDrawingType.RoundRectangle)
				writer.Write(((VmlRoundRectangle)shape).ArcSize);
			WriteVmlShadowEffect(shape.HasShadow ? shape.Shadow : null);
			WriteVmlShapeFillProperties(shape.HasFillProperties ? shape.Fill : null);
			WriteVmlLineStrokeSettings(shape.HasStrokeSettings ? shape.StrokeSettings : null);
			WriteVmlShapePath(shape.HasPath ? shape.Path : null);
			WriteVmlTextBox(shape.HasTextBox ? shape.TextBox : null);
			WriteVmlClientData(shape.HasClientData ? shape.ClientData : null);
			WriteVmlShapeImageData(shape.HasImageData ? shape.ImageData : null);
		}
		/// <summary>
		/// Writes a presence flag, then text, font flag, style and font settings in fixed order,
		/// and finally the inset through WriteVmlInsetData.
		/// </summary>
		void WriteVmlTextBox(VmlTextBox textBox) {
			writer.Write(textBox != null);
			if (textBox == null)
				return;
			WriteUnicodeString(textBox.Text);
			writer.Write(textBox.HasFont);
			WriteUnicodeString(textBox.TextStyle);
			WriteUnicodeString(textBox.FontFace);
			writer.Write(textBox.FontSize);
			WriteColor(textBox.FontColor);
			writer.Write(textBox.FontBold);
			writer.Write(textBox.FontItalic);
			writer.Write(textBox.FontUnderline);
			writer.Write(textBox.FontStrikethrough);
			writer.Write(textBox.FontSuperscript);
			writer.Write(textBox.FontSubscript);
			WriteUnicodeString(textBox.Style);
			WriteVmlInsetData(textBox.Inset);
		}
		/// <summary>
		/// Writes a presence flag, then the client data. The anchor is stored as its string form
		/// followed by the persistent id of its AnchorData.
		/// </summary>
		void WriteVmlClientData(VmlClientData data) {
			writer.Write(data != null);
			if (data == null)
				return;
			WritePersistentId(data);
			writer.Write(data.PackedValues);
			writer.Write((byte)data.ObjectType);
			WriteUnicodeString(data.Anchor.ToString());
			WritePersistentId(data.Anchor.AnchorData);
			writer.Write(data.Column);
			writer.Write(data.Row);
			writer.Write((byte)data.Checked);
			writer.Write((byte)data.ClipboardFormat);
			writer.Write(data.DropLines);
			writer.Write((byte)data.DropStyle);
			writer.Write(data.DX);
			writer.Write(data.Increment);
			writer.Write(data.Min);
			writer.Write(data.Max);
			writer.Write(data.Val);
			writer.Write(data.Page);
			writer.Write((byte)data.TextHAlign);
			writer.Write((byte)data.TextVAlign);
			writer.Write((byte)data.SelectionType);
			writer.Write(data.Selection);
			// Writes the selected items count first, then one value per item.
			WriteVmlMultiSelectedItems(data.SelectedItems);
			// The four formula writes run with the shape's worksheet as the data context's current
			// worksheet. When Worksheet is null, nothing is pushed and nothing is popped.
			Worksheet worksheet = data.Worksheet;
			if (worksheet != null)
				worksheet.DataContext.PushCurrentWorksheet(worksheet);
			try {
				WriteNullableExpressionBinary(data.CameraPictureFormula);
				WriteNullableExpressionBinary(data.LinkedFormula);
				WriteNullableExpressionBinary(data.FormulaMacro);
				WriteNullableExpressionBinary(data.ListItemsSourceRangeFormula);
			}
			finally {
				// Popping in finally keeps the push and pop balanced, even if a formula write
				// throws.
				if (worksheet != null)
					worksheet.DataContext.PopCurrentWorksheet();
			}
		}
		/// <summary>
		/// Writes a presence flag, then twelve strings from Id to Href, three nullable booleans,
		/// two nullable floats, three colors and the optional image.
		/// </summary>
		void WriteVmlShapeImageData(VmlShapeImageData data) {
			writer.Write(data != null);
			if (data == null)
				return;
			WriteUnicodeString(data.Id);
			WriteUnicodeString(data.Title);
			WriteUnicodeString(data.Src);
			WriteUnicodeString(data.AlternateRef);
			WriteUnicodeString(data.BlackLevel);
			WriteUnicodeString(data.CropLeft);
			WriteUnicodeString(data.CropTop);
			WriteUnicodeString(data.CropRight);
			WriteUnicodeString(data.CropBottom);
			WriteUnicodeString(data.Gain);
			WriteUnicodeString(data.Gamma);
			WriteUnicodeString(data.Href);
			WriteNullableBool(data.BiLevel);
			WriteNullableBool(data.Grayscale);
			WriteNullableBool(data.DetectMouseClick);
			WriteNullableFloat(data.Movie);
			WriteNullableFloat(data.OleId);
			WriteColor(data.ChromaKey);
			WriteColor(data.EmbossColor);
			WriteColor(data.RecolorTarget);
			WriteNullableOfficeImage(data.Image);
		}
		/// <summary>
		/// Writes a presence flag, then the margins in left, top, right, bottom order.
		/// </summary>
		void WriteVmlInsetData(VmlInsetData data) {
			writer.Write(data != null);
			if (data == null)
				return;
			writer.Write(data.LeftMargin);
			writer.Write(data.TopMargin);
			writer.Write(data.RightMargin);
			writer.Write(data.BottomMargin);
		}
		/// <summary>
		/// Writes a count, then each selected item value. The collection itself has no presence
		/// flag, so it must not be null.
		/// </summary>
		void WriteVmlMultiSelectedItems(VmlMultiSelectedItems collection) {
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(collection[i]);
		}
		/// <summary>
		/// The globals part is written in a fixed order: properties, bound sheets, sheet
		/// definitions, external links, comment authors, supplemental content, threaded-comment
		/// persons.
		/// </summary>
		void ExportWorkbookGlobals() {
			WritePartHeader("WorkbookGlobals", 1);
			WriteWorkbookProperties();
			WriteBoundSheets();
			WriteSheetDefinitions(model.SheetDefinitions);
			WriteExternalLinks();
			WriteCommentAuthors();
			WriteSupplementalContent();
			WriteThreadedCommentPersons();
		}
		/// <summary>
		/// The properties object writes its own block first. The encryption type follows as a
		/// short, then the password, code name, five file-version strings and mail options, and
		/// last the persistent ids.
		/// </summary>
		void WriteWorkbookProperties() {
			WorkbookProperties properties = model.Properties;
			properties.Write(writer);
			writer.Write((short)properties.Encryption.Type);
			WriteUnicodeString(properties.Encryption.Password);
			WriteUnicodeString(properties.CodeName);
			WriteUnicodeString(properties.FileVersion.ApplicationName);
			WriteUnicodeString(properties.FileVersion.BuildVersion);
			WriteUnicodeString(properties.FileVersion.CodeName);
			WriteUnicodeString(properties.FileVersion.LastEditedVersion);
			WriteUnicodeString(properties.FileVersion.LowestEditedVersion);
			model.MailOptions.Write(writer);
			WriteWorkbookPropertiesPersistentIds(properties);
		}
		/// <summary>
		/// Writes the calculation options id, then a count and one persistent id per workbook
		/// window entry.
		/// </summary>
		void WriteWorkbookPropertiesPersistentIds(WorkbookProperties properties) {
			WritePersistentId(properties.CalculationOptions);
			int count = properties.WorkbookWindowPropertiesList.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePersistentId(properties.WorkbookWindowPropertiesList[i]);
		}
		/// <summary>
		/// Sheets are written in SheetOrderCollection order. Each gets its type and visibility as
		/// shorts, its sheet id, persistent id and name.
		/// </summary>
		void WriteBoundSheets() {
			SheetOrderCollection collection = model.SheetOrderCollection;
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				InternalSheetBase sheet = collection[i];
				writer.Write((short)sheet.SheetType);
				writer.Write((short)sheet.VisibleState);
				writer.Write(sheet.SheetId);
				WritePersistentId(sheet);
				WriteUnicodeString(sheet.Name);
			}
		}
		/// <summary>
		/// Shared by the workbook and by every external workbook. Each definition writes its start
		/// and end sheet names, external reference index, validity flag and the result of the
		/// Contains check.
		/// </summary>
		void WriteSheetDefinitions(SheetDefinitionCollection collection) {
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				SheetDefinition sheetDefinition = collection[i];
				WriteUnicodeString(sheetDefinition.SheetNameStart);
				WriteUnicodeString(sheetDefinition.SheetNameEnd);
				writer.Write(sheetDefinition.ExternalReferenceIndex);
				writer.Write(sheetDefinition.ValidReference);
				writer.Write(collection.Contains(sheetDefinition));
			}
		}
		/// <summary>
		/// Writes a count, then each link through WriteExternalLink.
		/// </summary>
		void WriteExternalLinks() {
			ExternalLinkCollection collection = model.ExternalLinks;
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ExternalLink item = collection[i];
				WriteExternalLink(item);
			}
		}
		/// <summary>
		/// The persistent id comes first, then the IsDataSource flag that picks the layout. A
		/// data-source link's Workbook is cast to DdeExternalWorkbook, and the cast throws if it is
		/// another type.
		/// </summary>
		void WriteExternalLink(ExternalLink item) {
			WritePersistentId(item);
			bool isDataSource = item.IsDataSource;
			writer.Write(isDataSource);
			if (isDataSource)
				WriteDdeExternalWorkbook((DdeExternalWorkbook)item.Workbook);
			else
				WriteExternalWorkbook(item.Workbook);
		}
		/// <summary>
		/// Writes the path, definitions, sheet names and defined names first. The per-sheet data
		/// that follows has no count of its own, so a reader must reuse the sheet count written by
		/// WriteExternalSheetNames.
		/// </summary>
		void WriteExternalWorkbook(ExternalWorkbook workbook) {
			WriteExternalWorkbookPath(workbook.Path);
			WriteSheetDefinitions(workbook.SheetDefinitions);
			WriteExternalSheetNames(workbook);
			WriteExternalDefinedNames(workbook);
			int count = workbook.Sheets.Count;
			for (int i = 0; i < count; i++)
				WriteExternalSheetData(workbook.Sheets[i]);
		}
		void WriteExternalWorkbookPath(ExternalWorkbookPath path) {
			WriteUnicodeString(path.FullFileName);
			writer.Write((byte)path.PathType);
		}
		/// <summary>
		/// Writes the sheet count, then each sheet's id and name.
		/// </summary>
		void WriteExternalSheetNames(ExternalWorkbook workbook) {
			int count = workbook.Sheets.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				writer.Write(workbook.Sheets[i].SheetId);
				WriteUnicodeString(workbook.Sheets[i].Name);
			}
		}
		/// <summary>
		/// Writes the workbook-level names first, then one list per sheet in sheet order. Each list
		/// carries its own count.
		/// </summary>
		void WriteExternalDefinedNames(ExternalWorkbook workbook) {
			WriteExternalDefinedNames(workbook.DefinedNames);
			int count = workbook.Sheets.Count;
			for (int i = 0; i < count; i++)
				WriteExternalDefinedNames(workbook.Sheets[i].DefinedNames);
		}
		/// <summary>
		/// Writes a count, then each name's text, the reference returned by GetReference(0, 0) and
		/// its scoped sheet id.
		/// </summary>
		void WriteExternalDefinedNames(ExternalDefinedNameCollection collection) {
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ExternalDefinedName item = collection[i];
				WriteUnicodeString(item.Name);
				WriteUnicodeString(item.GetReference(0, 0));
				writer.Write(item.ScopedSheetId);
			}
		}
		/// <summary>
		/// Writes the refresh-failed flag, then a row count and each row. Each row holds a cell
		/// count and then its cells.
		/// </summary>
		void WriteExternalSheetData(ExternalWorksheet sheet) {
			writer.Write(sheet.RefreshFailed);
			writer.Write(sheet.Rows.Count);
			sheet.Rows.ForEach(WriteExternalRow);
		}
		void WriteExternalRow(ExternalRow row) {
			writer.Write(row.Cells.Count);
			row.Cells.ForEach(WriteExternalCell);
		}
		/// <summary>
		/// Every cell carries its own row and column index, so sparse rows need no placeholders for
		/// missing cells.
		/// </summary>
		void WriteExternalCell(ExternalCell cell) {
			writer.Write(cell.RowIndex);
			writer.Write(cell.ColumnIndex);
			WriteVariantValue(cell.Value);
		}
		/// <summary>
		/// Writes the service name and topic, then a sheet count. Each sheet gets its id, name,
		/// four flags and then its value grid.
		/// </summary>
		void WriteDdeExternalWorkbook(DdeExternalWorkbook workbook) {
			WriteUnicodeString(workbook.DdeServiceName);
			WriteUnicodeString(workbook.DdeServerTopic);
			int count = workbook.Sheets.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
	 			DdeExternalWorksheet sheet = workbook.Sheets[i] as DdeExternalWorksheet;
				writer.Write(sheet.SheetId);
				WriteUnicodeString(sheet.Name);
				writer.Write(sheet.IsUsesOLE);
				writer.Write(sheet.Advise);
				writer.Write(sheet.IsDataImage);
				writer.Write(sheet.IsOleLink);
				WriteDdeLinkValues(sheet);
			}
		}
		/// <summary>
		/// Values are written as a dense grid: column count, row count, then rowCount × columnCount
		/// values, row by row. With 2 columns and 3 rows, six values follow in the order (r0,c0),
		/// (r0,c1), (r1,c0), and so on. Note that TryGetCell takes the column first, and a missing
		/// cell becomes VariantValue.Empty.
		/// </summary>
		void WriteDdeLinkValues(DdeExternalWorksheet sheet) {
			int columnCount = sheet.ColumnCount;
			int rowCount = sheet.RowCount;
			writer.Write(columnCount);
			writer.Write(rowCount);
			for (int rowIndex = 0; rowIndex < rowCount; rowIndex++) {
				for (int columnIndex = 0; columnIndex < columnCount; columnIndex++) {
					ICellBase cell = sheet.TryGetCell(columnIndex, rowIndex);
					WriteVariantValue(cell != null ? cell.Value : VariantValue.Empty);
				}
			}
		}
		/// <summary>
		/// Writes the collection's persistent id, then its entries.
		/// </summary>
		void WriteDefinedNames() {
			WritePersistentId(model.DefinedNames);
			WriteDefinedNames(model.DefinedNames);
		}
		void WriteDefinedNames(DefinedNameCollection list) {
			int count = list.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WriteDefinedName(list[i]);
		}
		/// <summary>
		/// Writes the name, its reference text, scope and flags, the function group and the
		/// comment. Then come a count and the key of each dependent cell. The item's persistent id
		/// is written last, unlike the writers above that start with it.
		/// </summary>
		void WriteDefinedName(DefinedName item) {
			WriteUnicodeString(item.Name);
			WriteUnicodeString(item.GetReference(0, 0));
			writer.Write(item.ScopedSheetId);
			writer.Write(item.IsHidden);
			writer.Write(item.IsInner);
			writer.Write(item.IsMacro);
			writer.Write(item.IsVbaMacro);
			writer.Write(item.IsXlmMacro);
			writer.Write(item.FunctionGroupId);
			WriteUnicodeString(item.Comment);
			writer.Write(item.CellsUsingThis.Count);
			foreach (ICell cell in item.CellsUsingThis)
				WriteCellKey(cell.Key);
			WritePersistentId(item);
		}
		/// <summary>
		/// Writes a count, then each author name as a string.
		/// </summary>
		void WriteCommentAuthors() {
			CommentAuthorCollection authors = model.CommentAuthors;
			int count = authors.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WriteUnicodeString(authors[i]);
		}
		/// <summary>
		/// Writes three values in a fixed order with no flags between them: XML metadata, binary
		/// metadata, XML maps.
		/// </summary>
		void WriteSupplementalContent() {
			WriteUnicodeString(model.MetadataXMLContent);
			WriteByteArray(model.MetadataBinaryContent);
			WriteUnicodeString(model.XmlMapsContent);
		}
		/// <summary>
		/// Writes a count, then each person through WriteThreadedCommentPerson.
		/// </summary>
		void WriteThreadedCommentPersons() {
			CommentPersonCollection persons = model.CommentPersons;
			int count = persons.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				WriteThreadedCommentPerson(persons[i]);
			}
		}
		void WriteThreadedCommentPerson(CommentPerson commentPerson) {
			WriteUnicodeString(commentPerson.DisplayName);
			// The "B" specifier gives a Guid's braced, hyphenated text form.
			WriteUnicodeString(commentPerson.Id.ToString("B"));
			WriteUnicodeString(commentPerson.UserId);
			WriteUnicodeString(commentPerson.ProviderId);
		}
		/// <summary>
		/// The document properties part is written as core, application, then custom properties.
		/// </summary>
		void ExportDocumentProperties() {
			WritePartHeader("DocumentProperties", 1);
			WriteCoreProperties();
			WriteApplicationProperties();
			WriteCustomProperties();
		}
		/// <summary>
		/// Writes the text fields in fixed order. The three dates go through DateTime.ToBinary,
		/// which keeps the DateTimeKind with the ticks so that DateTime.FromBinary can restore it.
		/// </summary>
		void WriteCoreProperties() {
			ModelDocumentCoreProperties modelDocumentCoreProperties = model.DocumentCoreProperties;
			WriteUnicodeString(modelDocumentCoreProperties.Title);
			WriteUnicodeString(modelDocumentCoreProperties.Subject);
			WriteUnicodeString(modelDocumentCoreProperties.Creator);
			WriteUnicodeString(modelDocumentCoreProperties.Keywords);
			WriteUnicodeString(modelDocumentCoreProperties.Description);
			WriteUnicodeString(modelDocumentCoreProperties.LastModifiedBy);
			WriteUnicodeString(modelDocumentCoreProperties.Category);
			writer.Write(modelDocumentCoreProperties.Created.ToBinary());
			writer.Write(modelDocumentCoreProperties.Modified.ToBinary());
			writer.Write(modelDocumentCoreProperties.LastPrinted.ToBinary());
			WriteUnicodeString(modelDocumentCoreProperties.ContentStatus);
			WriteUnicodeString(modelDocumentCoreProperties.Revision);
			WriteUnicodeString(modelDocumentCoreProperties.Version);
		}
		/// <summary>
		/// Writes four strings, Security narrowed to a short, and the CustomApplicationAndVersion
		/// value.
		/// </summary>
		void WriteApplicationProperties() {
			ModelDocumentApplicationProperties modelDocumentApplicationProperties = model.DocumentApplicationProperties;
			WriteUnicodeString(modelDocumentApplicationProperties.Application);
			WriteUnicodeString(modelDocumentApplicationProperties.Company);
			WriteUnicodeString(modelDocumentApplicationProperties.Manager);
			WriteUnicodeString(modelDocumentApplicationProperties.Version);
			writer.Write((short)modelDocumentApplicationProperties.Security);
			writer.Write(modelDocumentApplicationProperties.CustomApplicationAndVersion);
		}
		/// <summary>
		/// The count is written up front, then name, link target and value for each name. Count and
		/// Names must agree, or the reader falls out of step.
		/// </summary>
		void WriteCustomProperties() {
			ModelDocumentCustomProperties modelDocumentCustomProperties = model.DocumentCustomProperties;
			writer.Write(modelDocumentCustomProperties.Count);
			foreach (string name in modelDocumentCustomProperties.Names) {
				WriteUnicodeString(name);
				DocumentCustomProperty documentCustomProperty = modelDocumentCustomProperties[name];
				WriteUnicodeString(documentCustomProperty.LinkTarget);
				WriteCellValue(documentCustomProperty.Value);
			}
		}
		/// <summary>
		/// The type is written as an int, then a payload chosen by type. A numeric value adds its
		/// number, a date adds ToBinary ticks and an error adds its error type as a short. A type
		/// without a case adds nothing after the tag.
		/// </summary>
		void WriteCellValue(CellValue value) {
			writer.Write((int)value.Type);
			switch (value.Type) {
				case CellValueType.Numeric:
					writer.Write(value.NumericValue);
					break;
				case CellValueType.Boolean:
					writer.Write(value.BooleanValue);
					break;
				case CellValueType.DateTime:
					writer.Write(value.DateTimeValue.ToBinary());
					break;
				case CellValueType.Text:
					WriteUnicodeString(value.TextValue);
					break;
				case CellValueType.Error:
					writer.Write((short)value.ErrorValue.Type);
					break;
			}
		}
		/// <summary>
		/// Writes the item count. A count of zero ends the part at once, with no GUID, flag or
		/// sign-part count after it, so a reader must stop on zero.
		/// </summary>
		void ExportVbaProject() {
			WritePartHeader("VbaProject", 1);
			int count = model.VbaProjectContent.Items.Count;
			writer.Write(count);
			if (count == 0)
				return;
			// Guid.ToByteArray yields 16 bytes, written raw without a length prefix.
			writer.Write(model.VbaProjectContent.GuidTypeLib.ToByteArray());
			writer.Write(model.VbaProjectContent.HasNoMacros);
			foreach (VbaProjectItem item in model.VbaProjectContent.Items) {
				WriteUnicodeString(item.StreamName);
				// Each item is written as its length followed by its bytes. The bytes are skipped
				// when the length is zero, so a zero length means nothing follows.
				writer.Write(item.Data.Length);
				if (item.Data.Length != 0)
					writer.Write(item.Data);
			}
			// Sign parts follow the same count-then-items layout, and a zero count again ends the
			// part.
			count = model.VbaProjectContent.SignParts.Count;
			writer.Write(count);
			if (count == 0)
				return;
			foreach (VbaProjectItem item in model.VbaProjectContent.SignParts) {
				WriteUnicodeString(item.StreamName);
				writer.Write(item.Data.Length);
				if (item.Data.Length != 0)
					writer.Write(item.Data);
			}
		}
		/// <summary>
		/// A null collection and an empty one both write 0, so a reader cannot tell them apart.
		/// </summary>
		void ExportConnections() {
			ConnectionsCollection connections = model.Connections;
			if (connections != null && connections.Count > 0) {
				writer.Write(connections.Count);
				foreach (Connection connection in connections) {
					ExportConnection(connection);
				}
			}
			else
				writer.Write(0);
		}
		/// <summary>
		/// Writes fixed numeric fields and three enum bytes, then five optional strings. Three
		/// flag-prefixed property blocks follow, then the parameter count (0 for null or empty),
		/// the text-import block and the 14 and 15 extensions. The persistent id comes last.
		/// </summary>
		void ExportConnection(Connection connection) {
			writer.Write(connection.Flags);
			writer.Write(connection.LastRefreshedLevel);
			writer.Write(connection.MinRefreshableLevel);
			writer.Write(connection.RefreshInterval);
			writer.Write((byte)connection.DatabaseType);
			writer.Write((byte)connection.ReconType);
			writer.Write((byte)connection.AuthenticationMethod);
			WriteOptionalString(connection.DataFile);
			WriteOptionalString(connection.ConnectionFile);
			WriteOptionalString(connection.ConnectionDescription);
			WriteOptionalString(connection.Name);
			WriteOptionalString(connection.SingleSignOn);
			if (connection.DatabaseProperties != null) {
				writer.Write(true);
				ExportDatabaseProperties(connection.DatabaseProperties);
			}
			else
				writer.Write(false);
			if (connection.OlapProperties != null) {
				writer.Write(true);
				ExportOlapProperties(connection.OlapProperties);
			}
			else
				writer.Write(false);
			if (connection.WebProperties != null) {
				writer.Write(true);
				ExportWebProperties(connection.WebProperties);
			}
			else
				writer.Write(false);
			if (connection.Parameters != null && connection.Parameters.Count > 0) {
				writer.Write(connection.Parameters.Count);
				foreach (ConnectionParameterBase parameter in connection.Parameters)
					ExportConnectionParameter(parameter);
			}
			else
				writer.Write(0);
			if (connection.TextImportationProperties != null) {
				writer.Write(true);
				ExportTextImportationProperties(connection.TextImportationProperties);
			}
			else
				writer.Write(false);
			ExportConnectionProperties14(connection);
			ExportConnectionProperties15(connection);
			WritePersistentId(connection);
		}
		/// <summary>
		/// Null writes only false. Any other value, including an empty string, writes true and then
		/// the text through the writer's own string overload, not WriteUnicodeString, so the reader
		/// must use the matching read.
		/// </summary>
		void WriteOptionalString(string value) {
			if (value != null) {
				writer.Write(true);
				writer.Write(value);
			}
			else
				writer.Write(false);
		}
		/// <summary>
		/// Writes the command type as a byte, then three optional strings.
		/// </summary>
		void ExportDatabaseProperties(ConnectionDatabaseProperties properties) {
			writer.Write((byte)properties.CommandType);
			WriteOptionalString(properties.ConnectionString);
			WriteOptionalString(properties.Command);
			WriteOptionalString(properties.ServerCommand);
		}
		/// <summary>
		/// Writes the flags and drillthrough row count, then the optional local connection string.
		/// </summary>
		void ExportOlapProperties(ConnectionOlapProperties properties) {
			writer.Write(properties.Flags);
			writer.Write(properties.DrillthroughRows);
			WriteOptionalString(properties.LocalConnection);
		}
	}
	#endregion
}
