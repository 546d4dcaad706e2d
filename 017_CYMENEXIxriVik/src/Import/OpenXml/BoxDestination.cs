/*
 * Imports a box math element into a WpModel.BoxObject that each instance creates on the importer's
 * piece table. Runs and base elements go to inherited handlers. A boxPr child gets a properties
 * destination bound to this instance's box, which it finds by peeking at the importer's
 * destination stack.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office;
using WpModel = CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region BoxDestination
	public class BoxDestination : MathParagraphDestination {
		#region Static Member
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("r", OnRun);
			result.Add("e", OnBaseElement);
			result.Add("boxPr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new BoxPropertiesDestination(importer, GetThis(importer).BoxMathObject); });
			return result;
		}
		#endregion
		public BoxDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new WpModel.BoxObject(importer.PieceTable);
		}
		/// <summary>
		/// The cast throws InvalidCastException if any destination other than a BoxDestination is
		/// on top of the importer's stack.
		/// </summary>
		static BoxDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (BoxDestination)importer.PeekDestination();
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected WpModel.BoxObject BoxMathObject { get { return (WpModel.BoxObject)mathObject; } }
	}
	#endregion
}
