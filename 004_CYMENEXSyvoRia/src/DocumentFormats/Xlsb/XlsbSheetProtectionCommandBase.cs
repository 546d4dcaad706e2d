/*
 * Shared base for the sheet-protection records that hold sixteen protection bits. On disk each bit
 * is its own 32-bit value; in memory the bits are packed into one ushort, which is then turned
 * into worksheet protection options. GetInstance clears the packed value, which matters because
 * ReadProtectionFlags ORs bits into whatever is already there.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public abstract class XlsbSheetProtectionCommandBase : XlsbCommandBase {
		#region Properties
		[CLSCompliant(false), SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]	
		public ushort ProtectionFlags { get => protectionFlags; set => protectionFlags = value; }
		#endregion
		ushort protectionFlags;
		public override IXlsbCommand GetInstance() {
			protectionFlags = 0;
			return this;
		}
		/// <summary>
		/// Bit n comes from the n-th int shifted left n places, so a 1 at position 3 sets 0x0008. A
		/// value other than 0 or 1 also sets higher bits; for example, 3 at position 1 gives
		/// 0x0006. Bits shifted past 16 are dropped by the ushort cast.
		/// </summary>
		protected void ReadProtectionFlags(XlReader reader) {
			for(int bit = 0; bit < 16; bit++)
				protectionFlags |= (ushort)(reader.ReadInt32() << bit);
		}
		/// <summary>
		/// Each bit is written as its own 0 or 1 int, so the output is always 64 bytes.
		/// </summary>
		protected void WriteProtectionFlags(BinaryWriter writer) {
			for(int bit = 0; bit < 16; bit++)
				writer.Write((ProtectionFlags & (1 << bit)) > 0 ? 1 : 0);
		}
		/// <summary>
		/// Only bit 0x0001 maps directly, to SheetLocked. Every other bit is inverted: a set bit
		/// means the action is allowed, so the matching Locked option becomes false. Example: flags
		/// 0x0003 lock the sheet and unlock objects, and leave all other options locked.
		/// </summary>
		protected void ApplyProtectionOptions(WorksheetProtectionOptions protectionOptions) {
			protectionOptions.SheetLocked = (protectionFlags & 0x0001) > 0;
			protectionOptions.ObjectsLocked = (protectionFlags & 0x0002) == 0;
			protectionOptions.ScenariosLocked = (protectionFlags & 0x0004) == 0;
			protectionOptions.FormatCellsLocked = (protectionFlags & 0x0008) == 0;
			protectionOptions.FormatColumnsLocked = (protectionFlags & 0x0010) == 0;
			protectionOptions.FormatRowsLocked = (protectionFlags & 0x0020) == 0;
			protectionOptions.InsertColumnsLocked = (protectionFlags & 0x0040) == 0;
			protectionOptions.InsertRowsLocked = (protectionFlags & 0x0080) == 0;
			protectionOptions.InsertHyperlinksLocked = (protectionFlags & 0x0100) == 0;
			protectionOptions.DeleteColumnsLocked = (protectionFlags & 0x0200) == 0;
			protectionOptions.DeleteRowsLocked = (protectionFlags & 0x0400) == 0;
			protectionOptions.SelectLockedCellsLocked = (protectionFlags & 0x0800) == 0;
			protectionOptions.SortLocked = (protectionFlags & 0x1000) == 0;
			protectionOptions.AutoFiltersLocked = (protectionFlags & 0x2000) == 0;
			protectionOptions.PivotTablesLocked = (protectionFlags & 0x4000) == 0;
			protectionOptions.SelectUnlockedCellsLocked = (protectionFlags & 0x8000) == 0;
		}
	}
}
