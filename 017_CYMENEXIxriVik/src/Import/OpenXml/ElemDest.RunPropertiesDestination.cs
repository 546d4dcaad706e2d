/*
 * Run properties destination for places where a run style may be given: it extends the style-aware
 * handler table with handlers for "rPrChange" and "t", and clears the position's character style
 * index when constructed. The table is built once from the base table plus these two entries.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region RunPropertiesDestination
	public class RunPropertiesDestination : RunPropertiesDestinationWithStyleBase {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = RunPropertiesDestinationWithStyleBase.CreateElementHandlerTable();
			result.Add("rPrChange", new ElementHandler(OnRunPropertiesChange));
			result.Add("t", OnText);
			return result;
		}
		static Destination OnRunPropertiesChange(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RunPropertiesChangeDestination(importer);
		}
		protected static Destination OnText(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TextDestination(importer);
		}
		public RunPropertiesDestination(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterFormatting)
			: base(importer, characterFormatting) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Called from the base constructor, so each new instance resets CharacterStyleIndex to 0
		/// before any rStyle child can set it again.
		/// </summary>
		protected override void ResetCharacterStyleIndex() {
			Importer.Position.CharacterStyleIndex = 0;
		}
	}
	#endregion
}
