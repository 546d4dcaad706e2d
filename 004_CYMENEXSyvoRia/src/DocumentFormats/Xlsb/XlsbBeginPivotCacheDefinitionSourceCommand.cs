/*
 * Reads the source header of a pivot cache definition: a 32-bit source type and a 32-bit
 * connection id, 8 bytes in total. Initialize stores the type on the current source info, and
 * stores the connection id only for external sources. The child records then describe the source
 * through a range record (187) or a consolidation record (207), with 35 mapped to
 * XlsbFRTBeginCommand and 186 closing the block.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;

	public class XlsbBeginPivotCacheDefinitionSourceCommand : XlsbBeginCommand {
		
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(207, typeof(XlsbBeginPivotCacheDefinitionSourceConsolCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(187, typeof(XlsbBeginPivotCacheDefinitionSourceRangeCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(35, typeof(XlsbFRTBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(186, typeof(XlsbEndCommand)));
			return factory;
		}

		public PivotCacheType SourceType { get; set; }
		public int ConnectionId { get; set; }

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// The integer is cast to PivotCacheType without a range check, so an unlisted code
			// becomes an unnamed enum value.
			this.SourceType = (PivotCacheType)reader.ReadInt32();
			this.ConnectionId = reader.ReadInt32();
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotCacheInfo.SourceInfo.CacheType = this.SourceType;
			// For any non-external type the connection id is read but not stored.
			if(this.SourceType == PivotCacheType.External)
				contentBuilder.CurrentPivotCacheInfo.SourceInfo.ConnectionId = this.ConnectionId;
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((int)this.SourceType);
			// The connection id is written whatever the source type, keeping the body at 8 bytes.
			writer.Write(this.ConnectionId);
		}

		protected override int GetSize() {
			return 8;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
