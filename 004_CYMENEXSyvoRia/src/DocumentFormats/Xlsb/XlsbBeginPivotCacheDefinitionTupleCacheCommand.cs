// ReSharper disable once CheckNamespace

#region Using Directives

using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.Commands;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	/// <summary>
	/// Opens the tuple cache block. Initialize gives the current pivot cache a new PivotTupleCache.
	/// The item commands below add their entries to it, so this must run before them. Four
	/// sub-blocks may nest inside, plus the end record.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionTupleCacheCommand : XlsbBeginCommand {

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleCacheServerFormats, typeof(XlsbBeginTupleCacheServerFormatsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleCacheQueries, typeof(XlsbBeginTupleCacheQueriesCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleCacheSets, typeof(XlsbBeginTupleCacheSetsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleCacheEntries, typeof(XlsbBeginTupleCacheEntriesCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndSxTupleCache, typeof(XlsbEndCommand)));
			return factory;
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.TupleCache = new PivotTupleCache();
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	/// <summary>
	/// Gathers the member records of one tuple cache entry into one PivotTupleCollection held in
	/// CurrentTuple.
	/// </summary>
	public class XlsbBeginTupleCacheEntryMembersCommand : XlsbBeginCommand {
		#region Fields
		int count;
		#endregion

		#region Properties
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtSXCacheMember, typeof(XlsbBeginTupleCacheEntryMemberCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndSxTupleCacheEntry, typeof(XlsbEndCommand)));
			return factory;
		}
		public int Count { get { return count; } set { count = value; } }
		#endregion

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Count = reader.ReadInt32();
		}
		/// <summary>
		/// A new collection is created only when CurrentTuple is null. If a collection is already
		/// pending, it is reused and further members are added to it.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			if (contentBuilder.CurrentTuple == null) {
				PivotTupleCollection tuple = new PivotTupleCollection();
				contentBuilder.CurrentTuple = tuple;
			}
		}
		/// <summary>
		/// Attaches the collected members to CurrentTuples, the Tuples list of the item record that
		/// set it most recently. If CurrentTuples is null, the collection is dropped. CurrentTuple
		/// is always cleared, so the next block starts a fresh collection.
		/// </summary>
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			if (contentBuilder.CurrentTuples != null)
				contentBuilder.CurrentTuples.Add(contentBuilder.CurrentTuple);
			contentBuilder.CurrentTuple = null;
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	/// <summary>
	/// One tuple member: a type byte followed by two ints, 9 bytes in all.
	/// </summary>
	public class XlsbBeginTupleCacheEntryMemberCommand : XlsbBeginCommand {

		#region Properties
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndSxCacheMember, typeof(XlsbEndCommand)));
			return factory;
		}
		public bool IsCacheItem { get; set; }
		public int Index { get; set; }
		public int ItemIndex { get; set; }
		#endregion

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only a type byte of exactly 1 marks a cache item. Every other value is treated as a
			// hierarchy reference.
			IsCacheItem = reader.ReadByte() == 1;
			Index = reader.ReadInt32();
			ItemIndex = reader.ReadInt32();
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotTuple tuple = new PivotTuple();
			tuple.ItemIndex = ItemIndex;
			// The same Index value goes to FieldIndex for cache items and to HierarchyIndex
			// otherwise.
			if (IsCacheItem)
				tuple.FieldIndex = Index;
			else
				tuple.HierarchyIndex = Index;

			// Requires CurrentTuple to be set, which the Initialize of the enclosing entry members
			// block does.
			contentBuilder.CurrentTuple.Add(tuple);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			// A false IsCacheItem is written as type byte 2.
			writer.Write((byte)(IsCacheItem ? 1 : 2));
			writer.Write(Index);
			writer.Write(ItemIndex);
		}
		protected override int GetSize() {
			return 9;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	/// <summary>
	/// Entries block. It contains entry members blocks and four kinds of item records: string,
	/// error, number and missing. Count is only read and written back.
	/// </summary>
	public class XlsbBeginTupleCacheEntriesCommand : XlsbBeginCommand {
		#region Fields
		int count;
		#endregion

		#region Properties
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleCacheEntryMembers, typeof(XlsbBeginTupleCacheEntryMembersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtSXCacheItemString, typeof(XlsbTupleCacheItemStringCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtSXCacheItemError, typeof(XlsbTupleCacheItemErrorCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtSXCacheItemNumber, typeof(XlsbTupleCacheItemNumberCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtSXCacheItemNil, typeof(XlsbTupleCacheItemMissingCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndSxTupleCacheEntries, typeof(XlsbEndCommand)));
			return factory;
		}
		public int Count { get { return count; } set { count = value; } }
		#endregion

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Count = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	/// <summary>
	/// Builds the value record through the base CreateValue and copies any additional properties
	/// onto it. It then points CurrentTuples at the record's Tuples list, so a following entry
	/// members block attaches there. Finally it adds the record to the tuple cache, which the tuple
	/// cache begin record must already have created.
	/// </summary>
	public class XlsbTupleCacheItemMissingCommand : XlsbPivotCacheDefinitionItemMissingCommand {
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			var record = CreateValue();
			if (HasAdditionalProperties())
				ExportAdditionalProperties(record);
			contentBuilder.CurrentTuples = record.Tuples;
			contentBuilder.CurrentPivotCacheInfo.TupleCache.Entries.Add(record);
		}
	}

	/// <summary>
	/// Same flow as the missing item command, for number items.
	/// </summary>
	public class XlsbTupleCacheItemNumberCommand : XlsbPivotCacheDefinitionItemNumberCommand {
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			var record = CreateValue();
			if (HasAdditionalProperties())
				ExportAdditionalProperties(record);
			contentBuilder.CurrentTuples = record.Tuples;
			contentBuilder.CurrentPivotCacheInfo.TupleCache.Entries.Add(record);
		}
	}

	/// <summary>
	/// Same flow as the missing item command, for error items.
	/// </summary>
	public class XlsbTupleCacheItemErrorCommand : XlsbPivotCacheDefinitionItemErrorCommand {
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			var record = CreateValue();
			if (HasAdditionalProperties())
				ExportAdditionalProperties(record);
			contentBuilder.CurrentTuples = record.Tuples;
			contentBuilder.CurrentPivotCacheInfo.TupleCache.Entries.Add(record);
		}
	}

	/// <summary>
	/// Same flow as the missing item command, for string items.
	/// </summary>
	public class XlsbTupleCacheItemStringCommand : XlsbPivotCacheDefinitionItemStringCommand {
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			var record = CreateValue();
			if (HasAdditionalProperties())
				ExportAdditionalProperties(record);
			contentBuilder.CurrentTuples = record.Tuples;
			contentBuilder.CurrentPivotCacheInfo.TupleCache.Entries.Add(record);
		}
	}

	/// <summary>
	/// Sets block. It only carries a count and accepts tuple cache set blocks and the end record.
	/// </summary>
	public class XlsbBeginTupleCacheSetsCommand : XlsbBeginCommand {
		#region Fields
		int count;
		#endregion

		#region Properties
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleCacheSet, typeof(XlsbBeginTupleCacheSetCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndSxTupleCacheSets, typeof(XlsbEndCommand)));
			return factory;
		}
		public int Count { get { return count; } set { count = value; } }
		#endregion

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Count = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
