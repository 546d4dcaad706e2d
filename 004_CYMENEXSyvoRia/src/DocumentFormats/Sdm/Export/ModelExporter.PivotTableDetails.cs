/*
 * Writes a pivot table's data fields, formats, conditional and chart formats, hierarchies, cached
 * calculation results and UI settings, plus worksheet threaded comments and chartsheet properties,
 * into the exporter's binary stream. Most collection writers follow one pattern: the collection's
 * persistent id, an int count, and then each element through its own writer, which again starts
 * with that element's persistent id. The calculation cache is the deepest path. Calculation info
 * leads to layout items and the cache, the cache leads to cell-value dictionaries and grand
 * totals, and each cell's data-field entries are dispatched back into this class through the
 * visitor interface it implements. Everything goes to the shared writer field in a fixed sequence
 * that a reader must mirror.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Charts;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.Office.Drawing.Effects;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Drawing.Fills;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Drawing.Bullets;
using CYMENEX.Office.History.Changes;
using CYMENEX.Office.Model.Changes;
using CYMENEX.Office.Utils.History.Changes;
using CYMENEX.SyvoRia.Model.Drawing;
using CYMENEX.Office.UndoRedo;
using CYMENEX.SyvoRia.Export.Xls;
using CYMENEX.Office.Drawing.Geometry;
using CYMENEX.Office.Editing;
using CYMENEX.Office.Charts.Styles;
using CYMENEX.Office.Charts;
using CYMENEX.SyvoRia.Model.History.Changes;
using CYMENEX.Office.History;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model.DemoData;
using CYMENEX.SyvoRia.Model.QueryTables;
using CYMENEX.SyvoRia.Model.Drawing.Interaction;
using CYMENEX.SyvoRia.Model.Connections;
using CYMENEX.SyvoRia.Model.Comments;
using CYMENEX.SyvoRia.Model.Commands;
using CYMENEX.SyvoRia.Model.FormulaHelpers;
using CYMENEX.SyvoRia.Model.XmlMapping;
using CYMENEX.SyvoRia.Export.Xml;
using CYMENEX.SyvoRia.Export.Odf;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor, IDataReferenceVisitor, IDrawingEffectVisitor, IColorTransformVisitor, IDrawingFillVisitor, IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor, IPathInstructionWalker, IDrawingObjectVisitor, IChainPrecedentVisitor, IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor {
		void WritePivotDataFields(PivotDataFieldCollection dataFields) {
			WritePersistentId(dataFields);
			int count = dataFields.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotDataField(dataFields[i]);
		}
		/// <summary>
		/// The field order is id, source field reference, name, base field, base item, number
		/// format index, then ShowDataAs narrowed to a byte and Subtotal narrowed to a short.
		/// </summary>
		void WritePivotDataField(PivotDataField field) {
			WritePersistentId(field);
			WritePivotFieldReference(field);
			WriteUnicodeString(field.Name);
			writer.Write(field.BaseField);
			writer.Write(field.BaseItem);
			writer.Write(field.NumberFormatIndex);
			writer.Write((byte)field.ShowDataAs);
			writer.Write((short)field.Subtotal);
		}
		void WritePivotFormats(PivotFormatCollection formats) {
			WritePersistentId(formats);
			int count = formats.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotFormat(formats[i]);
		}
		void WritePivotFormat(PivotFormat format) {
			WritePersistentId(format);
			writer.Write(format.Index);
			WritePivotArea(format.PivotArea);
			writer.Write((byte)format.FormatAction);
		}
		void WritePivotConditionalFormats(PivotConditionalFormatCollection conditionalFormats) {
			WritePersistentId(conditionalFormats);
			int count = conditionalFormats.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotConditionalFormat(conditionalFormats[i]);
		}
		/// <summary>
		/// The priority and the two enum bytes come before the areas, so each conditional format
		/// carries its own nested area collection, which has its own persistent id and count.
		/// </summary>
		void WritePivotConditionalFormat(PivotConditionalFormat format) {
			WritePersistentId(format);
			writer.Write(format.Priority);
			writer.Write((byte)format.Scope);
			writer.Write((byte)format.Type);
			WritePivotAreas(format.PivotAreas);
		}
		void WritePivotAreas(PivotAreaCollection areas) {
			WritePersistentId(areas);
			int count = areas.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotArea(areas[i]);
		}
		void WritePivotChartFormats(PivotChartFormatsCollection chartFormats) {
			WritePersistentId(chartFormats);
			int count = chartFormats.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotChartFormat(chartFormats[i]);
		}
		void WritePivotChartFormat(PivotChartFormat format) {
			WritePersistentId(format);
			WritePivotArea(format.PivotArea);
			writer.Write(format.ChartIndex);
			writer.Write(format.PivotFormatId);
			writer.Write(format.SeriesFormat);
		}
		void WritePivotHierarchies(PivotHierarchyCollection hierarchies) {
			WritePersistentId(hierarchies);
			int count = hierarchies.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotHierarchy(hierarchies[i]);
		}
		/// <summary>
		/// Two persistent ids are written back to back, first the hierarchy's and then its Members
		/// collection's, before the member count and the member strings. Member properties,
		/// caption, packed flags and the nullable LevelMembers follow.
		/// </summary>
		void WritePivotHierarchy(PivotHierarchy hierarchy) {
			WritePersistentId(hierarchy);
			WritePersistentId(hierarchy.Members);
			int count = hierarchy.Members.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WriteUnicodeString(hierarchy.Members[i]);
			WriteMemberProperties(hierarchy.MemberProperties);
			WriteUnicodeString(hierarchy.Caption);
			writer.Write(hierarchy.PackedValues);
			WriteNullableInt(hierarchy.LevelMembers);
		}
		void WriteMemberProperties(MemberPropertiesCollection memberProperties) {
			WritePersistentId(memberProperties);
			int count = memberProperties.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WriteMemberProperty(memberProperties[i]);
		}
		void WriteMemberProperty(MemberProperty property) {
			WritePersistentId(property);
			WriteUnicodeString(property.Name);
			WriteNullableLong(property.NameLen);
			WriteNullableLong(property.PropertyNameCharacterIndex);
			WriteNullableLong(property.PropertyNameLength);
			WriteNullableLong(property.LevelIndex);
			writer.Write(property.FieldIndex);
			writer.Write(property.PackedValues);
		}
		/// <summary>
		/// The integers are written as-is after the collection id and count, with no per-item id.
		/// </summary>
		void WriteHierarchiesUsage(UndoableCollection<int> hierarchiesUsage) {
			WritePersistentId(hierarchiesUsage);
			int count = hierarchiesUsage.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(hierarchiesUsage[i]);
		}
		/// <summary>
		/// Column items come before row items, and the cache, which may be null, comes before the
		/// state byte and the manual-update flag.
		/// </summary>
		void WritePivotCalculationInfo(PivotCalculationInfo info) {
			WritePivotLayoutItems(info.ColumnItems);
			WritePivotLayoutItems(info.RowItems);
			WritePivotCalculationCache(info.CalculatedCache);
			writer.Write((byte)info.State);
			writer.Write(info.ManualUpdate);
		}
		/// <summary>
		/// Layout item lists get only a count, with no persistent id, unlike the collections above.
		/// </summary>
		void WritePivotLayoutItems(PivotLayoutItems items) {
			int count = items.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotLayoutItem(items[i]);
		}
		/// <summary>
		/// Example: an item with indices {0, 3} writes its type as a short, then 2, 0, 3, then the
		/// repeated-items count and the data field index.
		/// </summary>
		void WritePivotLayoutItem(IPivotLayoutItem item) {
			writer.Write((short)item.Type);
			int count = item.PivotFieldItemIndices.Length;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(item.PivotFieldItemIndices[i]);
			writer.Write(item.RepeatedItemsCount);
			writer.Write(item.DataFieldIndex);
		}
		/// <summary>
		/// A true flag means there is no cache and ends the record. Otherwise two cell-value
		/// dictionaries follow, cell values and then subtotals, followed by row and then column
		/// grand totals.
		/// </summary>
		void WritePivotCalculationCache(PivotCalculatedCache calculationCache) {
			bool isEmpty = calculationCache == null;
			writer.Write(isEmpty);
			if (isEmpty)
				return;
			WriteCellValues(calculationCache.CellValues);
			WriteCellValues(calculationCache.Subtotals);
			WriteAxisGrandTotals(calculationCache.RowGrandTotals);
			WriteAxisGrandTotals(calculationCache.ColumnGrandTotals);
		}
		/// <summary>
		/// Each entry is the key's item-index array, written with WriteIntArray, followed by its
		/// calculation info. The reader rebuilds the dictionary from these pairs in stream order.
		/// </summary>
		void WriteCellValues(Dictionary<PivotDataKey, PivotCellCalculationInfo> cellValues) {
			writer.Write(cellValues.Count);
			foreach (KeyValuePair<PivotDataKey, PivotCellCalculationInfo> pair in cellValues) {
				WriteIntArray(pair.Key.Items);
				WritePivotCellCalculationInfo(pair.Value);
			}
		}
		/// <summary>
		/// Each data field info calls back into one of the two Visit methods below. Each method
		/// writes a tag byte first, so the reader can tell a calculated item value (0) from an
		/// aggregate record (1).
		/// </summary>
		void WritePivotCellCalculationInfo(PivotCellCalculationInfo value) {
			writer.Write(value.PassedFilters);
			int count = value.DataFieldInfos.Length;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				value.DataFieldInfos[i].Visit(this);
		}
		void IPivotCellDataFieldCalculationInfoVisitor.Visit(PivotCalculatedItemValue item) {
			writer.Write((byte)0);
			WriteVariantValue(item.Value);
		}
		/// <summary>
		/// A null ErrorValue is written as the short -1; otherwise the converted error code is
		/// widened to a short. The count, numeric count, sum, min, max, product, variance and the
		/// calculated-value flag follow in that order.
		/// </summary>
		void IPivotCellDataFieldCalculationInfoVisitor.Visit(PivotCellDataFieldCalculationInfo item) {
			writer.Write((byte)1);
			if (item.ErrorValue == null)
				writer.Write((short)-1);
			else
				writer.Write((short)ErrorConverter.ValueToErrorCode(item.ErrorValue.Value));
			writer.Write(item.Count);
			writer.Write(item.CountNumbers);
			writer.Write(item.Sum);
			writer.Write(item.Min);
			writer.Write(item.Max);
			writer.Write(item.Product);
			writer.Write(item.Variance);
			writer.Write(item.UseCalculatedValueBehaviour);
		}
		/// <summary>
		/// A null value writes only true. Otherwise the level count is followed by one cell-value
		/// dictionary per level, using the same layout as the cache's own dictionaries.
		/// </summary>
		void WriteAxisGrandTotals(AxisGrandTotals axisGrandTotals) {
			bool isEmpty = axisGrandTotals == null;
			writer.Write(isEmpty);
			if (isEmpty)
				return;
			int count = axisGrandTotals.Levels.Length;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WriteCellValues(axisGrandTotals.Levels[i]);
		}
		void WritePivotTableStyleInfo(PivotTableStyleInfo info) {
			WritePersistentId(info);
			WriteUnicodeString(info.StyleName);
			writer.Write(info.PackedValues);
		}
		/// <summary>
		/// The source name and hidden flag come before the entity list, and each entity is written
		/// as its name followed by its type as a full int.
		/// </summary>
		void WritePivotUISettings(PivotTableUISettings settings) {
			WriteUnicodeString(settings.SourceDataName);
			writer.Write(settings.RelNeededHidden);
			int count = settings.Entities.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				FieldListActiveTabTopLevelEntity entity = settings.Entities[i];
				WriteUnicodeString(entity.Name);
				writer.Write((int)entity.Type);
			}
		}
		void WriteThreadedComments(Worksheet sheet) {
			ThreadedCommentCollection comments = sheet.ThreadedComments;
			WritePersistentId(comments);
			int count = comments.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ThreadedComment item = comments[i];
				WriteThreadedComment(item);
			}
		}
		/// <summary>
		/// Created is stored through DateTime.ToBinary, and PersonId and Id are written as strings
		/// formatted with the B specifier. When HasReplies is false the count is 0 and Replies is
		/// never read.
		/// </summary>
		void WriteThreadedComment(ThreadedComment item) {
			WritePersistentId(item);
			writer.Write(item.Position.Column);
			writer.Write(item.Position.Row);
			writer.Write(item.Created.ToBinary());
			WriteUnicodeString(item.PersonId.ToString("B"));
			WriteUnicodeString(item.Id.ToString("B"));
			writer.Write(item.Resolved);
			WriteUnicodeString(item.Text);
			int count = item.HasReplies ? item.Replies.Count : 0;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				RepliedThreadedComment reply = item.Replies[i];
				WriteRepliedThreadedComment(reply);
			}
		}
		/// <summary>
		/// A reply carries only its id, creation time, person and text; position, Id and the
		/// resolved flag exist only on the parent comment.
		/// </summary>
		void WriteRepliedThreadedComment(RepliedThreadedComment repliedTComment) {
			WritePersistentId(repliedTComment);
			writer.Write(repliedTComment.Created.ToBinary());
			WriteUnicodeString(repliedTComment.PersonId.ToString("B"));
			WriteUnicodeString(repliedTComment.Text);
		}
		/// <summary>
		/// Margins, Protection and PrintSetup are each written as a persistent id followed by their
		/// Index. The view fields end the record: tab selection, zoom-to-fit, workbook view id and
		/// zoom scale.
		/// </summary>
		void WriteChartCheetProperties(Chartsheet sheet) {
			ChartsheetProperties props = sheet.Properties;
			WriteUnicodeString(props.CodeName);
			writer.Write(props.TabColorIndex);
			WriteSheetFormatProperties(props.FormatProperties);
			WritePersistentId(props.Margins);
			writer.Write(props.Margins.Index);
			WriteHeaderFooterOptions(props.HeaderFooter);
			WritePersistentId(props.Protection);
			writer.Write(props.Protection.Index);
			// Null and empty printer settings both produce a count of 0 with no bytes after it, so
			// a reader sees the two cases the same way.
			int count = props.PrinterSettings != null ? props.PrinterSettings.Length : 0;
			writer.Write(count);
			if (count > 0)
				writer.Write(props.PrinterSettings);
			WritePersistentId(props.PrintSetup);
			writer.Write(props.PrintSetup.Index);
			writer.Write(props.ChartsheetView.TabSelected);
			writer.Write(props.ChartsheetView.ZoomToFit);
			writer.Write(props.ChartsheetView.WorkbookViewId);
			writer.Write(props.ChartsheetView.ZoomScale);
		}

		/// <summary>
		/// Pairs an integer type code with a delegate that takes an object; both are fixed by the
		/// constructor because the setters are private.
		/// </summary>
		class ObjectWriterInfo {
			public ObjectWriterInfo(int typeCode, Action<object> action) {
				this.TypeCode = typeCode;
				this.Action = action;
			}
			public int TypeCode { get; private set; }
			public Action<object> Action { get; private set; }
		}
	}
}
