/*
 * Serializes a model's pivot cache data and calculation-chain references into the exporter's
 * binary `writer`, as part of the partial ModelExporter class. Collections are written as an int
 * count followed by their elements, and many objects are preceded by WritePersistentId. Record
 * values are written in two steps: WritePivotCacheRecordValue writes the id and a type byte, then
 * `value.Visit(this)` calls back into the matching public Visit overload, which adds an ordinal
 * flag, shared fields and the type-specific payload. Several optional sections are written only
 * when ShouldWriteContent returns true, and some nullable objects are written as a bool flag
 * followed by their content. The write order is the layout, so a reader must consume fields in
 * exactly this sequence.
 */
#region USREefrence
using System;
using System.Collections.Generic;

using CYMENEX.Office;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;

#endregion
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor, IDataReferenceVisitor, CYMENEX.Office.Drawing.IDrawingEffectVisitor, CYMENEX.Office.Drawing.IColorTransformVisitor, CYMENEX.Office.Drawing.IDrawingFillVisitor, CYMENEX.Office.Drawing.IDrawingText3DVisitor,
	IDrawingTextAutoFitVisitor, CYMENEX.Office.Drawing.IDrawingBulletVisitor, CYMENEX.Office.Drawing.IDrawingTextRunVisitor, CYMENEX.Office.Drawing.IPathInstructionWalker, CYMENEX.SyvoRia.Model.IDrawingObjectVisitor, IChainPrecedentVisitor, IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor {

		#region Pivot Cache
		/// <summary>
		/// Writes the source type as a byte first, so a reader can choose the matching layout, then
		/// calls the typed overload. Each `as` expression has a static type, so overload resolution
		/// picks the specific overload rather than recursing into this method. A type outside the
		/// four cases gets only its type byte.
		/// </summary>
		void WritePivotCacheSource(IPivotCacheSource source) {
			PivotCacheType type = source.Type;
			writer.Write((byte)type);
			switch (type) {
				case PivotCacheType.Worksheet:
					WritePivotCacheSource(source as PivotCacheSourceWorksheet);
					break;
				case PivotCacheType.External:
					WritePivotCacheSource(source as PivotCacheSourceExternal);
					break;
				case PivotCacheType.Consolidation:
					WritePivotCacheSource(source as PivotCacheSourceConsolidation);
					break;
				case PivotCacheType.Scenario:
					WritePivotCacheSource(source as PivotCacheSourceScenario);
					break;
			}
		}
		/// <summary>
		/// A worksheet source is its persistent id followed by its expression in binary form.
		/// </summary>
		void WritePivotCacheSource(PivotCacheSourceWorksheet source) {
			WritePersistentId(source);
			WriteExpressionBinary(source.Expression);
		}
		/// <summary>
		/// The layout is the page count and pages, then the range-set count and range sets, then
		/// the AutoPage value last. With 2 pages and 1 range set, this gives int 2, two pages, int
		/// 1, one range set, then AutoPage.
		/// </summary>
		void WritePivotCacheSource(PivotCacheSourceConsolidation source) {
			List<PivotCacheSourceConsolidationPage> pages = source.Pages;
			int count = pages.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheSourceConsolidationPage(pages[i]);
			List<PivotCacheSourceConsolidationRangeSet> rangeSets = source.RangeSets;
			count = rangeSets.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheSourceConsolidationRangeSet(rangeSets[i]);
			writer.Write(source.AutoPage);
		}
		/// <summary>
		/// A page is its item-name count followed by each name as a Unicode string.
		/// </summary>
		void WritePivotCacheSourceConsolidationPage(PivotCacheSourceConsolidationPage page) {
			List<string> itemNames = page.ItemNames;
			int count = itemNames.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WriteUnicodeString(itemNames[i]);
		}
		/// <summary>
		/// The nested source reference goes through the dispatching overload, so it also carries
		/// its own type byte. The four page field item indexes follow in fixed order 1 to 4.
		/// </summary>
		void WritePivotCacheSourceConsolidationRangeSet(PivotCacheSourceConsolidationRangeSet rangeSet) {
			WritePivotCacheSource(rangeSet.SourceReference);
			writer.Write(rangeSet.PageFieldItemIndex1);
			writer.Write(rangeSet.PageFieldItemIndex2);
			writer.Write(rangeSet.PageFieldItemIndex3);
			writer.Write(rangeSet.PageFieldItemIndex4);
		}
		/// <summary>
		/// Only the connection's object id from HistoryWriter is stored, not the connection's
		/// contents, so the connection must be resolvable by that id when reading.
		/// </summary>
		void WritePivotCacheSource(PivotCacheSourceExternal source) {
			writer.Write(HistoryWriter.GetObjectId(source.Connection));
		}
		/// <summary>
		/// A scenario source has no payload, so the type byte written by the dispatcher is its
		/// whole record.
		/// </summary>
		void WritePivotCacheSource(PivotCacheSourceScenario source) {
		}
		/// <summary>
		/// Writes the record count, then each record, and each record is itself a value count
		/// followed by its values.
		/// </summary>
		void WritePivotCacheRecords(PivotCacheRecordCollection records) {
			int count = records.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheRecord(records[i]);
		}
		void WritePivotCacheRecord(IPivotCacheRecord record) {
			int count = record.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheRecordValue(record[i]);
		}
		/// <summary>
		/// Writes the value's persistent id and its type byte, then lets the value dispatch to the
		/// typed Visit overload for the rest. For a numeric value this gives the id, the type byte,
		/// false (not ordinal), base fields, the formatting block, the tuples, then the number.
		/// </summary>
		void WritePivotCacheRecordValue(IPivotCacheRecordValue value) {
			WritePersistentId(value);
			PivotCacheRecordValueType valueType = value.ValueType;
			writer.Write((byte)valueType);
			value.Visit(this);
		}
		/// <summary>
		/// A shared-items index value writes only its index, with no ordinal flag, base fields or
		/// caption.
		/// </summary>
		public void Visit(PivotCacheRecordSharedItemsIndexValue value) {
			writer.Write(value.IndexValue);
		}
		/// <summary>
		/// Boolean and date-time values write the non-ordinal flag and base fields but skip the
		/// formatting block that PivotCacheRecordFormattedValue adds, then write the value.
		/// </summary>
		public void Visit(PivotCacheRecordBooleanValue value) {
			writer.Write(false);
			Visit((PivotCacheRecordValueBase)value);
			writer.Write(value.Value);
		}
		public void Visit(PivotCacheRecordDateTimeValue value) {
			writer.Write(false);
			Visit((PivotCacheRecordValueBase)value);
			writer.Write(value.Value);
		}
		/// <summary>
		/// An empty value consists only of the formatted-value block, which also writes the
		/// non-ordinal flag.
		/// </summary>
		public void Visit(PivotCacheRecordEmptyValue value) {
			Visit((PivotCacheRecordFormattedValue)value);
		}
		public void Visit(PivotCacheRecordNumericValue value) {
			Visit((PivotCacheRecordFormattedValue)value);
			writer.Write(value.Value);
		}
		/// <summary>
		/// Only the inner Value of the VariantValue is written.
		/// </summary>
		public void Visit(PivotCacheRecordErrorValue value) {
			Visit((PivotCacheRecordFormattedValue)value);
			VariantValue varValue = value.Value;
			WriteVariantValue(varValue.Value);
		}
		public void Visit(PivotCacheRecordCharacterValue value) {
			Visit((PivotCacheRecordFormattedValue)value);
			WriteUnicodeString(value.Value);
		}
		/// <summary>
		/// Ordinal values write the true flag and the two item flags, then the value, with no
		/// caption, member property indexes or formatting.
		/// </summary>
		public void Visit(PivotCacheRecordOrdinalBooleanValue value) {
			Visit((PivotCacheRecordOrdinalValueBase)value);
			writer.Write(value.Value);
		}
		public void Visit(PivotCacheRecordOrdinalDateTimeValue value) {
			Visit((PivotCacheRecordOrdinalValueBase)value);
			writer.Write(value.Value);
		}
		/// <summary>
		/// An ordinal empty value is just the ordinal prefix: true, then the two item flags.
		/// </summary>
		public void Visit(PivotCacheRecordOrdinalEmptyValue value) {
			Visit((PivotCacheRecordOrdinalValueBase)value);
		}
		public void Visit(PivotCacheRecordOrdinalNumericValue value) {
			Visit((PivotCacheRecordOrdinalValueBase)value);
			writer.Write(value.Value);
		}
		public void Visit(PivotCacheRecordOrdinalErrorValue value) {
			Visit((PivotCacheRecordOrdinalValueBase)value);
			VariantValue varValue = value.Value;
			WriteVariantValue(varValue.Value);
		}
		public void Visit(PivotCacheRecordOrdinalCharacterValue value) {
			Visit((PivotCacheRecordOrdinalValueBase)value);
			WriteUnicodeString(value.Value);
		}
		/// <summary>
		/// The leading true marks the compact ordinal layout, as opposed to the false written by
		/// the non-ordinal paths.
		/// </summary>
		void Visit(PivotCacheRecordOrdinalValueBase value) {
			writer.Write(true);
			VisitCore(value);
		}
		/// <summary>
		/// Writes IsCalculatedItem and then IsUnusedItem, always in that order.
		/// </summary>
		void VisitCore(PivotCacheRecordOrdinalValueBase value) {
			writer.Write(value.IsCalculatedItem);
			writer.Write(value.IsUnusedItem);
		}
		/// <summary>
		/// After the core fields, the member property indexes are written as a count plus ints only
		/// when ShouldWriteContent accepts them. The caption is always written last.
		/// </summary>
		void Visit(PivotCacheRecordValueBase value) {
			VisitCore(value);
			if (ShouldWriteContent(value.MemberPropertyIndexes)) {
				writer.Write(value.MemberPropertyIndexes.Count);
				for (int i = 0; i < value.MemberPropertyIndexes.Count; i++)
					writer.Write(value.MemberPropertyIndexes[i]);
			}
			WriteUnicodeString(value.Caption);
		}
		/// <summary>
		/// The layout is false, the base fields, then Bold, Italic, Underline and Strikethrough,
		/// background then foreground color, the nullable format index, and finally the
		/// tuple-collection count and each collection.
		/// </summary>
		void Visit(PivotCacheRecordFormattedValue value) {
			writer.Write(false);
			Visit((PivotCacheRecordValueBase)value);
			writer.Write(value.Bold);
			writer.Write(value.Italic);
			writer.Write(value.Underline);
			writer.Write(value.Strikethrough);
			WriteColor(value.BackgroundColor);
			WriteColor(value.ForegroundColor);
			WriteNullableInt(value.FormatIndex);
			writer.Write(value.Tuples.Count);
			for (int i = 0; i < value.Tuples.Count; i++)
				WritePivotTupleCollection(value.Tuples[i]);
		}
		/// <summary>
		/// Writes the collection's persistent id, then the field count and each field.
		/// </summary>
		void WritePivotCacheFields(PivotCacheFieldsCollection cacheFields) {
			WritePersistentId(cacheFields);
			int count = cacheFields.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheField(cacheFields[i]);
		}
		/// <summary>
		/// Nested structures come first, then flags and indexes, then strings, then the SQL type as
		/// a byte. The formula-data flag is true when the data is absent, the opposite of the
		/// presence flags used elsewhere in this class, and the formula data follows only when the
		/// flag is false.
		/// </summary>
		void WritePivotCacheField(IPivotCacheField field) {
			WritePersistentId(field);
			WritePivotCacheSharedItems(field.SharedItems);
			WritePivotCacheFieldGroup(field.FieldGroup);
			WritePivotCacheMemberPropertiesMap(field.MemberPropertiesMap);
			WriteUniqueNamesCollection(field.UniqueNamesCollection);
			writer.Write(field.DatabaseField);
			writer.Write(field.MemberPropertyField);
			writer.Write(field.ServerField);
			writer.Write(field.UniqueList);
			writer.Write(field.Hierarchy);
			writer.Write(field.HierarchyLevel);
			writer.Write(field.NumberFormatIndex);
			bool formulaDataIsNull = field.FormulaData == null;
			writer.Write(formulaDataIsNull);
			if (!formulaDataIsNull)
				WriteFormulaData(field.FormulaData);
			WriteUnicodeString(field.Name);
			WriteUnicodeString(field.PropertyName);
			WriteUnicodeString(field.Caption);
			writer.Write((byte)field.SqlType);
		}
		/// <summary>
		/// A null collection is written as count 0, the same as an empty one, so a reader cannot
		/// tell the two apart. Each entry is its cache item index, then its name written with
		/// writer.Write directly rather than WriteUnicodeString.
		/// </summary>
		void WriteUniqueNamesCollection(PivotCacheFieldUniqueNamesCollection uniqueNamesCollection) {
			int count = uniqueNamesCollection == null ? 0 : uniqueNamesCollection.Count;
			writer.Write(count);
			if (count > 0) {
				foreach (PivotCacheFieldUniqueName uniqueName in uniqueNamesCollection) {
					writer.Write(uniqueName.CacheItemIndex);
					writer.Write(uniqueName.UniqueName);
				}
			}
		}
		/// <summary>
		/// Writes the flags as a byte, then the min and max values, then the items. Each item goes
		/// through WritePivotCacheRecordValue, so it carries its own id and type byte.
		/// </summary>
		void WritePivotCacheSharedItems(PivotCacheSharedItemsCollection sharedItems) {
			WritePersistentId(sharedItems);
			writer.Write((byte)sharedItems.Flags);
			writer.Write(sharedItems.MinValue);
			writer.Write(sharedItems.MaxValue);
			int count = sharedItems.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheRecordValue(sharedItems[i]);
		}
		/// <summary>
		/// The discrete properties, range properties and group items are written before FieldBase
		/// and Parent.
		/// </summary>
		void WritePivotCacheFieldGroup(PivotCacheFieldGroup fieldGroup) {
			WritePersistentId(fieldGroup);
			WritePivotCacheDiscreteGroupingProperties(fieldGroup.DiscreteGroupingProperties);
			WritePivotCacheRangeGroupingProperties(fieldGroup.RangeGroupingProperties);
			WritePivotCacheGroupItems(fieldGroup.GroupItems);
			writer.Write(fieldGroup.FieldBase);
			writer.Write(fieldGroup.Parent);
		}
		/// <summary>
		/// Writes the persistent id, then a count followed by each element.
		/// </summary>
		void WritePivotCacheDiscreteGroupingProperties(PivotCacheDiscreteGroupingProperties discreteGroupingProperties) {
			WritePersistentId(discreteGroupingProperties);
			int count = discreteGroupingProperties.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(discreteGroupingProperties[i]);
		}
		/// <summary>
		/// Writes the auto start and end flags, GroupBy narrowed to a byte, the interval, then the
		/// start and end values.
		/// </summary>
		void WritePivotCacheRangeGroupingProperties(PivotCacheRangeGroupingProperties rangeGroupingProperties) {
			WritePersistentId(rangeGroupingProperties);
			writer.Write(rangeGroupingProperties.AutoStart);
			writer.Write(rangeGroupingProperties.AutoEnd);
			writer.Write((byte)rangeGroupingProperties.GroupBy);
			writer.Write(rangeGroupingProperties.GroupInterval);
			writer.Write(rangeGroupingProperties.StartValue);
			writer.Write(rangeGroupingProperties.EndValue);
		}
		/// <summary>
		/// Group items use the same record-value layout as shared items.
		/// </summary>
		void WritePivotCacheGroupItems(PivotCacheGroupItems groupItems) {
			WritePersistentId(groupItems);
			int count = groupItems.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheRecordValue(groupItems[i]);
		}
		/// <summary>
		/// Unlike its neighbours, the map is written without a persistent id and is just a count
		/// followed by its entries.
		/// </summary>
		void WritePivotCacheMemberPropertiesMap(PivotCacheMemberPropertiesMap map) {
			int count = map.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(map[i]);
		}
		/// <summary>
		/// Writes the collection id, then the count and each calculated item.
		/// </summary>
		void WritePivotCacheCalculatedItems(PivotCacheCalculatedItemCollection calculatedItems) {
			WritePersistentId(calculatedItems);
			int count = calculatedItems.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheCalculatedItem(calculatedItems[i]);
		}
		/// <summary>
		/// Writes the item id, its pivot area, the field, then the formula data, which here has no
		/// null flag.
		/// </summary>
		void WritePivotCacheCalculatedItem(PivotCacheCalculatedItem item) {
			WritePersistentId(item);
			WritePivotArea(item.PivotArea);
			writer.Write(item.Field);
			WriteFormulaData(item.FormulaData);
		}
		/// <summary>
		/// When ShouldWriteContent accepts the cache, the four sections are written in fixed order:
		/// entries, sets, queries, server formats.
		/// </summary>
		void WritePivotTupleCache(PivotTupleCache tupleCache) {
			if (!ShouldWriteContent(tupleCache))
				return;
			WritePivotTupleCacheEntries(tupleCache.Entries);
			WritePivotTupleCacheSets(tupleCache.Sets);
			WritePivotTupleCacheQueries(tupleCache.QueryCache);
			WritePivotTupleCacheServerFormats(tupleCache.ServerFormats);
		}
		/// <summary>
		/// Entries are record values, each with its own id and type byte.
		/// </summary>
		void WritePivotTupleCacheEntries(PivotTupleCacheEntries entries) {
			int count = entries.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheRecordValue(entries[i]);
		}
		void WritePivotTupleCacheSets(PivotTupleCacheSets sets) {
			int count = sets.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotTupleCacheSet(sets[i]);
		}
		/// <summary>
		/// Writes the scalar fields first, then the count and each tuple collection, then the
		/// sort-by tuple as one more collection with no presence flag.
		/// </summary>
		void WritePivotTupleCacheSet(PivotTupleCacheSet set) {
			writer.Write(set.MaxRank);
			WriteUnicodeString(set.SetDefinition);
			writer.Write((byte)set.SortType);
			writer.Write(set.QueryFailed);
			int count = set.Tuples.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotTupleCollection(set.Tuples[i]);
			WritePivotTupleCollection(set.SortByTuple);
		}
		/// <summary>
		/// Writes the tuple count, then each tuple.
		/// </summary>
		void WritePivotTupleCollection(PivotTupleCollection collection) {
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotTuple(collection[i]);
		}
		/// <summary>
		/// A tuple is three ints: the item, field and hierarchy indexes.
		/// </summary>
		void WritePivotTuple(PivotTuple tuple) {
			writer.Write(tuple.ItemIndex);
			writer.Write(tuple.FieldIndex);
			writer.Write(tuple.HierarchyIndex);
		}
		void WritePivotTupleCacheQueries(PivotTupleCacheQueries queryCache) {
			int count = queryCache.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotTupleCacheQuery(queryCache[i]);
		}
		/// <summary>
		/// A query is its MDX text followed by one tuple collection.
		/// </summary>
		void WritePivotTupleCacheQuery(PivotTupleCacheQuery query) {
			WriteUnicodeString(query.Mdx);
			WritePivotTupleCollection(query.Tuples);
		}
		void WritePivotTupleCacheServerFormats(PivotTupleCacheServerFormats serverFormats) {
			int count = serverFormats.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotTupleCacheServerFormat(serverFormats[i]);
		}
		/// <summary>
		/// A server format is a culture string followed by a format string.
		/// </summary>
		void WritePivotTupleCacheServerFormat(PivotTupleCacheServerFormat format) {
			WriteUnicodeString(format.Culture);
			WriteUnicodeString(format.Format);
		}
		/// <summary>
		/// Written only when ShouldWriteContent accepts the collection; otherwise nothing is
		/// emitted here.
		/// </summary>
		void WritePivotCacheCalculatedMembers(PivotCacheCalculatedMemberCollection calculatedMembers) {
			if (!ShouldWriteContent(calculatedMembers))
				return;
			int count = calculatedMembers.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheCalculatedMember(calculatedMembers[i]);
		}
		/// <summary>
		/// Five strings come first, then SolveOrder and Set, then the optional extended properties.
		/// </summary>
		void WritePivotCacheCalculatedMember(PivotCacheCalculatedMember member) {
			WriteUnicodeString(member.Name);
			WriteUnicodeString(member.Mdx);
			WriteUnicodeString(member.MemberName);
			WriteUnicodeString(member.Hierarchy);
			WriteUnicodeString(member.Parent);
			writer.Write(member.SolveOrder);
			writer.Write(member.Set);
			WriteCalculatedMemberExtendProperties(member.PivotCacheCalculatedMemberExtendProperties);
		}
		/// <summary>
		/// Writes true followed by the content, or just false when the properties are null. Header
		/// items are Unique/Name string pairs. Each row is its item count followed by its pairs, so
		/// 2 rows of 3 items give int 2, then int 3 and 3 pairs twice.
		/// </summary>
		void WriteCalculatedMemberExtendProperties(PivotCacheCalculatedMemberExtendProperties extendProperties) {
			bool notNull = extendProperties != null;
			writer.Write(notNull);
			if (!notNull)
				return;
			writer.Write(extendProperties.FlattenHierarchies);
			writer.Write(extendProperties.DynamicSet);
			writer.Write(extendProperties.HierarchizeDistinct);
			WriteUnicodeString(extendProperties.MDXFormulaLong);
			WriteUnicodeString(extendProperties.DisplayFolder);
			writer.Write(extendProperties.SXTupleSetHeader.Count);
			foreach (SxTupleSetItem item in extendProperties.SXTupleSetHeader) {
				WriteUnicodeString(item.Unique);
				WriteUnicodeString(item.Name);
			}
			writer.Write(extendProperties.SXTupleSetRows.Count);
			foreach (SxTupleSetRow item in extendProperties.SXTupleSetRows) {
				writer.Write(item.Items.Count);
				foreach (SxTupleSetItem item2 in item.Items) {
					WriteUnicodeString(item2.Unique);
					WriteUnicodeString(item2.Name);
				}
			}
		}
		/// <summary>
		/// Written only when ShouldWriteContent accepts the collection.
		/// </summary>
		void WritePivotCacheHierarchies(PivotCacheHierarchyCollection cacheHierarchies) {
			if (!ShouldWriteContent(cacheHierarchies))
				return;
			int count = cacheHierarchies.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheHierarchy(cacheHierarchies[i]);
		}
		/// <summary>
		/// Flags come first, with Unbalanced and UnbalancedGroup written as nullable bools, then
		/// the ints and Count. Eight strings follow, then the named-set properties, field usage and
		/// grouping levels.
		/// </summary>
		void WritePivotCacheHierarchy(PivotCacheHierarchy hierarchy) {
			writer.Write(hierarchy.IsMeasure);
			writer.Write(hierarchy.IsSet);
			writer.Write(hierarchy.Attribute);
			writer.Write(hierarchy.Time);
			writer.Write(hierarchy.IsKeyAttribute);
			writer.Write(hierarchy.Measures);
			writer.Write(hierarchy.OneField);
			WriteNullableBool(hierarchy.Unbalanced);
			WriteNullableBool(hierarchy.UnbalancedGroup);
			writer.Write(hierarchy.Hidden);
			writer.Write(hierarchy.ParentSet);
			writer.Write(hierarchy.KpiIconSet);
			writer.Write(hierarchy.MemberValueDataType);
			writer.Write(hierarchy.AggregatedColumn);
			writer.Write(hierarchy.Count);
			WriteUnicodeString(hierarchy.UniqueName);
			WriteUnicodeString(hierarchy.Caption);
			WriteUnicodeString(hierarchy.DefaultMemberUniqueName);
			WriteUnicodeString(hierarchy.AllUniqueName);
			WriteUnicodeString(hierarchy.AllCaption);
			WriteUnicodeString(hierarchy.DimensionUniqueName);
			WriteUnicodeString(hierarchy.DisplayFolder);
			WriteUnicodeString(hierarchy.MeasureGroupName);
			WritePivotCacheNamedSetProperties(hierarchy.NamedSetProperties);
			WritePivotCacheFieldsUsage(hierarchy.FieldsUsage);
			WritePivotCacheGroupingLevels(hierarchy.GroupingLevels);
		}
		/// <summary>
		/// Writes a presence flag first; when present, four flags follow, then the Hiers count and
		/// each int.
		/// </summary>
		void WritePivotCacheNamedSetProperties(PivotCacheNamedSets namedSetProperties) {
			bool notNull = namedSetProperties != null;
			writer.Write(notNull);
			if (!notNull)
				return;
			writer.Write(namedSetProperties.FlattenHierarchies);
			writer.Write(namedSetProperties.HierarchizeDistinct);
			writer.Write(namedSetProperties.Ignorable);
			writer.Write(namedSetProperties.MeasureSet);
			writer.Write(namedSetProperties.Hiers.Count);
			foreach (int item in namedSetProperties.Hiers)
				writer.Write(item);
		}
		/// <summary>
		/// Field usage is a count followed by each entry.
		/// </summary>
		void WritePivotCacheFieldsUsage(PivotCacheFieldUsageCollection fieldsUsage) {
			int count = fieldsUsage.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(fieldsUsage[i]);
		}
		void WritePivotCacheGroupingLevels(PivotCacheGroupingLevelCollection groupingLevels) {
			int count = groupingLevels.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheGroupingLevel(groupingLevels[i]);
		}
		/// <summary>
		/// Writes the two flags and two strings, then the level's groups.
		/// </summary>
		void WritePivotCacheGroupingLevel(PivotCacheGroupingLevel level) {
			writer.Write(level.CustomRollUp);
			writer.Write(level.User);
			WriteUnicodeString(level.Caption);
			WriteUnicodeString(level.UniqueName);
			WritePivotCacheGroups(level.Groups);
		}
		void WritePivotCacheGroups(PivotCacheGroupCollection groups) {
			int count = groups.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheGroup(groups[i]);
		}
		/// <summary>
		/// Writes the group id, four strings, then the members.
		/// </summary>
		void WritePivotCacheGroup(PivotCacheGroup group) {
			writer.Write(group.Id);
			WriteUnicodeString(group.Caption);
			WriteUnicodeString(group.Name);
			WriteUnicodeString(group.UniqueName);
			WriteUnicodeString(group.UniqueParent);
			WritePivotCacheGroupMembers(group.Members);
		}
		void WritePivotCacheGroupMembers(PivotCacheGroupMemberCollection members) {
			int count = members.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheGroupMember(members[i]);
		}
		/// <summary>
		/// A member is its Group value followed by its unique name.
		/// </summary>
		void WritePivotCacheGroupMember(PivotCacheGroupMember member) {
			writer.Write(member.Group);
			WriteUnicodeString(member.UniqueName);
		}
		/// <summary>
		/// Written only when ShouldWriteContent accepts the collection; each KPI is eleven strings
		/// in fixed order.
		/// </summary>
		void WritePivotCacheKpis(PivotCacheKpiCollection kpis) {
			if (!ShouldWriteContent(kpis))
				return;
			int count = kpis.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheKpi(kpis[i]);
		}
		void WritePivotCacheKpi(PivotCacheKpi kpi) {
			WriteUnicodeString(kpi.UniqueName);
			WriteUnicodeString(kpi.Caption);
			WriteUnicodeString(kpi.DisplayFolder);
			WriteUnicodeString(kpi.MeasureGroupName);
			WriteUnicodeString(kpi.Parent);
			WriteUnicodeString(kpi.ValueUniqueName);
			WriteUnicodeString(kpi.GoalUniqueName);
			WriteUnicodeString(kpi.StatusUniqueName);
			WriteUnicodeString(kpi.TrendUniqueName);
			WriteUnicodeString(kpi.WeightUniqueName);
			WriteUnicodeString(kpi.TimeMemberUniqueName);
		}
		/// <summary>
		/// Written only when ShouldWriteContent accepts the collection; each dimension is its
		/// Measure value followed by three strings.
		/// </summary>
		void WritePivotCacheDimensions(PivotCacheDimensionCollection dimensions) {
			if (!ShouldWriteContent(dimensions))
				return;
			int count = dimensions.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheDimension(dimensions[i]);
		}
		void WritePivotCacheDimension(PivotCacheDimension dimension) {
			writer.Write(dimension.Measure);
			WriteUnicodeString(dimension.Caption);
			WriteUnicodeString(dimension.Name);
			WriteUnicodeString(dimension.UniqueName);
		}
		/// <summary>
		/// Written only when ShouldWriteContent accepts the collection; each group is a caption and
		/// a name.
		/// </summary>
		void WritePivotCacheMeasureGroups(PivotCacheMeasureGroupCollection groups) {
			if (!ShouldWriteContent(groups))
				return;
			int count = groups.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheMeasureGroup(groups[i]);
		}
		void WritePivotCacheMeasureGroup(PivotCacheMeasureGroup group) {
			WriteUnicodeString(group.Caption);
			WriteUnicodeString(group.Name);
		}
		/// <summary>
		/// Written only when ShouldWriteContent accepts the collection; each map is a dimension
		/// value followed by a measure group value.
		/// </summary>
		void WritePivotCacheDimensionMaps(PivotCacheDimensionMapCollection maps) {
			if (!ShouldWriteContent(maps))
				return;
			int count = maps.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotCacheDimensionMap(maps[i]);
		}
		void WritePivotCacheDimensionMap(PivotCacheDimensionMap map) {
			writer.Write(map.Dimension);
			writer.Write(map.MeasureGroup);
		}
		/// <summary>
		/// Writes the area id, its references, the nullable Field and FieldPosition, the packed
		/// values, then the cell range.
		/// </summary>
		void WritePivotArea(PivotArea area) {
			WritePersistentId(area);
			WritePivotAreaReferences(area.References);
			WriteNullableInt(area.Field);
			WriteNullableInt(area.FieldPosition);
			writer.Write(area.PackedValues);
			WriteCellRange(area.Range);
		}
		/// <summary>
		/// Writes the collection id, then the count and each reference.
		/// </summary>
		void WritePivotAreaReferences(PivotAreaReferenceCollection references) {
			WritePersistentId(references);
			int count = references.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotAreaReference(references[i]);
		}
		/// <summary>
		/// Writes both the reference's id and the id of its SharedItemsIndex collection before that
		/// collection's count and elements. The packed values and the nullable long Field close the
		/// record.
		/// </summary>
		void WritePivotAreaReference(PivotAreaReference reference) {
			WritePersistentId(reference);
			WritePersistentId(reference.SharedItemsIndex);
			int count = reference.SharedItemsIndex.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(reference.SharedItemsIndex[i]);
			writer.Write(reference.PackedValues);
			WriteNullableLong(reference.Field);
		}
		/// <summary>
		/// The part header is written even when the collection is null, so the part is present but
		/// has no body in that case.
		/// </summary>
		void ExportReferencesCollection() {
			WritePartHeader(@"DependenciesTree", 1);
			ReferencesCollection collection = model.CalculationChain.ReferencesCollection;
			if (collection != null) {
				ExportReferencesCollectionCore(collection);
			}
		}
		/// <summary>
		/// Seven sections are written in fixed order: the two static collections, the two
		/// static-relative collections, the volatile collection, the shared/array-formula
		/// collection, then the removed references.
		/// </summary>
		void ExportReferencesCollectionCore(ReferencesCollection collection) {
			ExportStaticReferencesCollection(collection.StaticReferencesCollection);
			ExportStaticReferencesCollection(collection.StaticReferencesWithCrossingCollection);
			ExportStaticRelativeReferencesCollection(collection.StaticRelativeReferencesCollection);
			ExportStaticRelativeReferencesCollection(collection.StaticRelativeReferencesWithCrossingCollection);
			ExportVolatileReferencesCollection(collection.VolatileReferencesCollection);
			ExportSharedAndArrayFormulaReferencesCollection(collection.SharedAndArrayFormulaReferencesCollection);
			ExportRemovedStaticReferences(collection.RemovedStaticReferences);
		}
		/// <summary>
		/// Writes a presence flag; when the list is not null, its count and each wrapper follow.
		/// </summary>
		void ExportRemovedStaticReferences(List<RemovedReferenceWrapper> list) {
			writer.Write(list != null);
			if (list != null) {
				writer.Write(list.Count);
				foreach (RemovedReferenceWrapper item in list)
					WriteRemovedReferenceWrapper(item);
			}
		}
		/// <summary>
		/// A wrapper is its region bounds, cell key, Crossing value and corners, in that order.
		/// </summary>
		void WriteRemovedReferenceWrapper(RemovedReferenceWrapper wrapper) {
			WriteRegionBounds(wrapper.Region);
			WriteCellKey(wrapper.CellKey);
			writer.Write(wrapper.Crossing);
			WriteCorners(wrapper.Corners);
		}
		#endregion
	}
}
