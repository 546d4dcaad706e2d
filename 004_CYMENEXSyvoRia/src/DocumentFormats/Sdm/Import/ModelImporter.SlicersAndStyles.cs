/*
 * Rebuilds parts of a spreadsheet model from a binary stream by reading fields strictly in the
 * order they were written: reference R-trees, shared strings, slicer caches and slicers, the style
 * sheet, timeline caches and timelines. Any change to the read order here must be matched on the
 * writing side, or every later field is misread. Many objects are paired with an integer host id
 * through RegisterHistoryTarget, so history records can find them later. Cross-references are
 * resolved by index or id into collections that must already be filled, such as sheets, tables,
 * pivot caches, slicer caches and drawing objects. Sections are checked with ReadPartHeader, and
 * every text goes through ReadUnicodeString.
 */
using System;
using System.IO;
using System.Text;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	#region SpreadsheetModelImporter

	public partial class ModelImporter: IHistoryReader {

		#region ReferenceStoreReaders

		/// <summary>
		/// Reads the stored node count and then the whole tree from its root. Count is taken as
		/// written and is not recomputed from the nodes.
		/// </summary>
		VolatileReferencesTree ReadVolatileReferencesTree() {
			VolatileReferencesTree tree = new VolatileReferencesTree();
			tree.Count = reader.ReadInt32();
			tree.Root = ReadRtreeNode(null);
			return tree;
		}
		/// <summary>
		/// Same layout as the volatile tree, but its nodes are read with ReadOffsetRtreeNode, which
		/// also carries minimum column and row indexes.
		/// </summary>
		StaticReferencesTree ReadStaticReferencesTree() {
			StaticReferencesTree tree = new StaticReferencesTree();
			tree.Count = reader.ReadInt32();
			tree.Root = ReadOffsetRtreeNode(null);
			return tree;
		}
		/// <summary>
		/// Same layout as the volatile tree: a count, then a root read by ReadRtreeNode.
		/// </summary>
		DefinedNameRelativeReferencesTree ReadDefinedNameRelativeReferencesTree() {
			DefinedNameRelativeReferencesTree tree = new DefinedNameRelativeReferencesTree();
			tree.Count = reader.ReadInt32();
			tree.Root = ReadRtreeNode(null);
			return tree;
		}
		/// <summary>
		/// Reads one node and its subtree. A false presence flag returns null, and such a null is
		/// still added as a child at the call site. The header is always read in full, even for
		/// leaves: the child count and placeholder flag are consumed but not used when the node is
		/// a leaf.
		/// </summary>
		OffsetNode ReadOffsetRtreeNode(OffsetNode parent) {
			bool hasNode = reader.ReadBoolean();
			if(!hasNode)
				return null;
			bool isLeaf = reader.ReadBoolean();
			int childrenCount = reader.ReadInt32();
			int left = reader.ReadInt32();
			int top = reader.ReadInt32();
			int right = reader.ReadInt32();
			int bottom = reader.ReadInt32();
			int minColumnIndex = reader.ReadInt32();
			int minRowIndex = reader.ReadInt32();
			bool isPlaceholder = reader.ReadBoolean();
			OffsetNode node;
			if(isLeaf) {
				// Because of the as cast, a precedent of another kind leaves this leaf holding a
				// null list.
				ChainPrecedentList list = ReadIChainPrecedent() as ChainPrecedentList;
				node = new OffsetEntry<ChainPrecedentList>(left, top, right, bottom, null, new ColumnRowIndexes(minColumnIndex, minRowIndex), list);
			}
			else {
				node = new OffsetNode(minColumnIndex, minRowIndex, left, top, right, bottom, isPlaceholder, childrenCount);
				// Each child's whole subtree is read before its next sibling. For example, a node
				// with two children, where the first has one child, reads node, child 1,
				// grandchild, child 2.
				for(int i = 0; i < childrenCount; i++)
					node.Children.Add(ReadOffsetRtreeNode(node));
			}
			// The root gets a null parent. Each child receives its parent through the recursive
			// call argument.
			node.Parent = parent;
			return node;
		}
		#endregion
		#region SharedStringTable
		/// <summary>
		/// Checks for a SharedStrings section at version 1 before any item is read.
		/// </summary>
		void ImportSharedStrings() {
			ReadPartHeader("SharedStrings", 1);
			ReadSharedStrings();
		}
		void ReadSharedStrings() {
			SharedStringTable table = model.SharedStringTable;
			// Each item starts with a flag. True means a single plain string. False means a run
			// count followed by that many runs. Items are added in stream order.
			int total = reader.ReadInt32();
			for(int i = 0; i < total; i++) {
				bool isPlainTextItem = reader.ReadBoolean();
				if(isPlainTextItem) {
					PlainTextStringItem plainTextItem = new PlainTextStringItem();
					plainTextItem.Content = ReadUnicodeString();
					table.Add(plainTextItem);
				}
				else {
					FormattedStringItem formattedItem = new FormattedStringItem(model);
					int formattedTextPartCount = reader.ReadInt32();
					for(int j = 0; j < formattedTextPartCount; j++) {
						FormattedStringItemPart part = formattedItem.AddNewFormattedStringItemPart();
						part.HasFontProperties = reader.ReadBoolean();
						// Each run is read as a font-properties flag, then an index, then its
						// text.
						part.SetIndexInitial(reader.ReadInt32());
						part.Content = ReadUnicodeString();
					}
					table.Add(formattedItem);
				}
			}
		}

		#endregion
		#region Spreadsheet specific

		/// <summary>
		/// There is no section header here. One block is read for each sheet, in the order of
		/// model.Sheets, so the sheets must already be present and in the writer's order. Each
		/// block is a collection host id, a count, then the slicers.
		/// </summary>
		void ImportSlicers() {
			for(int i = 0; i < model.Sheets.Count; i++) {
				Worksheet sheet = model.Sheets[i];
				SlicerCollection slicers = sheet.Slicers;
				RegisterHistoryTarget(reader.ReadInt32(), slicers);
				int count = reader.ReadInt32();
				for(int j = 0; j < count; j++) {
					Slicer item = ReadSlicer(sheet);
					sheet.Slicers.AddCore(item);
				}
			}
		}
		/// <summary>
		/// cacheIndex points into model.SlicerCaches, so slicer caches must be imported first.
		/// floatingObjectIndex points into the sheet's drawing objects. If that object is not a
		/// SlicerFloatingObject, the as cast gives null and the back-link on the next lines throws.
		/// </summary>
		Slicer ReadSlicer(Worksheet sheet) {
			int hostId = reader.ReadInt32();
			string name = ReadUnicodeString();
			int cacheIndex = reader.ReadInt32();
			SlicerCache slicerCache = model.SlicerCaches[cacheIndex];
			Slicer slicer = new Slicer(name, slicerCache);
			slicer.Locked = reader.ReadBoolean();
			slicer.ShowCaption = reader.ReadBoolean();
			slicer.StartItem = reader.ReadInt32();
			slicer.RowHeight = reader.ReadInt32();
			slicer.ColumnCount = reader.ReadInt32();
			slicer.OlapLevel = reader.ReadInt32();
			slicer.Caption = ReadUnicodeString();
			slicer.StyleName = ReadUnicodeString();
			int floatingObjectIndex = reader.ReadInt32();
			slicer.FloatingObject = sheet.DrawingObjects[floatingObjectIndex] as SlicerFloatingObject;
			// Links both ways, so the slicer and its drawing object reach each other.
			slicer.FloatingObject.Slicer = slicer;
			RegisterHistoryTarget(hostId, slicer);
			return slicer;
		}
		/// <summary>
		/// Reads the same fields as ReadSlicer, except the cache index and the drawing-object
		/// index. The caller supplies the cache, and no floating object is attached.
		/// </summary>
		Slicer ReadSlicerForHistory(Worksheet sheet, SlicerCache cache) {
			int hostId = reader.ReadInt32();
			string name = ReadUnicodeString();
			Slicer slicer = new Slicer(name, cache);
			slicer.Locked = reader.ReadBoolean();
			slicer.ShowCaption = reader.ReadBoolean();
			slicer.StartItem = reader.ReadInt32();
			slicer.RowHeight = reader.ReadInt32();
			slicer.ColumnCount = reader.ReadInt32();
			slicer.OlapLevel = reader.ReadInt32();
			slicer.Caption = ReadUnicodeString();
			slicer.StyleName = ReadUnicodeString();
			RegisterHistoryTarget(hostId, slicer);
			return slicer;
		}
		/// <summary>
		/// After the header come the collection's host id and the number of caches.
		/// </summary>
		void ImportSlicerCaches() {
			ReadPartHeader("SlicerCache", 1);
			RegisterHistoryTarget(reader.ReadInt32(), model.SlicerCaches);
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				SlicerCache cache = ReadSlicerCache();
				model.SlicerCaches.AddCore(cache);
			}
		}
		/// <summary>
		/// Reads the host id and name, then a flag picks the table or pivot layout. The cache
		/// itself is registered only after its nested parts, which register their own host ids
		/// first.
		/// </summary>
		SlicerCache ReadSlicerCache() {
			int hostId = reader.ReadInt32();
			string name = ReadUnicodeString();
			bool isTableSlicerCache = reader.ReadBoolean();
			SlicerCache cache = null;
			if(isTableSlicerCache)
				cache = ReadTableSlicerCache(name);
			else
				cache = ReadPivotSlicerCache(name);
			RegisterHistoryTarget(hostId, cache);
			return cache;
		}
		/// <summary>
		/// The sheet is found by id, but the table and column are found by position. Both enums are
		/// stored as single bytes.
		/// </summary>
		TableSlicerCache ReadTableSlicerCache(string name) {
			Worksheet sheet = model.Sheets.GetById(reader.ReadInt32());
			Table table = sheet.Tables[reader.ReadInt32()];
			TableColumn tableColumn = table.Columns[reader.ReadInt32()];
			TableSlicerCache cache = new TableSlicerCache(name, tableColumn);
			cache.SortOrder = (SlicerCacheSortOrder)reader.ReadByte();
			cache.CustomListSort = reader.ReadBoolean();
			cache.CrossFilter = (SlicerCacheCrossFilter)reader.ReadByte();
			return cache;
		}
		/// <summary>
		/// The source name comes last in the stream, after the pivot tables and cache data, even
		/// though it is passed to the constructor before them.
		/// </summary>
		PivotSlicerCache ReadPivotSlicerCache(string name) {
			ReferencedPivotTableCollection referencedPivotTables = ReadReferencedPivotTables();
			ISlicerCacheData cacheData = ReadSlicerCacheDataBase();
			string sourceName = ReadUnicodeString();
			return new PivotSlicerCache(name, sourceName, referencedPivotTables, cacheData);
		}
		/// <summary>
		/// Each entry is a sheet id plus the index of a pivot table on that sheet, so pivot tables
		/// must be loaded before slicer or timeline caches.
		/// </summary>
		ReferencedPivotTableCollection ReadReferencedPivotTables() {
			ReferencedPivotTableCollection referencedPivotTables = new ReferencedPivotTableCollection(model);
			RegisterHistoryTarget(reader.ReadInt32(), referencedPivotTables);
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				Worksheet sheet = model.Sheets.GetById(reader.ReadInt32());
				PivotTable pivotTable = sheet.PivotTables[reader.ReadInt32()];
				referencedPivotTables.AddCore(pivotTable);
			}
			return referencedPivotTables;
		}
		/// <summary>
		/// One flag selects the OLAP data layout or the plain item layout.
		/// </summary>
		ISlicerCacheData ReadSlicerCacheDataBase() {
			bool isOlap = reader.ReadBoolean();
			if(isOlap)
				return ReadOlapSlicerCacheData();
			else
				return ReadSlicerCacheData();
		}
		/// <summary>
		/// The pivot cache index points into model.PivotCaches. The data object is registered
		/// before its levels and selections are read.
		/// </summary>
		OlapSlicerCacheData ReadOlapSlicerCacheData() {
			int dataHostId = reader.ReadInt32();
			int pivotCacheIndex = reader.ReadInt32();
			PivotCache pivotCache = model.PivotCaches[pivotCacheIndex];
			OlapSlicerCacheData olapSlicerCacheData = new OlapSlicerCacheData(pivotCache);
			RegisterHistoryTarget(dataHostId, olapSlicerCacheData);
			ReadOlapSlicerCacheLevels(olapSlicerCacheData.Levels);
			ReadOlapSlicerCacheSelections(olapSlicerCacheData.Selections);
			return olapSlicerCacheData;
		}
		void ReadOlapSlicerCacheLevels(OlapSlicerCacheLevels levels) {
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				OlapSlicerCacheLevel level = ReadOlapSlicerCacheLevel();
				levels.Add(level);
			}
		}
		OlapSlicerCacheLevel ReadOlapSlicerCacheLevel() {
			// C# evaluates arguments left to right, so the two strings and then the int are
			// consumed in parameter order. Reordering the arguments would misread the stream.
			OlapSlicerCacheLevel level = new OlapSlicerCacheLevel(ReadUnicodeString(), ReadUnicodeString(), reader.ReadInt32());
			ReadOlapSlicerCacheRanges(level.Ranges);
			// Sort order and cross filter follow the ranges, each as a single byte.
			level.SortOrder = (OlapSlicerCacheSortOrder)reader.ReadByte();
			level.CrossFilter = (SlicerCacheCrossFilter)reader.ReadByte();
			return level;
		}
		void ReadOlapSlicerCacheRanges(OlapSlicerCacheRanges ranges) {
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				OlapSlicerCacheRange range = ReadOlapSlicerCacheRange();
				ranges.Add(range);
			}
		}
		OlapSlicerCacheRange ReadOlapSlicerCacheRange() {
			// Each range is an int followed by its item list.
			OlapSlicerCacheRange range = new OlapSlicerCacheRange(reader.ReadInt32());
			ReadOlapSlicerCacheItems(range.Items);
			return range;
		}
		void ReadOlapSlicerCacheItems(OlapSlicerCacheItemCollection items) {
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				OlapSlicerCacheItem item = ReadOlapSlicerCacheItem();
				items.Add(item);
			}
		}
		OlapSlicerCacheItem ReadOlapSlicerCacheItem() {
			// Two strings are taken in argument order, then the caption and the no-data flag.
			OlapSlicerCacheItem item = new OlapSlicerCacheItem(ReadUnicodeString(), ReadUnicodeString());
			item.Caption = ReadUnicodeString();
			item.NoData = reader.ReadBoolean();
			return item;
		}
		void ReadOlapSlicerCacheSelections(OlapSlicerCacheSelections selections) {
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				OlapSlicerCacheSelection selection = ReadOlapSlicerCacheSelection();
				selections.Add(selection);
			}
		}
		OlapSlicerCacheSelection ReadOlapSlicerCacheSelection() {
			return new OlapSlicerCacheSelection(ReadUnicodeString(), ReadUnicodeString());
		}
		/// <summary>
		/// The items come first, then sort order (one byte), custom-list flag, show-missing flag
		/// and cross filter (one byte).
		/// </summary>
		SlicerCacheData ReadSlicerCacheData() {
			int dataHostId = reader.ReadInt32();
			int pivotCacheIndex = reader.ReadInt32();
			PivotCache pivotCache = model.PivotCaches[pivotCacheIndex];
			SlicerCacheData slicerCacheData = new SlicerCacheData(pivotCache);
			RegisterHistoryTarget(dataHostId, slicerCacheData);
			ReadSlicerCacheItems(slicerCacheData.Items);
			slicerCacheData.SortOrder = (SlicerCacheSortOrder)reader.ReadByte();
			slicerCacheData.CustomListSort = reader.ReadBoolean();
			slicerCacheData.ShowMissing = reader.ReadBoolean();
			slicerCacheData.CrossFilter = (SlicerCacheCrossFilter)reader.ReadByte();
			return slicerCacheData;
		}
		void ReadSlicerCacheItems(SlicerCacheItemCollection items) {
			// The item collection has its own host id ahead of its count.
			RegisterHistoryTarget(reader.ReadInt32(), items);
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				SlicerCacheItem item = ReadSlicerCacheItem();
				items.AddCore(item);
			}
		}
		SlicerCacheItem ReadSlicerCacheItem() {
			int hostId = reader.ReadInt32();
			// The host id comes before the int given to the constructor. The item is registered
			// before its two flags are read.
			SlicerCacheItem sci = new SlicerCacheItem(reader.ReadInt32(), model);
			RegisterHistoryTarget(hostId, sci);
			sci.Selected = reader.ReadBoolean();
			sci.NoData = reader.ReadBoolean();
			return sci;
		}
		#endregion

		#region Style sheet

		/// <summary>
		/// Reads in a fixed order: default cell format index, palette, cell styles, table styles,
		/// slicer styles, timeline styles, then the theme.
		/// </summary>
		void ImportStyleSheet() {
			ReadPartHeader("StyleSheet", 1);
			model.StyleSheet.DefaultCellFormatIndex = reader.ReadInt32();
			ReadPalette();
			ReadCellStyles();
			ReadTableStyles();
			ReadSlicerStyles();
			ReadTimelineStyles();
			ReadOfficeTheme();
		}
		void ReadPalette() {
			Palette palette = model.StyleSheet.Palette;
			bool hasCustomColors = reader.ReadBoolean();
			if(!hasCustomColors)
				return;
			// Only entries 8 through 63 are read, which is 56 colors. Entries below 8 keep their
			// current values. When the flag is false, nothing more is read.
			for(int i = 8; i <= 63; i++) {
				palette[i] = ReadColor();
			}
		}
		/// <summary>
		/// Each style is read as host id, hidden, built-in flag, href, format index and name. A
		/// built-in id and a custom flag follow only when built-in is true or href is greater than
		/// 0. Otherwise the id stays int.MinValue, meaning none.
		/// </summary>
		void ReadCellStyles() {
			CellStyleCollection cellStyles = model.StyleSheet.CellStyles;
			RegisterHistoryTarget(reader.ReadInt32(), cellStyles);
			int total = reader.ReadInt32();
			for(int i = 0; i < total; i++) {
				int hostId = reader.ReadInt32();
				bool hidden = reader.ReadBoolean();
				bool builtIn = reader.ReadBoolean();
				int href = reader.ReadInt32();
				int xfIndex = reader.ReadInt32();
				string name = ReadUnicodeString();
				int builtInId = int.MinValue;
				bool customBuiltIn = false;
				if(builtIn || href > 0) {
					builtInId = reader.ReadInt32();
					customBuiltIn = reader.ReadBoolean();
				}
				// A visible style with built-in id 0 is not added as a new style. Its values
				// overwrite the existing first style, which must be a BuiltInCellStyle. For
				// example, built-in true, id 0, hidden false updates cellStyles[0] in place.
				if(builtInId == 0 && !hidden) {
					BuiltInCellStyle normalStyle = (BuiltInCellStyle)cellStyles[0];
					normalStyle.AssignCellStyleFormatIndex(xfIndex);
					normalStyle.SetCustomBuiltInCore(customBuiltIn);
					normalStyle.AssignStyleIndex(0);
					RegisterHistoryTarget(hostId, normalStyle);
				}
				else {
					// The cast throws if the cached format at xfIndex is not a CellStyleFormat.
					CellStyleFormat format = (CellStyleFormat)model.Cache.CellFormatCache[xfIndex];
					CellStyleBase cellStyle;
					// Outline ids are checked first. Any other real id gives a built-in style.
					// int.MinValue gives a custom style identified by its name. The outline style
					// receives the test builtInId == 1 as a flag.
					if(BuiltInCellStyleCalculator.IsValidateOutlineBuildInId(builtInId))
						cellStyle = new OutlineCellStyle(model, builtInId == 1, href, format) { CustomBuiltIn = customBuiltIn };
					else if(builtInId != int.MinValue) {
						cellStyle = new BuiltInCellStyle(model, builtInId, format);
						((BuiltInCellStyle)cellStyle).SetCustomBuiltInCore(customBuiltIn);
					} else {
						cellStyle = new CustomCellStyle(model, name, format);
					}
					cellStyle.SetHiddenCore(hidden);
					cellStyles.Add(cellStyle);
					RegisterHistoryTarget(hostId, cellStyle);
				}
			}
		}

		/// <summary>
		/// The count is read before the clear. Existing table styles are all removed, so the stream
		/// fully replaces them.
		/// </summary>
		void ReadTableStyles() {
			TableStyleCollection tableStyles = model.StyleSheet.TableStyles;
			RegisterHistoryTarget(reader.ReadInt32(), tableStyles);
			int total = reader.ReadInt32();
			tableStyles.ClearAllCore();
			for(int i = 0; i < total; i++) {
				TableStyle tableStyle = ReadTableStyle();
				tableStyles.AddCore(tableStyle);
			}
		}
		/// <summary>
		/// Reads, in order: an optional count, the name, the table type as an int, the hidden flag,
		/// then exactly 28 format indexes.
		/// </summary>
		TableStyle ReadTableStyle() {
			int hostId = reader.ReadInt32();
			// When the flag is false, a null count is passed to TableStyleName.Create.
			int? count = null;
			bool hasCount = reader.ReadBoolean();
			if(hasCount)
				count = reader.ReadInt32();
			string name = ReadUnicodeString();
			TableStyleElementIndexTableType tableIndexTableType = (TableStyleElementIndexTableType)reader.ReadInt32();
			TableStyleName tempTableStyleName = TableStyleName.Create(count, name);
			TableStyle tableStyle = new TableStyle(model, tempTableStyleName, tableIndexTableType);
			tableStyle.IsHidden = reader.ReadBoolean();
			// The count of 28 is fixed, so the writer must always emit exactly 28 indexes.
			for(int i = 0; i < 28; i++)
				tableStyle.FormatIndexes[i] = reader.ReadInt32();
			RegisterHistoryTarget(hostId, tableStyle);
			return tableStyle;
		}
		/// <summary>
		/// The default style name is read before the collection is cleared. Unlike cell and table
		/// styles, no history host id is read for slicer styles or their collection.
		/// </summary>
		void ReadSlicerStyles() {
			SlicerStyleCollection slicerStyles = model.StyleSheet.SlicerStyles;
			slicerStyles.DefaultSlicerStyleName = ReadUnicodeString();
			slicerStyles.Clear();
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				SlicerStyle slicerStyle = ReadSlicerStyle();
				slicerStyles.Add(slicerStyle);
			}
		}
		SlicerStyle ReadSlicerStyle() {
			SlicerStyle slicerStyle = new SlicerStyle(ReadUnicodeString());
			int elementsCount = reader.ReadInt32();
			for(int i = 0; i < elementsCount; i++) {
				SlicerStyleElement element = ReadSlicerStyleElement();
				slicerStyle.Elements.Add(element);
			}
			return slicerStyle;
		}
		/// <summary>
		/// The element type is one byte, followed by the differential format index.
		/// </summary>
		SlicerStyleElement ReadSlicerStyleElement() {
			SlicerStyleElement element = new SlicerStyleElement();
			element.Type = (SlicerStyleElementType)reader.ReadByte();
			element.DifferentialFormatIndex = reader.ReadInt32();
			return element;
		}
		/// <summary>
		/// Uses the same layout as slicer styles: default name, clear, count, then styles of name
		/// and elements.
		/// </summary>
		void ReadTimelineStyles() {
			TimelineStyleCollection timelineStyles = model.StyleSheet.TimelineStyles;
			timelineStyles.DefaultTimelineStyleName = ReadUnicodeString();
			timelineStyles.Clear();
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				TimelineStyle timelineStyle = ReadTimelineStyle();
				timelineStyles.Add(timelineStyle);
			}
		}
		TimelineStyle ReadTimelineStyle() {
			TimelineStyle timelineStyle = new TimelineStyle(ReadUnicodeString());
			int elementsCount = reader.ReadInt32();
			for(int i = 0; i < elementsCount; i++) {
				TimelineStyleElement element = ReadTimelineStyleElement();
				timelineStyle.Elements.Add(element);
			}
			return timelineStyle;
		}
		TimelineStyleElement ReadTimelineStyleElement() {
			TimelineStyleElement element = new TimelineStyleElement();
			element.Type = (TimelineStyleElementType)reader.ReadByte();
			element.DifferentialFormatIndex = reader.ReadInt32();
			return element;
		}
		/// <summary>
		/// A length of 0 means no theme bytes were written, so the built-in Office preset theme is
		/// used. Any other length is read as raw bytes and imported into the model by
		/// XlsThemeImporter. A negative length makes ReadBytes throw.
		/// </summary>
		void ReadOfficeTheme() {
			int length = reader.ReadInt32();
			if(length == 0) {
				model.OfficeTheme = OfficeThemeBuilder<CYMENEX.Spreadsheet.DocumentFormat>.CreateTheme(OfficeThemePreset.Office);
				return;
			}
			byte[] themeBytes = reader.ReadBytes(length);
			using(MemoryStream stream = new MemoryStream(themeBytes)) {
				XlsThemeImporter themeImporter = new XlsThemeImporter(model);
				themeImporter.Import(stream);
			}
		}
		#endregion

		#region Timeline
		/// <summary>
		/// Mirrors ImportSlicers: there is no header, one block is read per sheet in sheet order,
		/// and timeline caches must already be loaded.
		/// </summary>
		void ImportTimelines() {
			for(int i = 0; i < model.Sheets.Count; i++) {
				Worksheet sheet = model.Sheets[i];
				TimelineCollection timelines = sheet.Timelines;
				RegisterHistoryTarget(reader.ReadInt32(), timelines);
				int count = reader.ReadInt32();
				for(int j = 0; j < count; j++) {
					Timeline item = ReadTimeline(sheet);
					sheet.Timelines.AddCore(item);
				}
			}
		}
		/// <summary>
		/// cacheIndex points into model.TimelineCaches. ScrollPosition is stored as a double. The
		/// drawing object found at floatingObjectIndex is linked both ways, and the linking throws
		/// if that object is not a TimelineFloatingObject.
		/// </summary>
		Timeline ReadTimeline(Worksheet sheet) {
			int hostId = reader.ReadInt32();
			string name = ReadUnicodeString();
			int cacheIndex = reader.ReadInt32();
			TimelineCache cache = model.TimelineCaches[cacheIndex];
			Timeline timeline = new Timeline(name, cache);
			timeline.ShowHorizontalScrollbar = reader.ReadBoolean();
			timeline.ShowTimeLevel = reader.ReadBoolean();
			timeline.ShowHeader = reader.ReadBoolean();
			timeline.ShowSelectionLabel = reader.ReadBoolean();
			timeline.Level = (TimelineLevel)reader.ReadInt32();
			timeline.SelectionLevel = (TimelineLevel)reader.ReadInt32();
			timeline.ScrollPosition = reader.ReadDouble();
			timeline.Caption = ReadUnicodeString();
			timeline.StyleName = ReadUnicodeString();
			int floatingObjectIndex = reader.ReadInt32();
			timeline.FloatingObject = sheet.DrawingObjects[floatingObjectIndex] as TimelineFloatingObject;
			timeline.FloatingObject.Timeline = timeline;
			RegisterHistoryTarget(hostId, timeline);
			return timeline;
		}
		/// <summary>
		/// Reads the same fields as ReadTimeline, minus the cache index and the drawing object. The
		/// caller supplies the cache.
		/// </summary>
		Timeline ReadTimelineForHistory(Worksheet sheet, TimelineCache cache) {
			int hostId = reader.ReadInt32();
			string name = ReadUnicodeString();
			Timeline timeline = new Timeline(name, cache);
			timeline.ShowHorizontalScrollbar = reader.ReadBoolean();
			timeline.ShowTimeLevel = reader.ReadBoolean();
			timeline.ShowHeader = reader.ReadBoolean();
			timeline.ShowSelectionLabel = reader.ReadBoolean();
			timeline.Level = (TimelineLevel)reader.ReadInt32();
			timeline.SelectionLevel = (TimelineLevel)reader.ReadInt32();
			timeline.ScrollPosition = reader.ReadDouble();
			timeline.Caption = ReadUnicodeString();
			timeline.StyleName = ReadUnicodeString();
			RegisterHistoryTarget(hostId, timeline);
			return timeline;
		}
		/// <summary>
		/// After the header come the collection's host id and the number of caches.
		/// </summary>
		void ImportTimelineCaches() {
			ReadPartHeader("TimelineCache", 1);
			RegisterHistoryTarget(reader.ReadInt32(), model.TimelineCaches);
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				TimelineCache cache = ReadTimelineCache();
				model.TimelineCaches.AddCore(cache);
			}
		}
		/// <summary>
		/// Reads host id, name, referenced pivot tables, state, an optional filter and the source
		/// name. The filter reader is given the workbook taken from the state just read.
		/// </summary>
		TimelineCache ReadTimelineCache() {
			int hostId = reader.ReadInt32();
			string name = ReadUnicodeString();
			ReferencedPivotTableCollection referencedPivotTables = ReadReferencedPivotTables();
			TimelineState state = ReadTimelineState();
			TimelinePivotFilter filter = ReadTimelinePivotFilter(state.Workbook);
			string sourceName = ReadUnicodeString();
			TimelineCache cache = new TimelineCache(name, sourceName, referencedPivotTables) { Filter = filter, State = state };
			RegisterHistoryTarget(hostId, cache);
			return cache;
		}
		/// <summary>
		/// The filter type goes in as a raw int through SetFilterTypeCore. Bounds and selection
		/// follow, each optional and so possibly null.
		/// </summary>
		TimelineState ReadTimelineState() {
			int hostId = reader.ReadInt32();
			int pivotCacheIndex = reader.ReadInt32();
			PivotCache pivotCache = model.PivotCaches[pivotCacheIndex];
			TimelineState state = new TimelineState(pivotCache);
			state.MinimalRefreshVersion = reader.ReadInt32();
			state.LastRefreshVersion = reader.ReadInt32();
			state.SingleRangeFilterState = reader.ReadBoolean();
			state.SetFilterTypeCore(reader.ReadInt32());
			state.Bounds = ReadTimelineRange();
			state.Selection = ReadTimelineRange();
			RegisterHistoryTarget(hostId, state);
			return state;
		}
		/// <summary>
		/// A presence flag comes first, and the host id is present only when the flag is true. The
		/// auto filter is created here and then filled by ReadPivotAutoFilter.
		/// </summary>
		TimelinePivotFilter ReadTimelinePivotFilter(DocumentModel workbook) {
			bool hasFilter = reader.ReadBoolean();
			if(!hasFilter)
				return null;
			int hostId = reader.ReadInt32();
			TimelinePivotFilter filter = new TimelinePivotFilter();
			filter.Name = ReadUnicodeString();
			filter.Description = ReadUnicodeString();
			bool hasAutoFilter = reader.ReadBoolean();
			if(hasAutoFilter) {
				filter.AutoFilter = new PivotAutoFilter(workbook);
				ReadPivotAutoFilter(filter.AutoFilter, workbook);
			}
			filter.UseWholeDay = reader.ReadBoolean();
			filter.FieldIndex = reader.ReadInt32();
			filter.FilterId = reader.ReadInt32();
			RegisterHistoryTarget(hostId, filter);
			return filter;
		}
		/// <summary>
		/// A presence flag comes first. If it is set, a host id and start and end dates follow,
		/// both as doubles.
		/// </summary>
		TimelineRange ReadTimelineRange() {
			bool hasRange = reader.ReadBoolean();
			if(!hasRange)
				return null;
			int hostId = reader.ReadInt32();
			TimelineRange range = new TimelineRange();
			range.StartDate = reader.ReadDouble();
			range.EndDate = reader.ReadDouble();
			RegisterHistoryTarget(hostId, range);
			return range;
		}
		#endregion

		/// <summary>
		/// The stream must begin with the ASCII signature bytes, read as many bytes as the expected
		/// text has characters, followed by a version equal to exactly 1.
		/// </summary>
		void ReadSignature() {
			byte[] signatureBytes = reader.ReadBytes("SpreadsheetDocumentModel".Length);
			string signature = Encoding.ASCII.GetString(signatureBytes);
			if(signature != "SpreadsheetDocumentModel")
				throw new InvalidDataException("Wrong stream format!");
			int version = reader.ReadInt32();
			if(version != 1)
				throw new InvalidDataException("Wrong stream version!");
		}
		/// <summary>
		/// Unlike ReadSignature, this accepts any version from 1 up to expectedVersion and returns
		/// it. For example, with expected 1, a stored 0 or 2 throws. The callers in this file pass
		/// 1 and ignore the result.
		/// </summary>
		int ReadPartHeader(string expectedSignature, int expectedVersion) {
			byte[] signatureBytes = reader.ReadBytes(expectedSignature.Length);
			string signature = Encoding.ASCII.GetString(signatureBytes);
			if(signature != expectedSignature)
				throw new InvalidDataException(string.Format("Wrong stream format! ({0})", expectedSignature));
			int actualVersion = reader.ReadInt32();
			if(actualVersion < 1 || actualVersion > expectedVersion)
				throw new InvalidDataException(string.Format("Wrong stream version! ({0})", expectedSignature));
			return actualVersion;
		}
		/// <summary>
		/// Guarantees the model has at least one sheet by adding a selected blank worksheet when it
		/// has none.
		/// </summary>
		void CheckEmptyContent() {
			if(model.Sheets.Count == 0) {
				Worksheet ws = new Worksheet(model);
				ws.IsSelected = true;
				model.Sheets.Add(ws);
			}
		}
		/// <summary>
		/// The length is a byte count of UTF-16 data, not a character count, so "ab" is stored as
		/// 4. A negative length returns null and zero returns an empty string, which lets the
		/// stream tell null and empty apart.
		/// </summary>
		string ReadUnicodeString() {
			int length = reader.ReadInt32();
			if(length > 0) {
				byte[] bytes = reader.ReadBytes(length);
				return Encoding.Unicode.GetString(bytes);
			}
			return length < 0 ? null : String.Empty;
		}
	}
	#endregion
}
