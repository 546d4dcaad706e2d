/*
 * Imports a groupChr element into a WpModel.GroupCharacter created per instance on the importer's
 * piece table. The e child goes to the inherited base-element handler. groupChrPr gets a
 * properties destination that holds this instance's GroupCharacter, which it reaches by casting
 * the destination on top of the importer's stack.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region GroupCharacterDestination
	public class GroupCharacterDestination : MathParagraphDestination {
		#region Static Member
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("e", OnBaseElement);
			result.Add("groupChrPr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new GroupCharacterPropertiesDestination(importer, GetThis(importer).GroupCharacterMathObject); });
			return result;
		}
		#endregion
		public GroupCharacterDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new WpModel.GroupCharacter(importer.PieceTable);
		}
		/// <summary>
		/// The cast throws InvalidCastException if another destination type is on top of the
		/// importer's stack.
		/// </summary>
		static GroupCharacterDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (GroupCharacterDestination)importer.PeekDestination();
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected WpModel.GroupCharacter GroupCharacterMathObject { get { return (WpModel.GroupCharacter)mathObject; } }
	}
	#endregion
}
