/*
 * Handles one element of a table style: three 32-bit values (type index, stripe size and
 * differential format id), 12 bytes in all. Reading passes them directly to the style sheet's
 * active table style, which XlsbTableStyleCommand set. Writing emits any negative id as -1, so an
 * id of -5 is written as -1.
 */
using System;
using CYMENEX.Office.Utils;
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbTableStyleElementCommand
	public class XlsbTableStyleElementCommand : XlsbCommandBase {
		public int TypeIndex { get; set; }
		public int StripeSize { get; set; }
		public int DxfId { get; set; }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			TypeIndex = reader.ReadInt32();
			StripeSize = reader.ReadInt32();
			DxfId = reader.ReadInt32();
			contentBuilder.StyleSheet.RegisterTableStyleElementFormat(TypeIndex, StripeSize, DxfId);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(TypeIndex);
			writer.Write(StripeSize);
			if (DxfId < 0)
				writer.Write(BitConverter.GetBytes(-1));
			else
				writer.Write(DxfId);
		}
		protected override int GetSize() {
			return 12;
		}
	}
	#endregion
}
