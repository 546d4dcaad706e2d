/*
 * Serializes workbook-level parts and worksheet contents into a sequential binary stream through
 * the shared writer field. The parts covered are connection properties, query tables, custom XML,
 * custom UI, custom data, the data model, the copied range, and worksheets with their rows, cells,
 * formulas, merged cells, hyperlinks, comments and protected ranges. Every method writes its
 * fields in a fixed order. Collections are written as a count followed by the items, and optional
 * values as a bool flag followed by the value, so a reader must consume them in exactly the same
 * sequence. Shared formula writing depends on pushing and popping the data context's current
 * worksheet and current cell around expression output.
 */
#region using
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.NumberFormats;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model.Pivot;
using CYMENEX.SyvoRia.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Diagnostics;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Office;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Internal.SpreadsheetML.Drawing;
using CYMENEX.SyvoRia.Model.ShapePresets;
using CYMENEX.SyvoRia.Model.ShapeProperties;
using CYMENEX.SyvoRia.Model.Drawing;
using CYMENEX.Office.Drawing.Effects;
using CYMENEX.Office.Drawing.Fills;
using CYMENEX.Office.Drawing.ThreeD;
using CYMENEX.Office.Drawing.Text;
#endregion
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export
{
	using System.Xml;
	#region ModelExporter
	public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor, IDataReferenceVisitor, IDrawingEffectVisitor, 
		IColorTransformVisitor, IDrawingFillVisitor, IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor,
		IPathInstructionWalker, IDrawingObjectVisitor, IChainPrecedentVisitor, IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor {

		#region ExportConnectionProperties
		/// <summary>
		/// Writes the formatting as a byte, then the flags and three optional strings, then the web
		/// tables as a count. Each table is written as its reference-type byte followed by its own
		/// payload, which a fresh SdmConnectionWebTableWriter produces over the same writer through
		/// the visitor.
		/// </summary>
		void ExportWebProperties(ConnectionWebProperties properties) {
			writer.Write((byte)properties.Formatting);
			writer.Write(properties.Flags);
			WriteOptionalString(properties.URL);
			WriteOptionalString(properties.WebPost);
			WriteOptionalString(properties.EditWebPage);
			// A null list and an empty list both produce a single 0 count, so a reader cannot tell
			// them apart.
			if (properties.WebTables != null && properties.WebTables.Count > 0) {
				writer.Write(properties.WebTables.Count);
				foreach (IWebTable table in properties.WebTables) {
					writer.Write((byte)table.ReferenceType);
					SdmConnectionWebTableWriter tableWriter = new SdmConnectionWebTableWriter(writer);
					table.Visit(tableWriter);
				}
			} else 
				writer.Write(0);
		}
		/// <summary>
		/// Writes a fixed header: the parameter type as a byte, the SQL data type narrowed to
		/// Int16, the auto-refresh flag and the name. The type-specific payload is then written by
		/// a visitor that is given the workbook's RPNContext.
		/// </summary>
		void ExportConnectionParameter(ConnectionParameterBase parameter) {
			writer.Write((byte)parameter.Type);
			writer.Write((Int16)parameter.SQLDataType);
			writer.Write(parameter.AutoRefresh);
			writer.Write(parameter.Name);
			SdmConnectionParameterWriter parameterWriter = new SdmConnectionParameterWriter(writer, model.DataContext.RPNContext);
			parameter.Visit(parameterWriter);
		}
		/// <summary>
		/// Writes the flags, the optional file name, the character set and string qualifier as
		/// bytes, the custom character set and delimiter, the start row and the two separators.
		/// Field infos follow as a count plus one (type byte, start) pair per field; null or empty
		/// writes 0.
		/// </summary>
		void ExportTextImportationProperties(ConnectionTextImportationProperties properties) {
			writer.Write(properties.Flags);
			WriteOptionalString(properties.FileName);
			writer.Write((byte)properties.CharacterSet);
			writer.Write((byte)properties.StringQualifier);
			writer.Write(properties.CustomCharacterSet);
			writer.Write(properties.CustomDelimeterChar);
			writer.Write(properties.RowStartAt);
			writer.Write(properties.DecimalSeparator);
			writer.Write(properties.ThousandsSeparator);
			if (properties.FieldInfos != null && properties.FieldInfos.Count > 0) {
				writer.Write(properties.FieldInfos.Count);
				foreach (ConnectionTextImportationFieldInfo field in properties.FieldInfos) {
					writer.Write((byte)field.FieldType);
					writer.Write(field.FieldStart);
				}
			} else 
				writer.Write(0);
		}
		/// <summary>
		/// Writes the culture and cube URN as optional strings, then the calculated members as a
		/// count followed by each member; null or empty writes 0.
		/// </summary>
		void ExportConnectionProperties14(Connection connection) {
			WriteOptionalString(connection.Culture);
			WriteOptionalString(connection.ClientCubeUrn);
			if (connection.CalculatedMembers != null && connection.CalculatedMembers.Count > 0) {
				writer.Write(connection.CalculatedMembers.Count);
				foreach (OlapCalculatedMemberExt calculatedMemberExt in connection.CalculatedMembers)
					ExportOlapCalculatedMemberExt(calculatedMemberExt);
			} else
				writer.Write(0);
		}
		/// <summary>
		/// Reuses the pivot cache calculated-member layout for the inner member, then appends the
		/// measure flag, the number format as a byte and the optional measure group.
		/// </summary>
		void ExportOlapCalculatedMemberExt(OlapCalculatedMemberExt member) {
			WritePivotCacheCalculatedMember(member.CalculatedMember);
			writer.Write(member.Measure);
			writer.Write((byte)member.NumberFormat);
			WriteOptionalString(member.MeasureGroup);
		}
		/// <summary>
		/// Writes three optional sub-blocks in a fixed order (OLE DB, data feed, text). Each is
		/// preceded by a presence bool, and false means nothing else follows for that block. The
		/// source cell range is written last.
		/// </summary>
		void ExportConnectionProperties15(Connection connection) {
			if (connection.OLEDBProperties != null) {
				writer.Write(true);
				ExportOLEDBProperties(connection.OLEDBProperties);
			} else
				writer.Write(false);
			if (connection.DataFeedProperties != null) {
				writer.Write(true);
				ExportDataFeedProperties(connection.DataFeedProperties);
			} else
				writer.Write(false);
			if (connection.TextProperties15 != null) {
				writer.Write(true);
				ExportTextProperties15(connection.TextProperties15);
			} else
				writer.Write(false);
			WriteOptionalString(connection.SourceCellRange);
		}
		/// <summary>
		/// Writes the connection string and command text as optional strings, then the table names
		/// as a count followed by each name; null or empty writes 0.
		/// </summary>
		void ExportOLEDBProperties(ConnectionOLEDBProperties properties) {
			WriteOptionalString(properties.ConnectionString);
			WriteOptionalString(properties.CommandText);
			if (properties.DBTables != null && properties.DBTables.Count > 0) {
				writer.Write(properties.DBTables.Count);
				foreach (string DBTable in properties.DBTables) {
					writer.Write(DBTable);
				}
			} else
				writer.Write(0);
		}
		/// <summary>
		/// Uses the same layout as the OLE DB block but has no command text field.
		/// </summary>
		void ExportDataFeedProperties(ConnectionDataFeedProperties properties) {
			WriteOptionalString(properties.ConnectionString);
			if (properties.DBTables != null && properties.DBTables.Count > 0) {
				writer.Write(properties.DBTables.Count);
				foreach (string DBTable in properties.DBTables) {
					writer.Write(DBTable);
				}
			} else
				writer.Write(0);
		}

		/// <summary>
		/// Has no presence flag of its own: the nested text importation block is written directly,
		/// then the headers flag.
		/// </summary>
		void ExportTextProperties15(ConnectionTextProperties15 properties) {
			ExportTextImportationProperties(properties.TextImportationProperties);
			writer.Write(properties.DataHasHeaders);
		}
		#endregion
		#region ExportQueryTables
		/// <summary>
		/// Writes the sheet's query table count once, then each table in index order.
		/// </summary>
		void ExportQueryTables(Worksheet worksheet) {
			int tablesCount = worksheet.QueryTables.Count;
			writer.Write(tablesCount);
			for (int i = 0; i < tablesCount; i++)
				WriteQueryTable(worksheet.QueryTables[i]);
		}
		/// <summary>
		/// Writes the name, then refers to the connection by its history object id rather than
		/// writing it inline.
		/// </summary>
		void WriteQueryTable(QueryTable queryTable) {
			writer.Write(queryTable.Name);
			writer.Write(HistoryWriter.GetObjectId(queryTable.Connection));
			writer.Write(queryTable.RefersToTable);
			// The preceding RefersToTable bool tells a reader which id follows: the table's
			// TableId when true, otherwise the owning worksheet's SheetId.
			if (queryTable.RefersToTable)
				writer.Write(queryTable.Table.TableId);
			else
				writer.Write(queryTable.Worksheet.SheetId);
			WriteNullableBool(queryTable.Clipped);
			WriteNullableBool(queryTable.DrillThrough);
			// The source data name is optional, so a presence flag precedes it.
			bool hasSourceDataName = queryTable.SourceDataName != null;
			writer.Write(hasSourceDataName);
			if (hasSourceDataName)
				writer.Write(queryTable.SourceDataName);
			writer.Write(queryTable.TitlesExist);
			writer.Write(queryTable.RowNumbersDisplay);
			writer.Write(queryTable.DisableRefresh);
			writer.Write(queryTable.BackgroundRefresh);
			writer.Write(queryTable.FirstBackgroundRefresh);
			writer.Write(queryTable.RefreshOnLoad);
			// Grow/shrink type is written as an int, unlike most enums in this file, which are
			// narrowed to a byte.
			writer.Write((int)queryTable.GrowShrinkType);
			writer.Write(queryTable.FillFormulas);
			writer.Write(queryTable.SaveData);
			writer.Write(queryTable.DisableEdit);
			writer.Write(queryTable.PreserveFormatting);
			writer.Write(queryTable.AdjustColumnWidthOnRefresh);
			writer.Write(queryTable.IntermediateState);
			writer.Write(queryTable.AutoFormatId);
			// The auto-format flags must come before the refresh properties, because a reader
			// consumes them in this order.
			WriteQueryTableAutoFormatFlags(queryTable);
			WriteQueryTableRefreshProperties(queryTable.RefreshProperties);
		}
		void WriteQueryTableAutoFormatFlags(QueryTable queryTable) {
			writer.Write(queryTable.ApplyNumberFormats);
			writer.Write(queryTable.ApplyFontFormats);
			writer.Write(queryTable.ApplyAlignmentFormats);
			writer.Write(queryTable.ApplyBorderFormats);
			writer.Write(queryTable.ApplyPatternFormats);
			writer.Write(queryTable.ApplyWidthHeightFormats);
			writer.Write(queryTable.CellIsProtected);
		}

		/// <summary>
		/// Writes a presence bool; when the properties are null only false is written. Otherwise it
		/// writes the scalar fields, the column count with each column, then the deleted names.
		/// </summary>
		void WriteQueryTableRefreshProperties(QueryTableRefreshProperties refreshProperties) {
			bool hasProperties = refreshProperties != null;
			writer.Write(hasProperties);
			if (!hasProperties)
				return;
			writer.Write(refreshProperties.PreserveSortFilterLayout);
			writer.Write(refreshProperties.FieldIdWrapped);
			writer.Write(refreshProperties.HeadersInLastRefresh);
			writer.Write(refreshProperties.MinimumVersion);
			writer.Write(refreshProperties.NextId);
			writer.Write(refreshProperties.UnboundColumnsLeftCount);
			writer.Write(refreshProperties.UnboundColumnsRightCount);
			writer.Write(refreshProperties.Columns.Count);
			foreach (QueryTableField column in refreshProperties.Columns) {
				WriteQueryTableColumn(column);
			}
			// The null-conditional makes a missing DeletedNames list write count 0 and no names.
			// For example, two deleted names write 2 followed by both strings.
			writer.Write(refreshProperties.DeletedNames?.Count ?? 0);
			refreshProperties.DeletedNames?.ForEach(sourceName => writer.Write(sourceName));
		}

		/// <summary>
		/// Writes a presence flag for the optional name, then the field id, the flags and the table
		/// column id, always in this order.
		/// </summary>
		void WriteQueryTableColumn(QueryTableField column) {
			bool hasName = column.Name != null;
			writer.Write(hasName);
			if (hasName)
				writer.Write(column.Name);
			writer.Write(column.FieldId);
			writer.Write(column.DataBound);
			writer.Write(column.FillFormulas);
			writer.Write(column.ContainsRowNumbers);
			writer.Write(column.Clipped);
			writer.Write(column.TableColumnId);
		}

		#endregion
		#region ExportCustomXmlParts
		/// <summary>
		/// Writes the part header, the part count, then for each part its GUID string followed by
		/// the length-prefixed XML bytes.
		/// </summary>
		void ExportCustomXmlParts() {
			WritePartHeader("CustomXmlParts", 1);
			CustomXmlPartCollection partCollection = model.CustomXmlParts;
			int count = partCollection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				CustomXmlPart part = partCollection[i];
				WriteUnicodeString(part.CustomXmlGuid);
				WriteCustomXml(part.CustomXmlPartDocument);
			}
		}
		/// <summary>
		/// Saves the XML document into a memory stream and writes its byte length before the raw
		/// bytes, so a reader knows exactly how many bytes belong to this part.
		/// </summary>
		void WriteCustomXml(XmlDocument xmlDocument) {
			using (MemoryStream stream = new MemoryStream()) {
				xmlDocument.Save(stream);
				byte[] customXmlDataByte = stream.ToArray();
				writer.Write(customXmlDataByte.Length);
				writer.Write(customXmlDataByte);
			}
		}
		#endregion
		#region ExportCustomUI
		/// <summary>
		/// Writes the three ribbon and toolbar byte arrays in a fixed order. Then come two
		/// string-to-string image id maps, each as a count plus key/value pairs, and finally the
		/// image map as a count plus key and image.
		/// </summary>
		void ExportCustomUI() {
			WritePartHeader("CustomUI", 1);
			CustomUIXmlContent content = model.CustomUIXmlContent;
			WriteByteArray(content.RibbonContent2007);
			WriteByteArray(content.RibbonContent2010);
			WriteByteArray(content.QuickAccessToolbarContent);
			writer.Write(content.ImageId2007Table.Count);
			// Dictionary enumeration order decides the pair order in the output.
			foreach(KeyValuePair<string, string> pair in content.ImageId2007Table) {
				WriteUnicodeString(pair.Key);
				WriteUnicodeString(pair.Value);
			}
			writer.Write(content.ImageId2010Table.Count);
			foreach(KeyValuePair<string, string> pair in content.ImageId2010Table) {
				WriteUnicodeString(pair.Key);
				WriteUnicodeString(pair.Value);
			}
			writer.Write(content.Images.Count);
			foreach(KeyValuePair<string, OfficeImage> pair in content.Images) {
				WriteUnicodeString(pair.Key);
				WriteOfficeImage(pair.Value);
			}
		}
		#endregion
		#region ExportCustomData
		/// <summary>
		/// Writes the part header and the item count, then each item's properties string and data
		/// bytes in collection order.
		/// </summary>
		void ExportCustomData() {
			WritePartHeader("CustomData", 1);
			writer.Write(model.CustomData.Count);
			model.CustomData.ForEach(WriteCustomData);
		}

		private void WriteCustomData(CustomData customData) {
			WriteUnicodeString(customData.PropertiesContent);
			WriteByteArray(customData.Data);
		}

		#endregion
		#region ExportDataModel
		/// <summary>
		/// Writes the tables first, then the relationships, then the two raw byte arrays, always in
		/// this order.
		/// </summary>
		void ExportDataModel() {
			WritePartHeader("DataModel", 1);
			DataModel dataModel = model.DataModel;
			WriteDataModelTables(dataModel.Tables);
			WriteDataModelRelationships(dataModel.Relationships);
			WriteByteArray(dataModel.Data);
			WriteByteArray(dataModel.DataModelBinaryContent);
		}
		private void WriteDataModelTables(DataModelTableCollection tables) {
			writer.Write(tables.Count);
			tables.ForEach(WriteDataModelTable);
		}
		/// <summary>
		/// Each table is written as its id, name and connection, with no presence flags.
		/// </summary>
		private void WriteDataModelTable(DataModelTable table) {
			writer.Write(table.Id);
			writer.Write(table.Name);
			writer.Write(table.Connection);
		}
		private void WriteDataModelRelationships(DataModelRelationshipsCollection relationships) {
			writer.Write(relationships.Count);
			relationships.ForEach(WriteDataModelRelationship);
		}
		/// <summary>
		/// Each relationship is written as its source table and column followed by its target table
		/// and column.
		/// </summary>
		private void WriteDataModelRelationship(DataModelRelationship relationship) {
			writer.Write(relationship.FromTable);
			writer.Write(relationship.FromColumn);
			writer.Write(relationship.ToTable);
			writer.Write(relationship.ToColumn);
		}
		#endregion
		#region ExportCopiedRange
		/// <summary>
		/// Writes a presence bool after the header. When a range exists it is followed by the range
		/// with its sheet and then the cut flag; otherwise only false is written.
		/// </summary>
		void ExportCopiedRange() {
			WritePartHeader("CopiedRange", 1);
			if (model.CopiedRangeProvider.Range != null) {
				writer.Write(true);
				WriteCellRangeWithSheet(model.CopiedRangeProvider.Range);
				writer.Write(model.CopiedRangeProvider.IsCut);
			}
			else {
				writer.Write(false);
			}
		}
		#endregion
		#region WorkSheets
		/// <summary>
		/// Walks sheets in sheet order, capturing the count once, and exports only regular
		/// worksheets and chart sheets. Sheets of any other type write nothing.
		/// </summary>
		void ExportWorksheets() {
			SheetOrderCollection worksheets = model.SheetOrderCollection;
			for (int count = worksheets.Count, i = 0; i < count; i++) {
				InternalSheetBase sheet = worksheets[i];
				if(sheet.SheetType == SheetType.RegularWorksheet)
					ExportWorksheet(sheet as Worksheet);
				else if(sheet.SheetType == SheetType.ChartSheet)
					ExportChartsheet(sheet as Chartsheet);
				// The VML shape id table is cleared after every sheet, whatever its type, so its
				// entries never carry over from one sheet to the next.
				vmlShapeIdTable.Clear();
			}
		}

		/// <summary>
		/// Writes the part header and then every worksheet section in a fixed sequence; a reader
		/// must read them back in the same order. The active view and the selections serialize
		/// themselves through the shared writer.
		/// </summary>
		void ExportWorksheet(Worksheet sheet) {
			WritePartHeader("Worksheet", 1);
			WriteWorksheetProperties(sheet);
			WritePageBreaks(sheet.ColumnBreaks);
			WritePageBreaks(sheet.RowBreaks);
			sheet.ActiveView.Write(writer);
			sheet.Selection.Write(writer);
			sheet.ReferenceEditSelection.Write(writer);
			WriteColumns(sheet);
			WriteRows(sheet);
			WriteArrayFormulaRanges(sheet);
			WriteSharedFormulas(sheet);
			WriteMergedCells(sheet);
			WriteHyperlinks(sheet);
			WriteComments(sheet);
			WriteProtectedRanges(sheet);
			WriteDataValidations(sheet);
			WriteIgnoredErrors(sheet);
			WriteConditionalFormattings(sheet);
			WriteAutoFilter(sheet);
			WriteTables(sheet);
			WriteCustomCellInplaceEditors(sheet);
			WriteVmlDrawing(sheet);
			WriteDrawingObjects(sheet);
			WriteSparklineGroups(sheet);
			WriteScenarios(sheet);
			WritePivotTables(sheet);
			ExportQueryTables(sheet);
			WriteThreadedComments(sheet);
		}

		/// <summary>
		/// Writes the header, the properties, the selection and the VML drawing. The inner
		/// drawing's type follows as Int16, so a reader can pick the object kind before the
		/// visitor, this exporter, writes the drawing's body.
		/// </summary>
		private void ExportChartsheet(Chartsheet sheet) {
			WritePartHeader("Chartsheet", 1);
			WriteChartCheetProperties(sheet);
			sheet.Selection.Write(writer);
			WriteVmlDrawing(sheet);
			IDrawingObject drawing = sheet.InnerDrawingObject;
			writer.Write((Int16)drawing.DrawingType);
			drawing.Visit(this);
		}

		/// <summary>
		/// Writes the maximum column and row counts first, then the sheet properties. Each shared
		/// sub-object is written as its persistent id followed by its Index.
		/// </summary>
		void WriteWorksheetProperties(Worksheet sheet) {
			writer.Write(sheet.MaxColumnCount);
			writer.Write(sheet.MaxRowCount);
			WorksheetProperties props = sheet.Properties;
			WriteUnicodeString(props.CodeName);
			writer.Write(props.TabColorIndex);
			WriteSheetFormatProperties(props.FormatProperties);
			WritePersistentId(props.Margins);
			writer.Write(props.Margins.Index);
			WriteHeaderFooterOptions(props.HeaderFooter);
			WritePersistentId(props.Protection);
			writer.Write(props.Protection.Index);
			// Printer settings are length-prefixed; when the settings are null, size 0 is written
			// and no bytes follow.
			int size = props.PrinterSettings != null ? props.PrinterSettings.Length : 0;
			writer.Write(size);
			if (size > 0)
				writer.Write(props.PrinterSettings);
			writer.Write(props.IsDialog);
			WritePersistentId(props.GroupAndOutlineProperties);
			writer.Write(props.GroupAndOutlineProperties.Index);
			WritePersistentId(props.PrintSetup);
			writer.Write(props.PrintSetup.Index);
			writer.Write(props.TransitionOptions.TransitionFormulaEntry);
			writer.Write(props.TransitionOptions.TransitionFormulaEvaluation);
			// The properties object's own persistent id is written near the end, after all of its
			// sub-objects.
			WritePersistentId(props);
			writer.Write(props.FilterMode);
		}
		/// <summary>
		/// Writes the persistent id, then the packed values, then the default column width and
		/// default row height.
		/// </summary>
		void WriteSheetFormatProperties(SheetFormatProperties properties) {
			WritePersistentId(properties);
			writer.Write(properties.PackedValues);
			writer.Write(properties.DefaultColumnWidth);
			writer.Write(properties.DefaultRowHeight);
		}
		/// <summary>
		/// Writes the id and index, then the six header and footer strings in the order first, odd,
		/// even, with the header before the footer in each pair. The picture collection comes last.
		/// </summary>
		void WriteHeaderFooterOptions(HeaderFooterOptions options) {
			WritePersistentId(options);
			writer.Write(options.Index);
			WriteUnicodeString(options.FirstHeader);
			WriteUnicodeString(options.FirstFooter);
			WriteUnicodeString(options.OddHeader);
			WriteUnicodeString(options.OddFooter);
			WriteUnicodeString(options.EvenHeader);
			WriteUnicodeString(options.EvenFooter);
			WriteHFPictureCollection(options.Pictures);
		}
		void WriteHFPictureCollection(HFPictureCollection collection) {
			WritePersistentId(collection);
			writer.Write(collection.Count);
			foreach (HFPicture item in collection)
				WriteHFPicture(item);
		}
		/// <summary>
		/// The image is written before the picture's own persistent id, followed by the type as
		/// Int16, the index, the title and the size.
		/// </summary>
		void WriteHFPicture(HFPicture item) {
			WriteOfficeImage(item.Image);
			writer.Write((Int16)item.Type);
			WritePersistentId(item);
			writer.Write(item.Index);
			WriteUnicodeString(item.Title);
			writer.Write(item.Width);
			writer.Write(item.Height);
		}
		/// <summary>
		/// Writes the collection's id and count, then each break value by index.
		/// </summary>
		void WritePageBreaks(PageBreakCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(collection[i]);
		}
		void WriteColumns(Worksheet sheet) {
			ColumnCollection columns = sheet.Columns;
			WritePersistentId(columns);
			writer.Write(columns.Count);
			columns.ForEach(WriteColumn);
		}
		/// <summary>
		/// Each column record covers the span from StartIndex to EndIndex and stores indexes for
		/// info, format and width rather than the values themselves.
		/// </summary>
		void WriteColumn(Column column) {
			WritePersistentId(column);
			writer.Write(column.StartIndex);
			writer.Write(column.EndIndex);
			writer.Write(column.InfoIndex);
			writer.Write(column.FormatIndex);
			writer.Write(column.WidthIndex);
		}
		/// <summary>
		/// Rows are written leaf by leaf. For each leaf it writes the size, offset and first and
		/// last inner index, then one marker byte per slot from first to last inclusive: 0 for an
		/// empty slot, or 1 followed by the row. The leaf index table follows as start and end
		/// pairs.
		/// </summary>
		void WriteRows(Worksheet sheet) {
			IRowCollection rowCollection = sheet.Rows;
			WritePersistentId(rowCollection);
			WriteRowsVisibility(rowCollection.RowsVisibility);
			IShiftableCollectionIndexedAccess<Row> rows = (IShiftableCollectionIndexedAccess<Row>)(object)rowCollection;
			writer.Write(rows.Leafs.Count);
			foreach (ShiftableCollectionLeafIndexedAccess<Row> leaf in rows.Leafs) {
				writer.Write(leaf.Size);
				writer.Write(leaf.Offset);
				writer.Write(leaf.FirstInnerIndex);
				writer.Write(leaf.LastInnerIndex);
				// For example, a leaf with FirstInnerIndex 2, LastInnerIndex 4 and a row only at 3
				// writes 0, then 1 with the row, then 0.
				for (int index = leaf.FirstInnerIndex; index <= leaf.LastInnerIndex; index++) {
					Row row = leaf.InnerArray[index];
					if (row == null)
						writer.Write((byte)0);
					else {
						writer.Write((byte)1);
						WriteRow(row);
					}
				}
			}
			LeafIndex[] leafIndices = rows.LeafIndices;
			writer.Write(leafIndices.Length);
			for (int i = 0; i < leafIndices.Length; i++) {
				LeafIndex index = leafIndices[i];
				writer.Write(index.StartIndex);
				writer.Write(index.EndIndex);
			}
		}
		/// <summary>
		/// Enumerates the visibility ranges over 0 to MaxRowIndex twice. The first pass only counts
		/// them, because the count must precede the ranges; the second pass writes each start and
		/// end.
		/// </summary>
		void WriteRowsVisibility(IRowsVisibility rowsVisibility) {
			WritePersistentId(rowsVisibility.GetHistoryTarget());
			int rangeCount = 0;
			foreach(IIndexRange range in rowsVisibility.GetRowsIndexesRangeEnumerable(0, IndicesChecker.MaxRowIndex, false))
				rangeCount++;
			writer.Write(rangeCount);
			if(rangeCount > 0){
				foreach(IIndexRange range in rowsVisibility.GetRowsIndexesRangeEnumerable(0, IndicesChecker.MaxRowIndex, false)){
					writer.Write(range.StartIndex);
					writer.Write(range.EndIndex);
				}
			}
		}
		/// <summary>
		/// Writes the id, the index, the packed values, the format index and the height, then the
		/// row's cells.
		/// </summary>
		void WriteRow(Row row) {
			WritePersistentId(row);
			writer.Write(row.RowIndex);
			writer.Write(row.PackedValues);
			writer.Write(row.FormatIndex);
			writer.Write(row.Height);
			WriteCells(row);
		}
		/// <summary>
		/// Cells are written with the same leaf layout and 0/1 slot markers as rows, inside each
		/// row's record.
		/// </summary>
		void WriteCells(Row row) {
			IShiftableCollection<ICell> cells = (IShiftableCollection<ICell>)(object)row.Cells;
			WritePersistentId(cells);
			writer.Write(cells.Leafs.Count);
			foreach (ShiftableCollectionLeaf<ICell> leaf in cells.Leafs) {
				writer.Write(leaf.Size);
				writer.Write(leaf.Offset);
				writer.Write(leaf.FirstInnerIndex);
				writer.Write(leaf.LastInnerIndex);
				for (int index = leaf.FirstInnerIndex; index <= leaf.LastInnerIndex; index++) {
					ICell cell = leaf.InnerArray[index];
					if (cell == null)
						writer.Write((byte)0);
					else {
						writer.Write((byte)1);
						WriteCell(cell);
					}
				}
			}
		}
		/// <summary>
		/// A cell with a non-empty binary formula is registered before its persistent id is
		/// written. The value is written before the formula.
		/// </summary>
		void WriteCell(ICell cell) {
			int binaryFormulaSize = cell.HasFormula ? cell.FormulaInfo.BinaryFormula.Length : 0;
			if (binaryFormulaSize > 0)
				RegisterObjectCore(cell);
			WritePersistentId(cell);
			writer.Write(cell.ColumnIndex);
			writer.Write((uint)cell.PackedFormat);
			WriteVariantValue(cell.Value);
			// A size of 0 covers both no formula and an empty binary; in that case neither the
			// formula bytes nor the dirty flag follow.
			writer.Write(binaryFormulaSize);
			if (binaryFormulaSize > 0) {
				writer.Write(cell.FormulaInfo.BinaryFormula);
				writer.Write(cell.FormulaInfo.Dirty);
			}
		}
		/// <summary>
		/// Writes the collection id and count. Each formula's binary is produced through the
		/// workbook data context and written length-prefixed.
		/// </summary>
		void WriteArrayFormulaRanges(Worksheet sheet) {
			WorkbookDataContext dataContext = model.DataContext;
			ArrayFormulaCollection collection = sheet.ArrayFormulas;
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ArrayFormula formula = collection[i];
				WriteArrayFormula(dataContext, formula);
			}
		}
		void WriteArrayFormula(WorkbookDataContext dataContext, ArrayFormula formula) {
			WritePersistentId(formula);
			byte[] formulaBinary = formula.GetBinary(dataContext);
			writer.Write(formulaBinary.Length);
			writer.Write(formulaBinary);
			
		}
		/// <summary>
		/// Writes the count, then each formula as its integer key followed by the formula. The
		/// sheet is pushed as the data context's current worksheet while the expressions are
		/// written, and the finally block pops it even when writing throws, keeping the stack
		/// balanced.
		/// </summary>
		void WriteSharedFormulas(Worksheet sheet) {
			SharedFormulaCollection collection = sheet.SharedFormulas;
			int count = collection.Count;
			writer.Write(count);
			WorkbookDataContext dataContext = model.DataContext;
			dataContext.PushCurrentWorksheet(sheet);
			try {
				foreach(KeyValuePair<int, SharedFormula> entry in collection.InnerCollection) {
					writer.Write(entry.Key);
					RegisterObjectCore(entry.Value);
					WriteSharedFormula(dataContext, entry.Value);
				}
			}
			finally {
				dataContext.PopCurrentWorksheet();
			}
		}
		/// <summary>
		/// Writes the id and the range, then pushes the range's top-left as the current cell, or
		/// (0, 0) when the range is null. The expression is written relative to that cell, and the
		/// cell is popped in finally.
		/// </summary>
		void WriteSharedFormula(WorkbookDataContext dataContext, SharedFormula formula) {
			WritePersistentId(formula);
			WriteCellRange(formula.Range);
			if(formula.Range == null)
				dataContext.PushCurrentCell(0, 0);
			else
				dataContext.PushCurrentCell(formula.Range.TopLeft);
			try {
				WriteExpressionBinary(formula.Expression);
			}
			finally {
				dataContext.PopCurrentCell();
			}
		}
		/// <summary>
		/// Merged cells are written as a count followed by each range, with no persistent id for
		/// the collection.
		/// </summary>
		void WriteMergedCells(Worksheet sheet) {
			MergedCellCollection collection = sheet.MergedCells;
			writer.Write(collection.Count);
			foreach (CellRange range in collection)
				WriteCellRange(range);
		}
		void WriteHyperlinks(Worksheet sheet) {
			ModelHyperlinkCollection collection = sheet.Hyperlinks;
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ModelHyperlink item = collection[i];
				WriteHyperlink(item);
			}
		}
		/// <summary>
		/// Writes the id and range, then the target, the external flag, the display text and the
		/// tooltip, in this order.
		/// </summary>
		void WriteHyperlink(ModelHyperlink item) {
			WritePersistentId(item);
			WriteCellRange(item.Range);
			WriteUnicodeString(item.TargetUri);
			writer.Write(item.IsExternal);
			WriteUnicodeString(item.DisplayText);
			WriteUnicodeString(item.TooltipText);
		}
		void WriteComments(Worksheet sheet) {
			CommentCollection collection = sheet.Comments;
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				Comment item = collection[i];
				WriteComment(item);
			}
		}
		/// <summary>
		/// Writes the column before the row, then the author and shape ids, then the text runs as a
		/// count followed by each run's id, content and index.
		/// </summary>
		void WriteComment(Comment item) {
			WritePersistentId(item);
			writer.Write(item.Reference.Column);
			writer.Write(item.Reference.Row);
			writer.Write(item.AuthorId);
			writer.Write(item.ShapeId);
			int count = item.Runs.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				CommentRun run = item.Runs[i];
				WriteCommentRun(run);
			}
		}
		void WriteCommentRun(CommentRun run) {
			WritePersistentId(run);
			WriteUnicodeString(run.Content);
			writer.Write(run.Index);
		}
		/// <summary>
		/// For each range it writes the name, the cell range and the security descriptor. The
		/// password verifier value follows behind a presence flag, then the cryptographic info
		/// behind another flag. The nullable access flag comes last, as HasValue followed by the
		/// value when one is set.
		/// </summary>
		void WriteProtectedRanges(Worksheet sheet) {
			ModelProtectedRangeCollection collection = sheet.ProtectedRanges;
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ModelProtectedRange item = collection[i];
				WriteUnicodeString(item.Name);
				WriteCellRangeBase(item.CellRange);
				WriteUnicodeString(item.SecurityDescriptor);
				ProtectionByPasswordVerifier passwordVerifier = item.Credentials.PasswordVerifier;
				writer.Write(passwordVerifier != null);
				if(passwordVerifier != null)
					writer.Write(passwordVerifier.Value);
				CryptographicProtectionInfo cryptographicProtectionInfo = item.Credentials.CryptographicProtection;
				writer.Write(cryptographicProtectionInfo != null);
				// The hash and salt are each length-prefixed, then the spin count and the
				// algorithm as an int. For example, with no password but with crypto info, the
				// output is false, true, the hash length and bytes, the salt length and bytes, the
				// spin count and the algorithm.
				if(cryptographicProtectionInfo != null) {
					writer.Write(cryptographicProtectionInfo.HashValue.Length);
					writer.Write(cryptographicProtectionInfo.HashValue);
					writer.Write(cryptographicProtectionInfo.SaltValue.Length);
					writer.Write(cryptographicProtectionInfo.SaltValue);
					writer.Write(cryptographicProtectionInfo.SpinCount);
					writer.Write((int)cryptographicProtectionInfo.AlgorithmType);
				}
				writer.Write(item.InnerAccessGranted.HasValue);
				if(item.InnerAccessGranted.HasValue)
					writer.Write(item.InnerAccessGranted.Value);
			}
		}
		#endregion
	}
	#endregion
}
