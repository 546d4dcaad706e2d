/*
 * Supplies the superscript properties and part destinations. The properties destination accepts
 * only ctrlPr through the inherited handler and passes the given Superscript to its base. The part
 * destination creates a SuperscriptPart on the current piece table as its math object.
 */
using CYMENEX.Data;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Model;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Office.Export.XmlUtils;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Imaging;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	#region SuperscriptPropertiesDestination
	public class SuperscriptPropertiesDestination : MathObjectPropertiesDestination {
		/// <summary>
		/// Built once into a static field that all instances share.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("ctrlPr", OnCtrlPr);
			return table;
		}
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public SuperscriptPropertiesDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.Superscript delimiterMathObject)
			: base(importer, delimiterMathObject) {
		}
	}
	#endregion
	#region SuperscriptPartDestination
	public class SuperscriptPartDestination : BaseElementDestination {
		public SuperscriptPartDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			this.mathObject = new CYMENEX.IxriVik.Model.SuperscriptPart(PieceTable);
		}
	}
	#endregion
}
