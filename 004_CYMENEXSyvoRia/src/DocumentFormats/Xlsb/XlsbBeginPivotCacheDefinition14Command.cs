/*
 * Reads the version-14 extension of a pivot cache definition: a reserved 4-byte field, one flag
 * byte and a 32-bit cache id, 9 bytes in total. Execute copies the four flags and the id onto the
 * current pivot cache info. WriteCore rebuilds the flag byte from the properties through GetFlags.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.OpenXml;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.Office.Utils;

	public class XlsbBeginPivotCacheDefinition14Command : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1067, typeof(XlsbEndCommand)));
			return factory;
		}

		public bool SlicerData { get; set; }
		public bool SupportSubQueryCalcMem { get; set; }
		public bool SupportSubqueryNonVisual { get; set; }
		public bool SupportAddCalcMems { get; set; }
		public int CacheId { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current); //reserved dword
			byte flags = reader.ReadByte();
			// Bit 0x1 is SlicerData, 0x2 SupportSubQueryCalcMem, 0x4 SupportSubqueryNonVisual and
			// 0x8 SupportAddCalcMems; higher bits are not kept. For example, flags 0x05 sets
			// SlicerData and SupportSubqueryNonVisual.
			this.SlicerData = ((flags) & 0x1) != 0;
			this.SupportSubQueryCalcMem = ((flags) & 0x2) != 0;
			this.SupportSubqueryNonVisual = ((flags) & 0x4) != 0;
			this.SupportAddCalcMems = ((flags) & 0x8) != 0;
			this.CacheId = reader.ReadInt32();
		}

		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			ImportPivotCacheInfo cacheInfo = contentBuilder.CurrentPivotCacheInfo;
			cacheInfo.SlicerData = this.SlicerData;
			cacheInfo.SupportSubqueryCalcMem = this.SupportSubQueryCalcMem;
			cacheInfo.SupportSubqueryNonVisual = this.SupportSubqueryNonVisual;
			cacheInfo.SupportAddCalcMems = this.SupportAddCalcMems;
			cacheInfo.PivotCacheId = this.CacheId;
			return XlsbCommandReturnCode.None;
		}

		protected override void WriteCore(BinaryWriter writer) {
			// The int literal 0 writes 4 bytes, filling the reserved field that ReadCore skips
			// with Seek(4).
			writer.Write(0);
			writer.Write(GetFlags());
			writer.Write(this.CacheId);
		}

		/// <summary>
		/// Builds the same bit layout that ReadCore decodes, so a byte of 0x0F read in is written
		/// back as 0x0F.
		/// </summary>
		byte GetFlags() {
			byte flags = 0;
			if(this.SlicerData)
				flags |= 0x1;
			if(this.SupportSubQueryCalcMem)
				flags |= 0x2;
			if(this.SupportSubqueryNonVisual)
				flags |= 0x4;
			if(this.SupportAddCalcMems)
				flags |= 0x8;

			return flags;
		}

		protected override int GetSize() {
			return 9;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
