/*
 * Reads the math normal-text flag from the element's val attribute in the math namespace and
 * stores it on the importer's current position before normal element processing; its handler table
 * is empty, so no child element is mapped.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
using Field = CYMENEX.IxriVik.Model.FieldInfo;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region NormalTextMathProperties
	public class NormalTextMathProperties : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable();
		}
		public NormalTextMathProperties(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			bool? normalText = Importer.GetOnOffNullValue(reader, "val", Importer.WordProcessingMathNamespaceConst);
			// A missing or unreadable value counts as on, so a bare element sets NormalText to
			// true.
			Importer.Position.NormalText = normalText.HasValue ? normalText.Value : true;
			base.ProcessElementOpen(reader);
		}
	}
	#endregion
}
