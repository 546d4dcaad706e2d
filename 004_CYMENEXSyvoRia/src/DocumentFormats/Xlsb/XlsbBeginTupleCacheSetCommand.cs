/*
 * Reads one tuple cache set: count, maximum rank and sort-order code as 32-bit integers, then a
 * flag byte and an MDX string, for 13 bytes plus the string. Initialize adds a PivotTupleCacheSet
 * to the tuple cache and stores its Tuples and SortByTuple on the builder. Member records (231)
 * and a sort-by record (646) may then follow until the end record (242).
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System;
	using System.IO;
	using System.Linq;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.DocumentView.Utils;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;
	using CYMENEX.Office.Utils.Utils;

	public class XlsbBeginTupleCacheSetCommand : XlsbBeginCommand {
		readonly XLWideString mdx = new XLWideString();

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(646, typeof(XlsbBeginTupleCacheMembersSortByCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(231, typeof(XlsbBeginTupleCacheEntryMembersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(242, typeof(XlsbEndCommand)));
			return factory;
		}

		public int Count { get; set; }
		public int RankMax { get; set; }
		public PivotTupleCacheSetSortOrder SortOrder { get; set; }
		public bool QueryFailed { get; set; }
		public bool LoadSortTuple { get; set; }
		public string Mdx {
			get { return this.mdx.Value; }
			set { this.mdx.Value = value; }
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Count = reader.ReadInt32();
			this.RankMax = reader.ReadInt32();
			this.SortOrder = GetSortOrder(reader.ReadInt32());
			// Only bit 0x1 of the flag byte is read, as QueryFailed.
			this.QueryFailed = ((reader.ReadByte() & 1) != 0);
			this.mdx.Read(reader);
		}

		/// <summary>
		/// Maps codes 0 to 6 onto the sort orders. Any other code, such as 7 or -1, falls back to
		/// None instead of failing.
		/// </summary>
		PivotTupleCacheSetSortOrder GetSortOrder(int code) {
			switch (code) {
				case 0:
				return PivotTupleCacheSetSortOrder.None;
				case 1:
				return PivotTupleCacheSetSortOrder.Ascending;
				case 2:
				return PivotTupleCacheSetSortOrder.Descending;
				case 3:
				return PivotTupleCacheSetSortOrder.AscendingAlphabetic;
				case 4:
				return PivotTupleCacheSetSortOrder.DescendingAlphabetic;
				case 5:
				return PivotTupleCacheSetSortOrder.AscendingNatural;
				case 6:
				return PivotTupleCacheSetSortOrder.DescendingNatural;
				default:
				return PivotTupleCacheSetSortOrder.None;
			}
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotTupleCacheSet set = new PivotTupleCacheSet();
			set.MaxRank = this.RankMax;
			set.QueryFailed = this.QueryFailed;
			set.SortType = this.SortOrder;
			set.SetDefinition = this.Mdx;
			contentBuilder.CurrentPivotCacheInfo.TupleCache.Sets.Add(set);
			contentBuilder.CurrentTuples = set.Tuples;
			// XlsbBeginTupleCacheMembersSortByCommand later copies this value into CurrentTuple,
			// so it must be set before that child runs.
			contentBuilder.CurrentSortByTuple = set.SortByTuple;
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(this.Count);
			writer.Write(this.RankMax);
			// GetSordOrderCode is the inverse of GetSortOrder, so a code from 0 to 6 is written
			// back unchanged. An unknown code was turned into None on reading and is written as 0.
			writer.Write(GetSordOrderCode());
			byte b = 0;
			if (this.QueryFailed)
				b |= 1;
			// LoadSortTuple sets bit 0x2, beside QueryFailed in bit 0x1.
			if (this.LoadSortTuple)
				b |= 2;
			writer.Write(b);
			this.mdx.Write(writer);
		}

		int GetSordOrderCode() {
			switch (this.SortOrder) {
				case PivotTupleCacheSetSortOrder.None:
				return 0;
				case PivotTupleCacheSetSortOrder.Ascending:
				return 1;
				case PivotTupleCacheSetSortOrder.AscendingAlphabetic:
				return 3;
				case PivotTupleCacheSetSortOrder.AscendingNatural:
				return 5;
				case PivotTupleCacheSetSortOrder.Descending:
				return 2;
				case PivotTupleCacheSetSortOrder.DescendingAlphabetic:
				return 4;
				case PivotTupleCacheSetSortOrder.DescendingNatural:
				return 6;
				default:
				return 0;
			}
		}


		/// <summary>
		/// Three 4-byte integers plus the 1-byte flag field make the fixed 13.
		/// </summary>
		protected override int GetSize() {
			return 13 + this.mdx.Size;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
