/*
 * Handles two extension records that add to the pivot cache hierarchy made current by the
 * hierarchy record: one sets its aggregated column, the other attaches named-set properties. Both
 * skip a 4-byte field when reading and write zero into it when writing.
 */
#region Using Directives

using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbPivotCacheHierarchy15Command
	public class XlsbPivotCacheHierarchy15Command : XlsbCommandBase {

		#region Properties
		public int AggregatedColumn { get; set; }
		#endregion


		/// <summary>
		/// Skips 4 bytes, then reads the column as a 32-bit integer, 8 bytes in total, as GetSize
		/// returns.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			AggregatedColumn = reader.ReadInt32();
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheHierarchy.AggregatedColumn = AggregatedColumn;
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			writer.Write(AggregatedColumn);
		}

		protected override int GetSize() {
			const int length = 8;
			return length;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion

	#region XlsbPivotCacheHierarchyNamedSetCommand
	public class XlsbPivotCacheHierarchyNamedSetCommand : XlsbCommandBase {

		#region Properties
		public bool FlattenHierarchies { get; set; }
		public bool MeasureSet { get; set; }
		public bool HierarchizeDistinct { get; set; }
		public bool Ignorable { get; set; }
		public List<int> Hiers { get; set; } = new List<int>();
		#endregion

		/// <summary>
		/// Layout: 4 skipped bytes, one flag byte using bits 0x01 to 0x08, a 32-bit count and that
		/// many 32-bit hierarchy indexes. The indexes are appended to Hiers, which GetInstance
		/// empties beforehand.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);

			byte mask = reader.ReadByte();

			const byte flattenHierarchiesMask = 0x01;
			FlattenHierarchies = (mask & flattenHierarchiesMask) > 0;

			const byte measureSetMask = 0x02;
			MeasureSet = (mask & measureSetMask) > 0;

			const byte hierarchizeDistinctMask = 0x04;
			HierarchizeDistinct = (mask & hierarchizeDistinctMask) > 0;

			const byte ignorableMask = 0x08;
			Ignorable = (mask & ignorableMask) > 0;

			int hiersCount = reader.ReadInt32();
			for (int i = 0; i < hiersCount; i++)
				Hiers.Add(reader.ReadInt32());
		}

		/// <summary>
		/// Replaces any named-set properties already on the current hierarchy with a new object
		/// built from this record.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotCacheNamedSets properties = new PivotCacheNamedSets {
				FlattenHierarchies = FlattenHierarchies,
				Ignorable = Ignorable,
				MeasureSet = MeasureSet,
				HierarchizeDistinct = HierarchizeDistinct
			};
			foreach (int hier in Hiers)
				properties.Hiers.Add(hier);

			contentBuilder.CurrentPivotCacheHierarchy.NamedSetProperties = properties;
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0); // Reserved field

			byte mask = 0;
			const byte flattenHierarchiesMask = 0x01;
			if (FlattenHierarchies)
				mask |= flattenHierarchiesMask;

			const byte measureSetMask = 0x02;
			if (MeasureSet)
				mask |= measureSetMask;

			const byte hierarchizeDistinctMask = 0x04;
			if (HierarchizeDistinct)
				mask |= hierarchizeDistinctMask;

			const byte ignorableMask = 0x08;
			if (Ignorable)
				mask |= ignorableMask;

			writer.Write(mask);

			writer.Write(Hiers.Count);
			foreach (int hier in Hiers)
				writer.Write(hier);
		}

		/// <summary>
		/// 9 = 4 zero bytes + 1 flag byte + 4-byte count. Example: two indexes give 9 + 2 × 4 = 17
		/// bytes.
		/// </summary>
		protected override int GetSize() {
			const int headerSize = 9;
			const int step = 4;
			return headerSize + step * Hiers.Count;
		}

		public override IXlsbCommand GetInstance() {
			// ReadCore appends without clearing, so the list is emptied here each time this object
			// is handed out again.
			Hiers.Clear();
			return this;
		}
	}
	#endregion
}
