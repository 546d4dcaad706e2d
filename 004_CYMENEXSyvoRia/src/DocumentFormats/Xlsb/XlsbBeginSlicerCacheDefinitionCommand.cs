/*
 * Reads and writes the slicer cache definition record, whose payload is two wide strings: the
 * cache name, then the source hierarchy name. On import, Initialize puts a fresh
 * ImportSlicerCacheInfo on the content builder. The nested records listed in CreateFactory then
 * fill that shared object through CurrentSlicerCacheInfo. Execute turns the collected info into a
 * SlicerCache and adds it to the document model's slicer caches.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.Data;
	using CYMENEX.Office;
	using CYMENEX.Office.Off2007;
	using CYMENEX.Office.Off2007.Office2010;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Import.OpenXml;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Localization;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Services;

	public class XlsbBeginSlicerCacheDefinitionCommand : XlsbBeginCommand {
		readonly XLWideString name = new XLWideString();
		readonly XLWideString hierarchy = new XLWideString();

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.SlicerCachePivotTable, typeof(XlsbSlicerCachePivotTableCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.BeginSlicerOlapImplementation, typeof(XlsbBeginSlicerOlapImplementationCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.BeginSlicerCacheItems, typeof(XlsbSlicerCacheItemsBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.BeginFRTAddinRecord, typeof(XlsbFRTBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndSlicerCacheDefinition, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}

		public string Name { get { return name.Value; } set { name.Value = value; } }
		public string Hierarchy { get { return hierarchy.Value; } set { hierarchy.Value = value; } }

		/// <summary>
		/// Field order matters: the name comes first, then the hierarchy. WriteCore and GetSize use
		/// the same order, so a round trip keeps the layout.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			name.Read(reader);
			hierarchy.Read(reader);
		}

		protected override void WriteCore(BinaryWriter writer) {
			name.Write(writer);
			hierarchy.Write(writer);
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			DocumentModel documentModel = contentBuilder.DocumentModel;
			// This replaces any earlier info, so each definition starts its own slicer cache. The
			// Hierarchy string becomes the source name.
			contentBuilder.CurrentSlicerCacheInfo = new ImportSlicerCacheInfo(documentModel);
			contentBuilder.CurrentSlicerCacheInfo.Name = Name;
			contentBuilder.CurrentSlicerCacheInfo.SourceName = Hierarchy;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			SlicerCache cache = contentBuilder.CurrentSlicerCacheInfo.ToCache();
			contentBuilder.DocumentModel.SlicerCaches.AddCore(cache);
			return XlsbCommandReturnCode.None;
		}

		protected override int GetSize() {
			return name.Size + hierarchy.Size;
		}
	}
}
