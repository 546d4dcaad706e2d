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
	/// Handles the extended record of a pivot cache calculated member. The record holds a four-byte
	/// int, a flag byte and two wide strings. The int is skipped on read and written as zero.
	/// Initialize copies the values onto the calculated member that was added last to the current
	/// pivot cache.
	/// </summary>
	public class XlsbBeginPivotCacheDefinitionCalculatedMember14Command : XlsbBeginCommand {
		#region Fields

		readonly XLWideString displayFolder = new XLWideString();
		readonly XLWideString mdxFormulaLong = new XLWideString();

		#endregion

		#region Properties

		/// <summary>
		/// Records that may nest inside this one: a tuple set block or the matching end record.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtBeginSxTupleSet, typeof(XlsbBeginSXTupleSetCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbRecordId.BrtEndPCDCalcMem14, typeof(XlsbEndCommand)));
			return factory;
		}

		public bool FlattenHierarchies { get; set; }
		public bool DynamicSet { get; set; }
		public bool HierarchizeDistinct { get; set; }

		public string DisplayFolder { get { return displayFolder.Value; } set { displayFolder.Value = value; } }
		public string MDXFormulaLong { get { return mdxFormulaLong.Value; } set { mdxFormulaLong.Value = value; } }

		#endregion

		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(sizeof(int), SeekOrigin.Current);
			byte flags = reader.ReadByte();
			// Each flag is a single bit of the byte. For example, 0x05 gives FlattenHierarchies
			// and HierarchizeDistinct true and DynamicSet false.
			FlattenHierarchies = (flags & 0x01) > 0;
			DynamicSet = (flags & 0x02) > 0;
			HierarchizeDistinct = (flags & 0x04) > 0;
			displayFolder.Read(reader);
			mdxFormulaLong.Read(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// The target is the last member in the collection, so this record must follow a
			// calculated member record whose Initialize has added one. With an empty collection
			// the index is -1.
			PivotCacheCalculatedMemberCollection members = contentBuilder.CurrentPivotCacheInfo.CalculatedMembers;
			PivotCacheCalculatedMember member = members[members.Count - 1];
			// A new properties object replaces any earlier one on that member. The tuple set
			// header and row commands later add to this object.
			member.PivotCacheCalculatedMemberExtendProperties = new PivotCacheCalculatedMemberExtendProperties {
				DisplayFolder = DisplayFolder,
				DynamicSet = DynamicSet,
				FlattenHierarchies = FlattenHierarchies,
				HierarchizeDistinct = HierarchizeDistinct,
				MDXFormulaLong = MDXFormulaLong
			};
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);

			byte flags = 0;
			if (FlattenHierarchies)
				flags |= 0x01;
			if (DynamicSet)
				flags |= 0x02;
			if (HierarchizeDistinct)
				flags |= 0x04;
			writer.Write(flags);

			displayFolder.Write(writer);
			mdxFormulaLong.Write(writer);
		}
		protected override int GetSize() {
			// The 5 bytes are the four-byte int plus the flag byte.
			return 5 + displayFolder.Size + mdxFormulaLong.Size;
		}
	}
}
