/*
 * Reads and writes the records that fill a slicer cache's data, from either an OLAP source or a
 * pivot cache item list. The commands that change the model write into
 * contentBuilder.CurrentSlicerCacheInfo, which the enclosing definition record sets up. The OLAP
 * branch sets an OlapSlicerCacheData and then appends levels. Each range record attaches to the
 * last level added, and each item attaches to the last range of that level, so records must arrive
 * in nesting order. Selections go into the same OLAP data. The other branch builds a
 * SlicerCacheData from a pivot cache, and the items record fills its collection while reading.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Import.Xlsb;
	using CYMENEX.Data;
	using CYMENEX.Office.Utils;
	using CYMENEX.Office.Off2007.DrawingML;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Services;

	/// <summary>
	/// Opens the OLAP part of a slicer cache. Its only payload is a four-byte pivot cache id.
	/// </summary>
	public class XlsbBeginSlicerOlapImplementationCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.BeginSlicerCacheLevelsData, typeof(XlsbBeginSlicerCacheLevelsDataCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.BeginSlicerCacheSelections, typeof(XlsbBeginSlicerCacheSelectionsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndSlicerOlapImplementation, typeof(XlsbEndCommand)));
			return factory;
		}

		public int PivotCacheId { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			PivotCacheId = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(PivotCacheId);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// The id must already be registered in the importer's pivot cache table. The new OLAP
			// data replaces any data already on the current info, and later level and selection
			// records cast Data back to OlapSlicerCacheData.
			PivotCache cache = contentBuilder.Importer.PivotCacheIdsTable[PivotCacheId];
			contentBuilder.CurrentSlicerCacheInfo.Data = new OlapSlicerCacheData(cache);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	public class XlsbBeginSlicerCacheLevelsDataCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.SlicerCacheLevelData, typeof(XlsbSlicerCacheLevelDataCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndSlicerCacheLevelsData, typeof(XlsbEndCommand)));
			return factory;
		}

		/// <summary>
		/// Used only by WriteCore. The level records that follow are read on their own, not counted
		/// against this value.
		/// </summary>
		public int LevelsCount { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			LevelsCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(LevelsCount);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	/// <summary>
	/// One OLAP level: a member count, a flag byte, a unique name and a source caption, followed by
	/// nested range records.
	/// </summary>
	public class XlsbSlicerCacheLevelDataCommand : XlsbBeginCommand {
		readonly XLWideString uniqueName = new XLWideString();
		readonly XLNullableWideString sourceCaption = new XLNullableWideString();

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.BeginSlicerCacheRanges, typeof(XlsbSlicerCacheRanges)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndSlicerCacheLevelData, typeof(XlsbEndCommand)));
			return factory;
		}

		public int MembersCount { get; set; }
		public OlapSlicerCacheSortOrder SortOrder { get; set; }
		public SlicerCacheCrossFilter CrossFilter { get; set; }
		public string UniqueName { get { return uniqueName == null ? null : uniqueName.Value; } set { uniqueName.Value = value; } }
		public string SourceCaption { get { return sourceCaption == null ? null : sourceCaption.Value; } set { sourceCaption.Value = value; } }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			MembersCount = reader.ReadInt32();

			// Bits 0-1 give the sort order and bits 2-3 give the cross filter. For example, 0x09
			// yields sort order 1 and cross filter 2.
			byte flags = reader.ReadByte();
			SortOrder = (OlapSlicerCacheSortOrder)(flags & 0x03);
			CrossFilter = (SlicerCacheCrossFilter)((flags & 0x0c) >> 2);

			uniqueName.Read(reader);
			sourceCaption.Read(reader);
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// The level is appended to the OLAP data's level list. Later range and item records
			// find it as the last entry.
			OlapSlicerCacheLevel level = new OlapSlicerCacheLevel(UniqueName, SourceCaption, MembersCount) { SortOrder = SortOrder, CrossFilter = CrossFilter };
			(contentBuilder.CurrentSlicerCacheInfo.Data as OlapSlicerCacheData).Levels.Add(level);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(MembersCount);

			byte flags = 0;
			flags |= (byte)SortOrder;
			// Reverses the read masks: sort order fills bits 0-1 and cross filter is shifted into
			// bits 2-3.
			flags |= (byte)(((byte)CrossFilter) << 2);
			writer.Write(flags);

			uniqueName.Write(writer);
			sourceCaption.Write(writer);
		}
		protected override int GetSize() {
			return 4 + 1 + uniqueName.Size + sourceCaption.Size;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	/// <summary>
	/// Groups the range records of the current level. It has no payload of its own.
	/// </summary>
	public class XlsbSlicerCacheRanges : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.BeginSlicerCacheRange, typeof(XlsbSlicerCacheRange)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndSlicerCacheRanges, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	public class XlsbSlicerCacheRange : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.SlicerCacheOlapItem, typeof(XlsbSlicerCacheOlapItemCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndSlicerCacheRange, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}

		public int Index { get; set; }
		public int ItemsCount { get; set; }

		/// <summary>
		/// Index and ItemsCount are four bytes each, which matches the GetSize of 8.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Index = reader.ReadInt32();
			ItemsCount = reader.ReadInt32();
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			OlapSlicerCacheRange range = new OlapSlicerCacheRange(Index);
			OlapSlicerCacheLevels levels = (contentBuilder.CurrentSlicerCacheInfo.Data as OlapSlicerCacheData).Levels;
			// Uses the most recently added level, so a range record only makes sense after its
			// level record.
			OlapSlicerCacheLevel currentLevel = levels[levels.Count - 1];
			OlapSlicerCacheRanges currentRanges = currentLevel.Ranges;
			currentRanges.Add(range);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Index);
			writer.Write(ItemsCount);
		}
		protected override int GetSize() {
			return 8;
		}
	}

	/// <summary>
	/// One OLAP slicer item: a flag byte, its name, its caption, and a list of hierarchy strings
	/// led by the parent name.
	/// </summary>
	public class XlsbSlicerCacheOlapItemCommand : XlsbSlicerCacheOlapHierarchyBaseCommand {
		readonly XLWideString title = new XLWideString();

		public bool NoData { get; set; }
		public string Title { get { return title == null ? null : title.Value; } set { title.Value = value; } }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			byte flags = reader.ReadByte();
			// Bit 0 is NoData, and bits 1-7 hold the number of hierarchy strings that follow. For
			// example, 0x07 gives NoData true and a count of 3, read as a parent name plus two
			// members.
			NoData = (flags & 0x01) > 0;
			int visibleInParentsCount = (flags & 0xFE) >> 1;

			ReadName(reader);
			title.Read(reader);
			ReadOlapHierarchyMembers(reader, visibleInParentsCount);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			OlapSlicerCacheItem item = new OlapSlicerCacheItem(Name, ParentName) { Caption = Title, NoData = NoData, Members = new List<string>(Members) };
			OlapSlicerCacheLevels levels = (contentBuilder.CurrentSlicerCacheInfo.Data as OlapSlicerCacheData).Levels;
			OlapSlicerCacheLevel currentLevel = levels[levels.Count - 1];
			OlapSlicerCacheRanges ranges = currentLevel.Ranges;
			// Appends to the last range of the last level, so items must follow their range and
			// level records.
			OlapSlicerCacheRange currentRange = ranges[ranges.Count - 1];
			currentRange.Items.Add(item);
		}
		protected override void WriteCore(BinaryWriter writer) {
			byte flags = 0;
			if(NoData)
				flags |= 1;
			// GetParentsCount counts the parent name plus the members. Shifting it left by one
			// puts it back into bits 1-7, beside NoData.
			flags |= (byte)(GetParentsCount() << 1);
			writer.Write(flags);

			WriteName(writer);
			title.Write(writer);
			WriteOlapHierarchyMembers(writer);
		}
		protected override int GetSize() {
			// GetMembersSize already covers the name, the parent and the members. The extra byte
			// is the flag byte.
			return GetMembersSize() + 1 + title.Size;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}


	/// <summary>
	/// Opens the list of OLAP selections. The four-byte count is kept for writing.
	/// </summary>
	public class XlsbBeginSlicerCacheSelectionsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.SlicerCacheSelection, typeof(XlsbSlicerCacheSelectionCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndSlicerCacheSelections, typeof(XlsbEndCommand)));
			return factory;
		}

		public int SelectionsCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			SelectionsCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(SelectionsCount);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	public class XlsbSlicerCacheSelectionCommand : XlsbSlicerCacheOlapHierarchyBaseCommand {
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Unlike in the item record, the hierarchy string count here is a full four-byte
			// integer rather than bits packed into a flag byte.
			int visibleParentsCount = reader.ReadInt32();

			ReadName(reader);
			ReadOlapHierarchyMembers(reader, visibleParentsCount);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(GetParentsCount());

			WriteName(writer);
			WriteOlapHierarchyMembers(writer);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// Members is copied into a new list, so the model does not share the command's list.
			OlapSlicerCacheSelection item = new OlapSlicerCacheSelection(Name, ParentName) { Members = new List<string>(Members) };
			(contentBuilder.CurrentSlicerCacheInfo.Data as OlapSlicerCacheData).Selections.Add(item);
		}
		protected override int GetSize() {
			return GetMembersSize() + 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	/// <summary>
	/// Shared reading and writing of a name followed by a hierarchy list. In that list the first
	/// string is the parent name and the rest are members.
	/// </summary>
	public abstract class XlsbSlicerCacheOlapHierarchyBaseCommand : XlsbCommandBase {
		readonly XLWideString name = new XLWideString();

		public string Name { get { return name == null ? null : name.Value; } set { name.Value = value; } }
		public List<string> Members { get; set; }
		public string ParentName { get; set; }

		protected void ReadName(XlReader reader) {
			name.Read(reader);
		}
		/// <summary>
		/// parentsCount includes the parent. With 3, the first string becomes ParentName and the
		/// next two go into Members. With 0 or less, Members stays empty and ParentName keeps its
		/// previous value.
		/// </summary>
		protected void ReadOlapHierarchyMembers(XlReader reader, int parentsCount) {
			XLWideString memberName;
			Members = new List<string>();
			if(parentsCount > 0) {
				memberName = XLWideString.FromStream(reader);
				ParentName = memberName.Value;
				// One wide string object is reused for each member, and only its Value is stored.
				for(int i = 1; i < parentsCount; i++) {
					memberName.Read(reader);
					Members.Add(memberName.Value);
				}
			}
		}
		protected void WriteName(BinaryWriter writer) {
			name.Write(writer);
		}
		protected void WriteOlapHierarchyMembers(BinaryWriter writer) {
			XLWideString memberName = new XLWideString();
			// An empty or null ParentName writes nothing here, and GetParentsCount leaves it out
			// of the count too, which keeps the written count in step with the strings.
			if(!String.IsNullOrEmpty(ParentName)) {
				memberName.Value = ParentName;
				memberName.Write(writer);
			}
			foreach(string member in Members) {
				memberName.Value = member;
				memberName.Write(writer);
			}
		}

		protected int GetParentsCount() {
			int result = Members.Count;
			if(!String.IsNullOrEmpty(ParentName))
				result++;
			return result;
		}
		/// <summary>
		/// Follows the write order: the name, then the parent if present, then each member, each
		/// measured by its encoded wide string size.
		/// </summary>
		protected int GetMembersSize() {
			int size = this.name.Size;
			XLWideString memberName = new XLWideString();
			if(!String.IsNullOrEmpty(ParentName)) {
				memberName.Value = ParentName;
				size += memberName.Size;
			}
			foreach(string member in Members) {
				memberName.Value = member;
				size += memberName.Size;
			}
			return size;
		}
	}

	/// <summary>
	/// Opens the non-OLAP item list: four skipped bytes, a pivot cache id and a flag byte, nine
	/// bytes in all.
	/// </summary>
	public class XlsbSlicerCacheItemsBeginCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.SlicerCacheItems, typeof(XlsbSlicerCacheItemsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndSlicerCacheItems, typeof(XlsbEndCommand)));
			return factory;
		}

		public int PivotCacheId { get; set; }
		public SlicerCacheSortOrder SortOrder { get; set; }
		public SlicerCacheCrossFilter CrossFilter { get; set; }
		public bool CustomListSort { get; set; }
		public bool ShowAllItems { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			PivotCacheId = reader.ReadInt32();
			byte flag = reader.ReadByte();
			// Bits 0-1 store the sort order one higher than the enum value, so 1 maps to 0 and 2
			// maps to 1. Bits 2-3 give the cross filter, bit 4 custom list sort and bit 5 show all
			// items.
			SortOrder = (SlicerCacheSortOrder)((flag & 0x03) - 1);
			CrossFilter = (SlicerCacheCrossFilter)((flag & 0x0C) >> 2);
			CustomListSort = (flag & 0x10) > 0;
			ShowAllItems = (flag & 0x20) > 0;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((int)0);
			writer.Write(PivotCacheId);
			byte flag = 0;
			// Adds back the one subtracted on read. For example, enum value 1 with cross filter 1
			// and ShowAllItems gives 0x02 | 0x04 | 0x20 = 0x26.
			flag |= (byte)(((int)SortOrder) + 1);
			flag |= (byte)(((byte)CrossFilter) << 2);
			if(CustomListSort)
				flag |= 0x10;
			if(ShowAllItems)
				flag |= 0x20;
			writer.Write(flag);
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotCache pivotCache = contentBuilder.Importer.PivotCacheIdsTable[PivotCacheId];
			// ShowAllItems is stored as the model's ShowMissing setting. The id must already be in
			// the importer's pivot cache table.
			SlicerCacheData currentData = new SlicerCacheData(pivotCache) {
				SortOrder = SortOrder,
				CustomListSort = CustomListSort,
				ShowMissing = ShowAllItems,
				CrossFilter = CrossFilter
			};
			contentBuilder.CurrentSlicerCacheInfo.Data = contentBuilder.CurrentSlicerCacheInfo.Data = currentData;
		}
		protected override int GetSize() {
			return 9;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	/// <summary>
	/// Holds per-item selection state as a count followed by five bytes per item.
	/// </summary>
	public class XlsbSlicerCacheItemsCommand : XlsbCommandBase {
		public SlicerCacheItemCollection SlicerCacheItems { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Expects the enclosing items-begin record to have set a SlicerCacheData. Items are
			// added while reading rather than in Initialize.
			SlicerCacheData data = contentBuilder.CurrentSlicerCacheInfo.Data as SlicerCacheData;
			int itemsCount = reader.ReadInt32();
			for(int i = 0; i < itemsCount; i++) {
				int itemIndex = reader.ReadInt32();
				// Bit 0 marks the item as selected and bit 1 marks it as having no data. The item
				// index is stored as read.
				byte flags = reader.ReadByte();
				SlicerCacheItem item = new SlicerCacheItem(itemIndex, contentBuilder.DocumentModel);
				item.SetSelectedCore((flags & 0x01) > 0);
				item.SetNoDataCore((flags & 0x02) > 0);
				data.Items.AddCore(item);
			}
			// Keeps a reference to the data's collection, so WriteCore writes that same set.
			SlicerCacheItems = data.Items;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(SlicerCacheItems.Count);
			foreach(SlicerCacheItem item in SlicerCacheItems) {
				writer.Write(item.ItemIndex);
				byte flags = 0;
				if(item.Selected)
					flags |= 0x01;
				if(item.NoData)
					flags |= 0x02;
				writer.Write(flags);
			}
		}
		protected override int GetSize() {
			// Four bytes for the count, plus four for the index and one flag byte per item. Three
			// items take 19 bytes.
			return 4 + 5 * SlicerCacheItems.Count;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
