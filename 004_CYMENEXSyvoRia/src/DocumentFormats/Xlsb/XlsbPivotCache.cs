/*
 * Handles the workbook's list of pivot cache ids. The container command dispatches each
 * BeginPivotCacheId record to XlsbBeginPivotCacheIdCommand. That command reads a definition id and
 * a relationship id, and its Execute passes the relationship id to the importer's
 * ImportPivotCacheRelations.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotCacheIds
	public class XlsbBeginPivotCacheIdsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.BeginPivotCacheId, typeof(XlsbBeginPivotCacheIdCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.EndPivotCacheIds, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginPivotCacheIdCommand
	public class XlsbBeginPivotCacheIdCommand : XlsbBeginCommand {
		/// <summary>
		/// Initialized so that RelId, WriteCore and GetSize work on a command built for export
		/// without ReadCore.
		/// </summary>
		XLNullableWideString relId = new XLNullableWideString();
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			// Only the end record is registered, so the block is expected to hold no nested
			// records.
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.EndPivotCacheId, typeof(XlsbEndCommand)));			
			return factory;
		}
		public int PivotCacheDefId { get; set; }
		public string RelId { get { return relId.Value; } 
			set { 
				// The wrapper is replaced only when the value differs, so setting the same id
				// again keeps the existing instance.
				if(value != relId.Value)
					relId = new XLNullableWideString(value);
			}
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {			
			PivotCacheDefId = reader.ReadInt32();
			this.relId = XLNullableWideString.FromStream(reader);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.Importer.ImportPivotCacheRelations(RelId);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(PivotCacheDefId);
			relId.Write(writer);
		}
		protected override int GetSize() {
			// Four bytes of definition id plus the encoded size of the relationship string.
			return 4 + relId.GetSize();
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
