/*
 * Reads and writes the supporting-book record that opens an external link, and creates the
 * matching ExternalLink in the document model. The initial command admits only supporting-book
 * records (360). Each supporting book then admits external sheets, names and tables, and its
 * closing record. Initialize builds either an ordinary external workbook or a DDE workbook and
 * makes it the builder's current target. It also records how the supporting-link index maps to the
 * link's position in ExternalLinks, for both import and export.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model.External;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	internal class XlsbExternalLinkInitialCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(360, typeof(XlsbBeginSupBookCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	public class XlsbBeginSupBookCommand : XlsbBeginCommand {
		/// <summary>
		/// Holds the relation id for workbook links and the DDE server name otherwise. RelationId
		/// and DdeServerName read and replace the same value.
		/// </summary>
		XLWideString relationOrSource;
		/// <summary>
		/// TopicName and OleProgId share this field in the same way; it starts as a null value.
		/// </summary>
		XLNullableWideString topicOrProgId = new XLNullableWideString((string)null);
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(359, typeof(XlsbExternalSheetsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(577, typeof(XlsbExternalNameBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(363, typeof(XlsbExternalTableBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(588, typeof(XlsbEndCommand)));
			return factory;
		}
		public ExternalLinkType Type { get; set; }
		public string RelationId {
			get { return relationOrSource.Value; }
			set { relationOrSource = new XLWideString(value); }
		}
		public string DdeServerName {
			get { return relationOrSource.Value; }
			set { relationOrSource = new XLWideString(value); }
		}
		public string TopicName {
			get { return topicOrProgId.Value; }
			set { topicOrProgId = new XLNullableWideString(value); }
		}
		public string OleProgId {
			get { return topicOrProgId.Value; }
			set { topicOrProgId = new XLNullableWideString(value); }
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			int type = reader.ReadUInt16();
			// Only types 0 to 2 pass this check.
			XlsbCommandBase.CheckParameterBounds(type, 0, 2, "external link", "external link type");
			Type = (ExternalLinkType)type;
			relationOrSource = XLWideString.FromStream(reader);
			topicOrProgId = XLNullableWideString.FromStream(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			ExternalLink externalLink;
			// Any type other than Workbook is built as a DDE workbook. The builder's other
			// current-workbook field is cleared, so later records attach to only one of them.
			if (Type == ExternalLinkType.Workbook) {
				ExternalWorkbook currentWorkbook =  new ExternalWorkbook(contentBuilder.DocumentModel);
				externalLink = new ExternalLink(currentWorkbook);
				contentBuilder.CurrentExternalWorkbook =  currentWorkbook;
				contentBuilder.CurrentExternalDDEWorkbook = null;
				contentBuilder.Importer.CurrentExternalFileRelationId = RelationId;
			}
			else {
				DdeExternalWorkbook workbook =  new DdeExternalWorkbook(contentBuilder.DocumentModel);
				externalLink = new ExternalLink((ExternalWorkbook)workbook);
				workbook.DdeServiceName = DdeServerName;
				workbook.DdeServerTopic = TopicName;
				contentBuilder.CurrentExternalDDEWorkbook = workbook;
				contentBuilder.CurrentExternalWorkbook= null;
				contentBuilder.Importer.CurrentExternalFileRelationId = null;
			}
			// The count taken before Add is the new link's zero-based position. For example, with
			// two links already present, the new one gets 2.
			int oneBasedIndex = contentBuilder.DocumentModel.ExternalLinks.Count;
			contentBuilder.DocumentModel.ExternalLinks.Add(externalLink);
			contentBuilder.CurrentExternalLinkIndex = oneBasedIndex;
			contentBuilder.CurrentSupportingLink.ExternalLinkIndex = oneBasedIndex;
			Model.WorkbookDataContext relation = contentBuilder.DocumentModel.DataContext;
			// Both maps add one to each side. A supporting link with index 0 stored at position 2
			// maps 1 to 3 on import and 3 to 1 on export.
			relation.ExternalLinkOneBasedIndexImportRedirection.Add(contentBuilder.CurrentSupportingLink.SupportingLinkIndex + 1, oneBasedIndex + 1);
			relation.ExternalLinkOneBasedIndexExportRedirection.Add(oneBasedIndex + 1, contentBuilder.CurrentSupportingLink.SupportingLinkIndex + 1);
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write((ushort)Type);
			relationOrSource.Write(writer);
			// Workbook links always write a null topic, and the field itself is cleared.
			if (Type == ExternalLinkType.Workbook)
				topicOrProgId.Value = null;
			topicOrProgId.Write(writer);
		}
		protected override int GetSize() {
			return 2 + relationOrSource.Size + topicOrProgId.Size;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
