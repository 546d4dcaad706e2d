/*
 * Reads a groupChrPr element and stores its settings on the GroupCharacter passed in by the
 * enclosing destination. ctrlPr, pos and vertJc go to inherited handlers. chr gets a
 * GroupCharacterCharacterDestination bound to the same model object, which it reaches by casting
 * the top of the importer's stack to this type and then casting the base MathObject to
 * GroupCharacter.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region GroupCharacterPropertiesDestination
	public class GroupCharacterPropertiesDestination : MathObjectPropertiesDestination {
		#region Static Member
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ctrlPr", OnCtrlPr);
			result.Add("chr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new GroupCharacterCharacterDestination(importer, GetThis(importer).GroupCharacterMathObject); });
			result.Add("pos", OnBarPos);
			result.Add("vertJc", OnVerticalJustification);
			return result;
		}
		#endregion
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// The cast holds because the only constructor takes a GroupCharacter and passes it to the
		/// base as MathObject.
		/// </summary>
		protected WpModel.GroupCharacter GroupCharacterMathObject { get { return (WpModel.GroupCharacter)MathObject; } }
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static GroupCharacterPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (GroupCharacterPropertiesDestination)importer.PeekDestination();
		}
		/// <summary>
		/// The parameter is named matrixMathObject, but it is typed as GroupCharacter, which is
		/// what the cast in GroupCharacterMathObject depends on.
		/// </summary>
		public GroupCharacterPropertiesDestination(WordProcessingMLBaseImporter importer, WpModel.GroupCharacter matrixMathObject)
			: base(importer, matrixMathObject) {
		}
	}
	#endregion
}
