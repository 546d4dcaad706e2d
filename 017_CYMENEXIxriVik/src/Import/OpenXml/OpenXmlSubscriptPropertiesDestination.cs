/*
 * Builds the math model for a subscript structure. SubscriptDestination creates a Subscript object
 * on the current piece table and routes its child elements. Runs and base elements go to inherited
 * handlers, sSubPr goes to a properties destination bound to this Subscript, and sub goes to a
 * destination that creates its own SubscriptPart.
 */
#region Using Directives

using CYMENEX.Data;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Model;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Office.Export.XmlUtils;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Imaging;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml
{
	#region SubscriptDestination
	public class SubscriptDestination : MathParagraphDestination {
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("r", OnRun);
			table.Add("e", OnBaseElement);
			// The lambda runs while the subscript destination is on top of the stack, so GetThis
			// finds it and passes its Subscript. The sub handler creates its part without any link
			// to that Subscript.
			table.Add("sSubPr", (importer, reader) => new SubscriptPropertiesDestination(importer, GetThis(importer).SubscriptMathObject));
			table.Add("sub", (importer, reader) => new SubscriptPartDestination(importer));
			return table;
		}
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Casts the inherited mathObject field, which holds a Subscript because the constructor
		/// sets it; the cast would throw if a subclass stored another type.
		/// </summary>
		protected CYMENEX.IxriVik.Model.Subscript SubscriptMathObject { get { return (CYMENEX.IxriVik.Model.Subscript)mathObject; } }
		public SubscriptDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			this.mathObject = new CYMENEX.IxriVik.Model.Subscript(PieceTable);
		}
		static SubscriptDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (SubscriptDestination)importer.PeekDestination();
		}
	}
	#endregion

	#region SubscriptPropertiesDestination
	public class SubscriptPropertiesDestination : MathObjectPropertiesDestination {
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("ctrlPr", OnCtrlPr);
			return table;
		}
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public SubscriptPropertiesDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.Subscript delimiterMathObject)
			: base(importer, delimiterMathObject) {
		}
	}
	#endregion

	#region SubscriptPartDestination
	public class SubscriptPartDestination : BaseElementDestination {
		public SubscriptPartDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			this.mathObject = new CYMENEX.IxriVik.Model.SubscriptPart(PieceTable);
		}
	}
	#endregion
}
