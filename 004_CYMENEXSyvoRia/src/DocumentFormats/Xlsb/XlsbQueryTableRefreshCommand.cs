/*
 * Reads the query table refresh record: a 16-bit flag word, the next id and two Int16 counts of
 * unbound columns. Initialize sets the current query table's RefreshProperties to a new object
 * built from these values and points the builder's current sort state at its SortState. The nested
 * columns (455), sort state (530) and deleted names (451) records are read inside this block, and
 * 450 closes it.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using System.Diagnostics;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbQueryTableRefreshCommand: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(455, typeof(XlsbBeginQueryTableColumnsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(530, typeof(XlsbSortStateCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(451, typeof(XlsbBeginQueryTableDeletedNamesCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(450, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		public bool Persist { get; set; }
		public bool PersistSort { get; set; }
		public bool PersistAutoFilter { get; set; }
		public bool FieldIdWrapped { get; set; }
		public bool TitlesOld { get; set; }
		public byte MinimumVersion { get; set; }
		public int NextId { get; set; }
		public short UnboundColumnsLeftCount { get; set; }
		public short UnboundColumnsRightCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			short flags = reader.ReadInt16();
			Persist = (flags & 0x0001) > 0;
			PersistSort = (flags & 0x0002) > 0;
			PersistAutoFilter = (flags & 0x0004) > 0;
			Debug.Assert(Persist == PersistSort == PersistAutoFilter);
			FieldIdWrapped = (flags & 0x0008) > 0;
			TitlesOld = (flags & 0x0010) > 0;
			// Bits 5 and up hold the minimum version. For example, flags 0x0060 gives 3.
			MinimumVersion = (byte)(flags >> 5);
			NextId = reader.ReadInt32();
			UnboundColumnsLeftCount = reader.ReadInt16();
			UnboundColumnsRightCount = reader.ReadInt16();
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// Only Persist reaches the model, as PreserveSortFilterLayout. PersistSort and
			// PersistAutoFilter are kept only for writing.
			contentBuilder.CurrentQueryTable.RefreshProperties = new QueryTableRefreshProperties() {
				FieldIdWrapped = FieldIdWrapped,
				HeadersInLastRefresh = TitlesOld,
				MinimumVersion = MinimumVersion,
				NextId = NextId,
				PreserveSortFilterLayout = Persist,
				UnboundColumnsLeftCount = UnboundColumnsLeftCount,
				UnboundColumnsRightCount = UnboundColumnsRightCount
			};
			// Must run after RefreshProperties is assigned above, because it reads the SortState
			// of the new object.
			contentBuilder.CurrentSortState = contentBuilder.CurrentQueryTable.RefreshProperties.SortState;
		}
		protected override void WriteCore(BinaryWriter writer) {
			short flags = 0;
			if(Persist)
				flags |= 0x0001;
			if(PersistSort)
				flags |= 0x0002;
			if(PersistAutoFilter)
				flags |= 0x0004;
			if(FieldIdWrapped)
				flags |= 0x0008;
			if(TitlesOld)
				flags |= 0x0010;
			// Moves the version back above bit 5; a value of 3 adds 0x0060.
			flags |= (short)(MinimumVersion << 5);
			writer.Write(flags);
			writer.Write(NextId);
			writer.Write(UnboundColumnsLeftCount);
			writer.Write(UnboundColumnsRightCount);
		}
		/// <summary>
		/// 2-byte flags, 4-byte next id and two 2-byte counts.
		/// </summary>
		protected override int GetSize() => 10;
	}
}
