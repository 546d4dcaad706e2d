/*
 * Rebuilds pivot-cache and dependency-tree model objects from a binary stream, using the shared
 * `reader` and the `model` the objects are bound to. Each method reads its values in one fixed
 * order, so reading must follow the order the stream was written in. Collections are stored as an
 * Int32 count followed by that many items. Many objects start with an Int32 id that is passed to
 * RegisterHistoryTarget together with the new object. Optional sections are checked with
 * ShouldReadContent and come back as null when it returns false. The reference-collection part
 * fills the model's CalculationChain with per-sheet trees and restore lists.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
    using System;
    using CYMENEX.Office;
    using System.Collections.Generic;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.SyvoRia.DocumentFormats.Sdm.Compression;
    using CYMENEX.SyvoRia.Utils.Trees;
    using CYMENEX.Office.History;

    #region ModelImporter
    public partial class ModelImporter : IHistoryReader {
        #region ReadPivotCacheField
        /// <summary>
        /// Creates a field bound to `model` and gives the leading Int32 to RegisterHistoryTarget.
        /// It then fills the nested parts in place (shared items, field group, member-properties
        /// map, unique names), then reads flags, integers, the formula block, strings and the SQL
        /// type byte. Each nested reader reads its own bytes, so this call order is the field's
        /// stream layout.
        /// </summary>
        IPivotCacheField ReadPivotCacheField() {
            var field = new PivotCacheField(model);
            RegisterHistoryTarget(reader.ReadInt32(), field);
            ReadPivotCacheSharedItems(field.SharedItems);
            ReadPivotCacheFieldGroup(field.FieldGroup);
            ReadPivotCacheMemberPropertiesMap(field.MemberPropertiesMap);
            ReadUniqueNamesCollection(field);
            // After the nested parts come four booleans, then Hierarchy, HierarchyLevel and
            // NumberFormatIndex as three Int32 values.
            field.DatabaseField = reader.ReadBoolean();
            field.MemberPropertyField = reader.ReadBoolean();
            field.ServerField = reader.ReadBoolean();
            field.UniqueList = reader.ReadBoolean();
            field.Hierarchy = reader.ReadInt32();
            field.HierarchyLevel = reader.ReadInt32();
            field.NumberFormatIndex = reader.ReadInt32();
            var hasFormulaData = reader.ReadBoolean();
            if(!hasFormulaData) {
                field.CreateFormulaData();
                ReadFormulaData(field.FormulaData);
            }
            // The three strings are read after the formula block.
            field.Name = ReadUnicodeString();
            field.PropertyName = ReadUnicodeString();
            field.Caption = ReadUnicodeString();
            // The byte is cast straight to SqlDataType with no range check, so an unknown byte
            // gives an enum value with no name rather than an error.
            field.SqlType = (SqlDataType)reader.ReadByte();
            return field;
        }
        /// <summary>
        /// Reads an Int32 count. If the count is zero or negative, no entries are read and
        /// UniqueNamesCollection is never assigned. This means a field with no unique names keeps
        /// whatever value PivotCacheField starts with.
        /// </summary>
        void ReadUniqueNamesCollection(PivotCacheField field) {
            var count = reader.ReadInt32();
            if (count > 0) {
                field.UniqueNamesCollection = new PivotCacheFieldUniqueNamesCollection(model);
                for (int i = 0; i < count; i++) {
                    // Object initializers run in source order, so each entry is an Int32 index
                    // followed by a string. The string is read with reader.ReadString, not the
                    // ReadUnicodeString helper used elsewhere in this file, so the stored string
                    // must be in the format that call expects.
                    field.UniqueNamesCollection.Add(new PivotCacheFieldUniqueName() { 
                        CacheItemIndex = reader.ReadInt32(),
                        UniqueName = reader.ReadString()
                    });
                }
            }
        }
        /// <summary>
        /// After the history id, Initialize gets a flags byte and two doubles. C# evaluates
        /// arguments left to right, so the stream order is byte, double, double. The count-prefixed
        /// record values that follow are read one by one with ReadPivotCacheRecordValue and
        /// appended.
        /// </summary>
        void ReadPivotCacheSharedItems(PivotCacheSharedItemsCollection items) {
            RegisterHistoryTarget(reader.ReadInt32(), items);
            items.Initialize((PivotCacheSharedItemsCollectionFlags)reader.ReadByte(), reader.ReadDouble(), reader.ReadDouble());
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                IPivotCacheRecordValue item = ReadPivotCacheRecordValue();
                items.Add(item);
            }
        }
        /// <summary>
        /// Fills an existing group in place. Its history id comes first, then the discrete
        /// properties, range properties and group items (each starting with its own id), then
        /// FieldBase and Parent as trailing Int32 values.
        /// </summary>
        void ReadPivotCacheFieldGroup(PivotCacheFieldGroup fieldGroup) {
            RegisterHistoryTarget(reader.ReadInt32(), fieldGroup);
            ReadPivotCacheDiscreteGroupingProperties(fieldGroup.DiscreteGroupingProperties);
            ReadPivotCacheRangeGroupingProperties(fieldGroup.RangeGroupingProperties);
            ReadPivotCacheGroupItems(fieldGroup.GroupItems);
            fieldGroup.FieldBase = reader.ReadInt32();
            fieldGroup.Parent = reader.ReadInt32();
        }
        /// <summary>
        /// After the id comes a count and that many Int32 values, each added through AddCore in
        /// stream order.
        /// </summary>
        void ReadPivotCacheDiscreteGroupingProperties(PivotCacheDiscreteGroupingProperties properties) {
            RegisterHistoryTarget(reader.ReadInt32(), properties);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                properties.AddCore(reader.ReadInt32());
            }
        }
        /// <summary>
        /// The layout is fixed: an id, AutoStart and AutoEnd booleans, a GroupBy byte cast to
        /// PivotCacheGroupValuesBy, then interval, start and end as doubles.
        /// </summary>
        void ReadPivotCacheRangeGroupingProperties(PivotCacheRangeGroupingProperties rangeGroupingProperties) {
            RegisterHistoryTarget(reader.ReadInt32(), rangeGroupingProperties);
            rangeGroupingProperties.AutoStart = reader.ReadBoolean();
            rangeGroupingProperties.AutoEnd = reader.ReadBoolean();
            rangeGroupingProperties.GroupBy = (PivotCacheGroupValuesBy)reader.ReadByte();
            rangeGroupingProperties.GroupInterval = reader.ReadDouble();
            rangeGroupingProperties.StartValue = reader.ReadDouble();
            rangeGroupingProperties.EndValue = reader.ReadDouble();
        }
        /// <summary>
        /// Uses the same item format as the shared items, but has no flags byte and no double pair
        /// before the count. Items are added through AddCore.
        /// </summary>
        void ReadPivotCacheGroupItems(PivotCacheGroupItems groupItems) {
            RegisterHistoryTarget(reader.ReadInt32(), groupItems);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                IPivotCacheRecordValue item = ReadPivotCacheRecordValue();
                groupItems.AddCore(item);
            }
        }
        /// <summary>
        /// Unlike its neighbours, the map has no leading history id. It is just a count followed by
        /// Int32 entries passed to Add.
        /// </summary>
        void ReadPivotCacheMemberPropertiesMap(PivotCacheMemberPropertiesMap map) {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                map.Add(reader.ReadInt32());
            }
        }
        #endregion
        #region ReadPivotCalculatedItems
        /// <summary>
        /// Reads the collection's history id and a count. Each calculated item is then read fully
        /// before it is added through AddCore.
        /// </summary>
        void ReadPivotCacheCalculatedItems(PivotCacheCalculatedItemCollection calculatedItems) {
            RegisterHistoryTarget(reader.ReadInt32(), calculatedItems);
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var calculatedItem = ReadPivotCacheCalculatedItem();
                calculatedItems.AddCore(calculatedItem);
            }
        }
        /// <summary>
        /// The item's history id is followed by its pivot area. A null sheet is passed because no
        /// worksheet applies here, so ReadCellRange is called with null. Then come the field index
        /// and the formula data, read into the item's existing FormulaData.
        /// </summary>
        PivotCacheCalculatedItem ReadPivotCacheCalculatedItem() {
            var calculatedItem = new PivotCacheCalculatedItem(model);
            RegisterHistoryTarget(reader.ReadInt32(), calculatedItem);
            ReadPivotArea(calculatedItem.PivotArea, null);
            calculatedItem.Field = reader.ReadInt32();
            ReadFormulaData(calculatedItem.FormulaData);
            return calculatedItem;
        } 
        #endregion
        #region ReadPivotTupleCaches
        /// <summary>
        /// When ShouldReadContent says no, nothing is read and null is returned, so callers must
        /// handle a missing tuple cache. Otherwise the four sections follow in the order entries,
        /// sets, queries, server formats.
        /// </summary>
        PivotTupleCache ReadPivotTupleCache() {
            if(!ShouldReadContent())
                return null;
            var result = new PivotTupleCache();
            ReadPivotTupleCacheEntries(result.Entries);
            ReadPivotTupleCacheSets(result.Sets);
            ReadPivotTupleCacheQueries(result.QueryCache);
            ReadPivotTupleCacheServerFormats(result.ServerFormats);
            return result;
        }
        /// <summary>
        /// Entries are count-prefixed record values in the same format as shared items, with no
        /// history ids.
        /// </summary>
        void ReadPivotTupleCacheEntries(PivotTupleCacheEntries entries) {
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var item = ReadPivotCacheRecordValue();
                entries.Add(item);
            }
        }
        void ReadPivotTupleCacheSets(PivotTupleCacheSets sets) {
            var count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                var set = ReadPivotTupleCacheSet();
                sets.Add(set);
            }
        }
        /// <summary>
        /// A set starts with MaxRank, the definition string, a sort-order byte and a QueryFailed
        /// flag. Then comes a count of tuple collections, each a count-prefixed list of tuples.
        /// </summary>
        PivotTupleCacheSet ReadPivotTupleCacheSet() {
            var result = new PivotTupleCacheSet();
            result.MaxRank = reader.ReadInt32();
            result.SetDefinition = ReadUnicodeString();
            result.SortType = (PivotTupleCacheSetSortOrder)reader.ReadByte();
            result.QueryFailed = reader.ReadBoolean();
            var count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                var collection = new PivotTupleCollection();
                ReadPivotTupleCollection(collection);
                result.Tuples.Add(collection);
            }
            // SortByTuple comes last with no presence flag, so an empty sort tuple must still be
            // stored as a zero count.
            ReadPivotTupleCollection(result.SortByTuple);
            return result;
        }
        void ReadPivotTupleCollection(PivotTupleCollection collection) {
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var tuple = ReadPivotTuple();
                collection.Add(tuple);
            }
        }
        /// <summary>
        /// Each tuple is exactly three Int32 values: item, field and hierarchy index.
        /// </summary>
        PivotTuple ReadPivotTuple() {
            var result = new PivotTuple();
            result.ItemIndex = reader.ReadInt32();
            result.FieldIndex = reader.ReadInt32();
            result.HierarchyIndex = reader.ReadInt32();
            return result;
        }
        void ReadPivotTupleCacheQueries(PivotTupleCacheQueries queryCache) {
            var count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                var query = ReadPivotTupleCacheQuery();
                queryCache.Add(query);
            }
        }
        /// <summary>
        /// A query is its Mdx string followed by a count-prefixed tuple list, read into the query's
        /// own Tuples collection.
        /// </summary>
        PivotTupleCacheQuery ReadPivotTupleCacheQuery() {
            var result = new PivotTupleCacheQuery();
            result.Mdx = ReadUnicodeString();
            ReadPivotTupleCollection(result.Tuples);
            return result;
        }
        void ReadPivotTupleCacheServerFormats(PivotTupleCacheServerFormats serverFormats) {
            var count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                var serverFormat = ReadPivotTupleCacheServerFormat();
                serverFormats.Add(serverFormat);
            }
        }
        /// <summary>
        /// The culture string comes before the format string.
        /// </summary>
        PivotTupleCacheServerFormat ReadPivotTupleCacheServerFormat() {
            var result = new PivotTupleCacheServerFormat();
            result.Culture = ReadUnicodeString();
            result.Format = ReadUnicodeString();
            return result;
        }
        #endregion
        #region ReadPivotCacheCalculatedMembers
        /// <summary>
        /// Returns null without reading anything when ShouldReadContent declines. Otherwise it
        /// returns a new collection filled from a count-prefixed list.
        /// </summary>
        PivotCacheCalculatedMemberCollection ReadPivotCacheCalculatedMembers() {
            if (!ShouldReadContent())
                return null;
            var calculatedMembers = new PivotCacheCalculatedMemberCollection();
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var calculatedMember = ReadPivotCacheCalculatedMember();
                calculatedMembers.Add(calculatedMember);
            }
            return calculatedMembers;
        }
        /// <summary>
        /// Five strings come in the order Name, Mdx, MemberName, Hierarchy, Parent. Then come
        /// SolveOrder, the Set flag and a flag that says whether extended properties follow. If
        /// that flag is false, the extended properties stay unassigned.
        /// </summary>
        PivotCacheCalculatedMember ReadPivotCacheCalculatedMember() {
            var item = new PivotCacheCalculatedMember();
            item.Name = ReadUnicodeString();
            item.Mdx = ReadUnicodeString();
            item.MemberName = ReadUnicodeString();
            item.Hierarchy = ReadUnicodeString();
            item.Parent = ReadUnicodeString();
            item.SolveOrder = reader.ReadInt32();
            item.Set = reader.ReadBoolean();
            var readProperties = reader.ReadBoolean();
            if (readProperties)
                item.PivotCacheCalculatedMemberExtendProperties = ReadCalculatedMemberExtendProperties();
            return item;
        }
        /// <summary>
        /// Three booleans and two strings come first. Then come the header items, then a count of
        /// rows, where each row has its own count-prefixed item list.
        /// </summary>
        PivotCacheCalculatedMemberExtendProperties ReadCalculatedMemberExtendProperties() {
            var item = new PivotCacheCalculatedMemberExtendProperties();
            item.FlattenHierarchies = reader.ReadBoolean();
            item.DynamicSet = reader.ReadBoolean();
            item.HierarchizeDistinct = reader.ReadBoolean();
            item.MDXFormulaLong = ReadUnicodeString();
            item.DisplayFolder = ReadUnicodeString();
            var headersCount = reader.ReadInt32();
            for(int i = 0; i < headersCount; i++) {
                // Each header item is read as Unique and then Name, because initializer
                // assignments run in source order.
                item.SXTupleSetHeader.Add(new SxTupleSetItem() { Unique = ReadUnicodeString(), Name = ReadUnicodeString() });
            }
            var sxTupleSetRowsCount = reader.ReadInt32();
            for(int i = 0; i < sxTupleSetRowsCount; i++) {
                // The row is added to the list before its items are read. This does not change the
                // stream order, since only the nested loop reads bytes.
                var row = new SxTupleSetRow();
                item.SXTupleSetRows.Add(row);
                var itemsCount = reader.ReadInt32();
                for(int j = 0; j < itemsCount; j++) {
                    row.Items.Add(new SxTupleSetItem() { Unique = ReadUnicodeString(), Name = ReadUnicodeString() });
                }
            }
            return item;
        }
        #endregion
        #region ReadPivotCacheHierarchies
        /// <summary>
        /// Follows the same gated, count-prefixed pattern as the calculated members. A declined
        /// read returns null and consumes nothing.
        /// </summary>
        PivotCacheHierarchyCollection ReadPivotCacheHierarchies() {
            if (!ShouldReadContent())
                return null;
            var hierarchies = new PivotCacheHierarchyCollection();
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var hierarchy = ReadPivotCacheHierarchy();
                hierarchies.Add(hierarchy);
            }
            return hierarchies;
        }
        /// <summary>
        /// The object initializer runs top to bottom, so its member order is the stream layout.
        /// That layout is seven booleans, two nullable booleans, Hidden, five Int32 values, then
        /// eight strings. Reordering these lines would change which bytes go to which property.
        /// </summary>
        PivotCacheHierarchy ReadPivotCacheHierarchy() {
            var hierarchy = new PivotCacheHierarchy() {
                IsMeasure = reader.ReadBoolean(),
                IsSet = reader.ReadBoolean(),
                Attribute = reader.ReadBoolean(),
                Time = reader.ReadBoolean(),
                IsKeyAttribute = reader.ReadBoolean(),
                Measures = reader.ReadBoolean(),
                OneField = reader.ReadBoolean(),
                Unbalanced = ReadNullableBool(),
                UnbalancedGroup = ReadNullableBool(),
                Hidden = reader.ReadBoolean(),
                ParentSet = reader.ReadInt32(),
                KpiIconSet = reader.ReadInt32(),
                MemberValueDataType = reader.ReadInt32(),
                AggregatedColumn = reader.ReadInt32(),
                Count = reader.ReadInt32(),
                UniqueName = ReadUnicodeString(),
                Caption = ReadUnicodeString(),
                DefaultMemberUniqueName = ReadUnicodeString(),
                AllUniqueName = ReadUnicodeString(),
                AllCaption = ReadUnicodeString(),
                DimensionUniqueName = ReadUnicodeString(),
                DisplayFolder = ReadUnicodeString(),
                MeasureGroupName = ReadUnicodeString(),
            };
            // Named-set properties, field usage and grouping levels follow the fixed part in this
            // order, each filling the new hierarchy.
            ReadPivotCacheNamedSetProperties(hierarchy);
            ReadPivotCacheFieldsUsage(hierarchy.FieldsUsage);
            ReadPivotCacheGroupingLevels(hierarchy.GroupingLevels);
            return hierarchy;
        }
        /// <summary>
        /// A leading flag says whether the named-set block exists. When it is false, the method
        /// returns at once and NamedSetProperties is left unassigned.
        /// </summary>
        void ReadPivotCacheNamedSetProperties(PivotCacheHierarchy hierarchy) {
            var hasNamedSetProperties = reader.ReadBoolean();
            if (!hasNamedSetProperties)
                return;
            hierarchy.NamedSetProperties = new PivotCacheNamedSets() {
                FlattenHierarchies = reader.ReadBoolean(),
                HierarchizeDistinct = reader.ReadBoolean(),
                Ignorable = reader.ReadBoolean(),
                MeasureSet = reader.ReadBoolean()
            };
            // After the four flags comes a count-prefixed list of Int32 hierarchy indexes.
            var hiersCount = reader.ReadInt32();
            for (int i = 0; i < hiersCount; i++) {
                hierarchy.NamedSetProperties.Hiers.Add(reader.ReadInt32());
            }
        }
        /// <summary>
        /// Field usage is a plain count-prefixed list of Int32 values with no history id.
        /// </summary>
        void ReadPivotCacheFieldsUsage(PivotCacheFieldUsageCollection fieldsUsage) {
            var fieldUsageCount = reader.ReadInt32();
            for (int i = 0; i < fieldUsageCount; i++) {
                fieldsUsage.Add(reader.ReadInt32());
            }
        }
        /// <summary>
        /// Appends the count-prefixed levels to the collection it is given and returns that same
        /// collection.
        /// </summary>
        PivotCacheGroupingLevelCollection ReadPivotCacheGroupingLevels(PivotCacheGroupingLevelCollection groupingLevels) { 
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var groupingLevel = ReadPivotCacheGroupingLevel();
                groupingLevels.Add(groupingLevel);
            }
            return groupingLevels;
        }
        /// <summary>
        /// A level is two booleans, a caption and a unique name, followed by its groups.
        /// </summary>
        PivotCacheGroupingLevel ReadPivotCacheGroupingLevel() {
            var groupingLevel = new PivotCacheGroupingLevel();
            groupingLevel.CustomRollUp = reader.ReadBoolean();
            groupingLevel.User = reader.ReadBoolean();
            groupingLevel.Caption = ReadUnicodeString();
            groupingLevel.UniqueName = ReadUnicodeString();
            ReadPivotCacheGroups(groupingLevel.Groups);
            return groupingLevel;
        }
        void ReadPivotCacheGroups(PivotCacheGroupCollection groups) {
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var group = ReadPivotCacheGroup();
                groups.Add(group);
            }
        }
        /// <summary>
        /// A group is its Int32 Id, four strings (Caption, Name, UniqueName, UniqueParent) and a
        /// count-prefixed member list.
        /// </summary>
        PivotCacheGroup ReadPivotCacheGroup() {
            var group = new PivotCacheGroup();
            group.Id = reader.ReadInt32();
            group.Caption = ReadUnicodeString();
            group.Name = ReadUnicodeString();
            group.UniqueName = ReadUnicodeString();
            group.UniqueParent = ReadUnicodeString();
            ReadPivotCacheGroupMembers(group.Members);
            return group;
        }
        void ReadPivotCacheGroupMembers(PivotCacheGroupMemberCollection members) {
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var member = ReadPivotCacheGroupMember();
                members.Add(member);
            }
        }
        /// <summary>
        /// Each member is a Group flag followed by its unique name.
        /// </summary>
        PivotCacheGroupMember ReadPivotCacheGroupMember() {
            var member = new PivotCacheGroupMember();
            member.Group = reader.ReadBoolean();
            member.UniqueName = ReadUnicodeString();
            return member;
        }
        #endregion
        #region ReadPivotCacheKpis
        /// <summary>
        /// Returns null without consuming bytes when ShouldReadContent declines. Otherwise it reads
        /// a count-prefixed list of KPIs.
        /// </summary>
        PivotCacheKpiCollection ReadPivotCacheKpis() {
            if (!ShouldReadContent())
                return null;
            var kpis = new PivotCacheKpiCollection();
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var kpi = ReadPivotCacheKpi();
                kpis.Add(kpi);
            }
            return kpis;
        }
        /// <summary>
        /// A KPI is eleven strings and nothing else, so any change to this order changes how the
        /// stream is read.
        /// </summary>
        PivotCacheKpi ReadPivotCacheKpi() {
            var result = new PivotCacheKpi();
            result.UniqueName = ReadUnicodeString();
            result.Caption = ReadUnicodeString();
            result.DisplayFolder = ReadUnicodeString();
            result.MeasureGroupName = ReadUnicodeString();
            result.Parent = ReadUnicodeString();
            result.ValueUniqueName = ReadUnicodeString();
            result.GoalUniqueName = ReadUnicodeString();
            result.StatusUniqueName = ReadUnicodeString();
            result.TrendUniqueName = ReadUnicodeString();
            result.WeightUniqueName = ReadUnicodeString();
            result.TimeMemberUniqueName = ReadUnicodeString();
            return result;
        }
        #endregion
        #region ReadPivotCacheDimensions
        /// <summary>
        /// Dimensions use the same gated, count-prefixed pattern, and return null when the section
        /// is skipped.
        /// </summary>
        PivotCacheDimensionCollection ReadPivotCacheDimensions() {
            if (!ShouldReadContent())
                return null;
            var dimensions = new PivotCacheDimensionCollection();
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var dimension = ReadPivotCacheDimension();
                dimensions.Add(dimension);
            }
            return dimensions;
        }
        /// <summary>
        /// A dimension is the Measure flag followed by caption, name and unique name.
        /// </summary>
        PivotCacheDimension ReadPivotCacheDimension() {
            var dimension = new PivotCacheDimension();
            dimension.Measure = reader.ReadBoolean();
            dimension.Caption = ReadUnicodeString();
            dimension.Name = ReadUnicodeString();
            dimension.UniqueName = ReadUnicodeString();
            return dimension;
        }
        #endregion
        #region ReadPivotCacheMeasureGroups
        /// <summary>
        /// Measure groups are gated the same way, and each entry holds only two strings.
        /// </summary>
        PivotCacheMeasureGroupCollection ReadPivotCacheMeasureGroups() {
            if (!ShouldReadContent())
                return null;
            var measureGroups = new PivotCacheMeasureGroupCollection();
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var measureGroup = ReadPivotCacheMeasureGroup();
                measureGroups.Add(measureGroup);
            }
            return measureGroups;
        }
        /// <summary>
        /// The caption is read before the name.
        /// </summary>
        PivotCacheMeasureGroup ReadPivotCacheMeasureGroup() {
            var measureGroup = new PivotCacheMeasureGroup();
            measureGroup.Caption = ReadUnicodeString();
            measureGroup.Name = ReadUnicodeString();
            return measureGroup;
        }
        #endregion
        #region ReadPivotCacheDimensionMaps
        /// <summary>
        /// Dimension maps are gated like the other OLAP sections, and each entry is a pair of Int32
        /// indexes.
        /// </summary>
        PivotCacheDimensionMapCollection ReadPivotCacheDimensionMaps() {
            if (!ShouldReadContent())
                return null;
            var cacheDimensions = new PivotCacheDimensionMapCollection();
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var dimension = ReadPivotCacheDimensionMap();
                cacheDimensions.Add(dimension);
            }
            return cacheDimensions;
        }
        /// <summary>
        /// The dimension index comes before the measure-group index.
        /// </summary>
        PivotCacheDimensionMap ReadPivotCacheDimensionMap() {
            var item = new PivotCacheDimensionMap();
            item.Dimension = reader.ReadInt32();
            item.MeasureGroup = reader.ReadInt32();
            return item;
        }
        #endregion
        #region ReadPivotArea
        /// <summary>
        /// Reads the area's history id and its references, then two nullable ints, a UInt32 of
        /// packed values and a cell range.
        /// </summary>
        void ReadPivotArea(PivotArea area, Worksheet sheet) {
            RegisterHistoryTarget(reader.ReadInt32(), area);
            ReadPivotAreaReferences(area.References);
            area.Field = ReadNullableInt();
            area.FieldPosition = ReadNullableInt();
            area.PackedValues = reader.ReadUInt32();
            // The sheet argument goes straight to ReadCellRange. Calculated items pass null here.
            area.Range = ReadCellRange(sheet);
        }
        /// <summary>
        /// The collection's own history id comes before the count. Each reference is added through
        /// AddCore.
        /// </summary>
        void ReadPivotAreaReferences(PivotAreaReferenceCollection references) {
            RegisterHistoryTarget(reader.ReadInt32(), references);
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                var reference = ReadPivotAreaReference();
                references.AddCore(reference);
            }
        }
        /// <summary>
        /// A reference holds two history ids: one for the reference itself and one for its
        /// SharedItemsIndex collection. Both are read before that collection's entries.
        /// </summary>
        PivotAreaReference ReadPivotAreaReference() {
            var result = new PivotAreaReference(model);
            RegisterHistoryTarget(reader.ReadInt32(), result);
            RegisterHistoryTarget(reader.ReadInt32(), result.SharedItemsIndex);
            var count = reader.ReadInt32();
            for(int i = 0; i < count; i++) {
                // Shared-item indexes are stored as Int64 values, unlike most indexes in this
                // file.
                result.SharedItemsIndex.AddCore(reader.ReadInt64());
            }
            // PackedValues is read here as an Int32, while ReadPivotArea reads the area's
            // PackedValues as a UInt32. The two formats differ in the stream.
            result.PackedValues = reader.ReadInt32();
            result.Field = ReadNullableLong();
            return result;
        }
        #endregion
        #region ReferencesCollection
        /// <summary>
        /// The part header with the name DependenciesTree and the value 1 is read before the body.
        /// The target collection comes from the model's calculation chain and is emptied first.
        /// </summary>
        void ImportReferencesCollection() {
            ReadPartHeader("DependenciesTree", 1);
            ReferencesCollection referencesCollection = model.CalculationChain.ReferencesCollection;
            referencesCollection.Clear();
            if (referencesCollection != null)
                ImportReferencesCollectionCore(referencesCollection);
        }
        /// <summary>
        /// Seven sections are read in a fixed order: two static collections, two static relative
        /// collections, the volatile collection, the shared/array formula collection, and then the
        /// removed static references.
        /// </summary>
        void ImportReferencesCollectionCore(ReferencesCollection collection) {
            ImportStaticReferencesCollection(collection.StaticReferencesCollection);
            ImportStaticReferencesCollection(collection.StaticReferencesWithCrossingCollection);

            ImportStaticRelativeCollection(collection.StaticRelativeReferencesCollection);
            ImportStaticRelativeCollection(collection.StaticRelativeReferencesWithCrossingCollection);

            ImportVolatileReferencesCollection(collection.VolatileReferencesCollection);
            ImportSharedAndArrayFormulaReferencesCollection(collection.SharedAndArrayFormulaReferencesCollection);
            ImportRemovedStaticReferences(collection);
        }
        /// <summary>
        /// The wrappers read here go into a new list that replaces the collection's removed
        /// references (which may be null). The bytes are consumed in stream order, which keeps the
        /// stream position correct.
        /// </summary>
        void ImportRemovedStaticReferences(ReferencesCollection collection) {
            bool hasList = reader.ReadBoolean();
            if (!hasList)
                return;
            List<RemovedReferenceWrapper> list = new List<RemovedReferenceWrapper>();
            // The list is sized only by this count. A zero count still replaces the collection's
            // list with an empty one, unlike the flag-false path.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) {
                var wrapper = ReadRemovedReferenceWrapper();
                list.Add(wrapper);
            }
            collection.RemovedStaticReferences = list;
        }
        /// <summary>
        /// A wrapper is stored as region bounds, a cell key, a boolean and a pair of corners, read
        /// in that order and passed to the constructor.
        /// </summary>
        RemovedReferenceWrapper ReadRemovedReferenceWrapper() {
            var rect = ReadRegionBounds();
            var key = ReadCellKey();
            var result = reader.ReadBoolean();
            var corners = ReadCorners();
            return new RemovedReferenceWrapper(rect, key, result, corners);
        }
        /// <summary>
        /// The stream order is top, left, bottom, right, but the constructor takes them as bottom,
        /// right, left, top. The local names link each value to its argument.
        /// </summary>
        RegionBounds ReadRegionBounds() {
            int top = reader.ReadInt32();
            int left = reader.ReadInt32();
            int bottom = reader.ReadInt32();
            int right = reader.ReadInt32();
            return new RegionBounds(bottom, right, left, top);
        }
        /// <summary>
        /// A corner pair is two corners read one after another with ReadCorner.
        /// </summary>
        Corners ReadCorners() {
            var corner1 = ReadCorner();
            var corner2 = ReadCorner();
            return new Corners(corner1, corner2);
        }
        /// <summary>
        /// Each corner is column then row as Int32 values, then the first and onTheRight flags.
        /// </summary>
        Corner ReadCorner() {
            int column = reader.ReadInt32();
            int row = reader.ReadInt32();
            bool first = reader.ReadBoolean();
            bool onTheRight = reader.ReadBoolean();
            return new Corner(column, row, first, onTheRight);
        }
        /// <summary>
        /// Reads count-prefixed pairs of an Int32 sheet id and a static tree, adding them to Trees
        /// under that id. A zero count returns before the restore flag, so that flag is only
        /// present in the stream when at least one tree was written.
        /// </summary>
        void ImportStaticReferencesCollection(StaticReferencesCollection collection) {
            int count = reader.ReadInt32();
            if (count == 0)
                return;
            for (int i = 0; i < count; i++) {
                int sheetId = reader.ReadInt32();
                var tree = ReadStaticReferencesTree();
                collection.Trees.Add(sheetId, tree);
            }
            bool hasEntriesToRestore = reader.ReadBoolean();
            if (!hasEntriesToRestore)
                return;
            // A new restore list is created only when the flag is true. Otherwise EntriesToRestore
            // is left as it was.
            collection.EntriesToRestore = new ValueWithRegionList<ChainPrecedentList>();
            var cnt = reader.ReadInt32();
            for (int i = 0; i < cnt; i++) {
                var rect = ReadRegionBounds();
                // The precedent is converted with `as`, so a value of any other type becomes null
                // rather than throwing.
                var value = ReadIChainPrecedent() as ChainPrecedentList;
                // The intersection flags are stored as a full Int32 and cast to
                // IntersectionCheckResult without any check.
                var flags = (IntersectionCheckResult)reader.ReadInt32();
                var pair = new ValueWithRegion<ChainPrecedentList>(value, rect, flags);
                collection.EntriesToRestore.Add(pair);
            }
        }
        /// <summary>
        /// Follows the same sheet-id-and-tree pattern as the static collections, but with relative
        /// trees and no restore section after them.
        /// </summary>
        void ImportStaticRelativeCollection(StaticRelativeReferencesCollection collection) {
            int count = reader.ReadInt32();
            if (count == 0)
                return;
            for (int i = 0; i < count; i++) {
                int sheetId = reader.ReadInt32();
                var tree = ReadDefinedNameRelativeReferencesTree();
                collection.Trees.Add(sheetId, tree);
            }
        }
        /// <summary>
        /// The volatile collection uses the same per-sheet layout. Its trees are read with
        /// ReadVolatileReferencesTree, and a zero count ends the section.
        /// </summary>
        void ImportVolatileReferencesCollection(VolatileReferencesCollection collection) {
            int count = reader.ReadInt32();
            if (count == 0)
                return;
            for (int i = 0; i < count; i++) {
                int sheetId = reader.ReadInt32();
                var tree = ReadVolatileReferencesTree();
                collection.Trees.Add(sheetId, tree);
            }
        }
        /// <summary>
        /// The shared/array formula collection uses the same per-sheet layout, with a zero count
        /// ending the section immediately.
        /// </summary>
        void ImportSharedAndArrayFormulaReferencesCollection(SharedAndArrayFormulaReferencesCollection collection) {
            int count = reader.ReadInt32();
            if (count == 0)
                return;
            for (int i = 0; i < count; i++) {
                int sheetId = reader.ReadInt32();
                var tree = ReadSharedAndArrayFormulaReferencesTree();
                collection.Trees.Add(sheetId, tree);
            }
        }
        /// <summary>
        /// The tree's Count is read before its root node, and the root is read with a null argument
        /// to ReadRtreeNode.
        /// </summary>
        SharedAndArrayFormulaReferencesTree ReadSharedAndArrayFormulaReferencesTree() {
            var tree = new SharedAndArrayFormulaReferencesTree();
            tree.Count = reader.ReadInt32();
            tree.Root = ReadRtreeNode<ChainPrecedentList>(null);
            return tree;
        }
        #endregion
    }
    #endregion
}
