/*
 * Handles the pivot cache id lists for slicer caches and timeline caches. Each list item reads a
 * future-record header and then a 32-bit definition id. The relationship id lives inside that
 * header. On import every item passes the relationship id to ImportPivotCacheRelations. Timeline
 * items also record the resulting pivot cache definition in TimelineCachePivotCaches. Slicer items
 * are begin commands closed by their own end record, while timeline items are plain records.
 */
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginSlicerCachesPivotCacheIdsCommand
	public class XlsbBeginSlicerCachesPivotCacheIdsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			// The nested begin record maps to the item command, not back to this container.
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.BeginSlicerCachePivotCacheId, typeof(XlsbBeginSlicerCachesPivotCacheIdCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.EndSlicerCachePivotCacheIds, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginSlicerCachesPivotCacheIdCommand
	public class XlsbBeginSlicerCachesPivotCacheIdCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.EndSlicerCachePivotCacheId, typeof(XlsbEndCommand)));
			return factory;
		}
		/// <summary>
		/// Reads and writes through the header, so setting it before ReadCore changes the default
		/// header instance.
		/// </summary>
		public string RelationId { get { return Header.RelationId; } set { Header.RelationId = value; } }
		public int PivotCacheDefId { get; set; }
		/// <summary>
		/// A default header exists so RelationId and WriteCore work on a command built for export.
		/// </summary>
		FRTHeader Header { get; set; } = new FRTHeader();
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Reading replaces the whole header, including the relationship id it carries.
			Header = FRTHeader.FromStream(reader);
			PivotCacheDefId = reader.ReadInt32();
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {			
			contentBuilder.Importer.ImportPivotCacheRelations(RelationId);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			Header.Write(writer);
			writer.Write(PivotCacheDefId);
		}
		protected override int GetSize() {
			// Header bytes plus 4 for the definition id; WriteCore emits them in that order.
			return 4+Header.GetSize();
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}		
	}
	#endregion
	#region XlsbBeginTimelinesCachesPivotCacheIds
	public class XlsbBeginTimelinesCachesPivotCacheIdsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.BeginTimelineCachePivotCacheId, typeof(XlsbTimelineCachesPivotCacheIdCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)FutureRecordType.EndTimelineCachePivotCacheIds, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbTimelineCachesPivotCacheIdCommand
	/// <summary>
	/// This is a plain command, so each timeline item is a single record with no end record of its
	/// own.
	/// </summary>
	public class XlsbTimelineCachesPivotCacheIdCommand : XlsbCommandBase {		
		public string RelationId { get { return Header.RelationId; } set { Header.RelationId = value; } }
		public int PivotCacheDefId { get; set; }
		FRTHeader Header { get; set; } = new FRTHeader();
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Header = FRTHeader.FromStream(reader);
			PivotCacheDefId = reader.ReadInt32();
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			// The id returned by ImportPivotCacheRelations is the key used to look up the imported
			// definition.
			string relId = contentBuilder.Importer.ImportPivotCacheRelations(RelationId);
			// Only this timeline path records the definition; slicer items import the relation
			// without keeping it in a list.
			contentBuilder.Importer.TimelineCachePivotCaches.Add(contentBuilder.Importer.PivotCacheDefinitionRelations[relId]);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			Header.Write(writer);
			writer.Write(PivotCacheDefId);
		}
		protected override int GetSize() {
			// Same layout as the slicer item: header first, then the 4-byte definition id.
			return 4 + Header.GetSize();
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}		
	}
	#endregion
}
