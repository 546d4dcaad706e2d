/*
 * Abstract base for run property destinations that accept an "rStyle" child: its table adds that
 * entry to the base run property table, and derived types choose the style destination and the
 * start-up reset through virtual methods.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region RunPropertiesDestinationWithStyleBase
	public abstract class RunPropertiesDestinationWithStyleBase : RunPropertiesBaseDestination {
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = RunPropertiesBaseDestination.CreateElementHandlerTable();
			result.Add("rStyle", OnStyle);
			return result;
		}
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public RunPropertiesDestinationWithStyleBase(WordProcessingMLBaseImporter importer, CharacterFormattingBase characterFormatting)
			: base(importer, characterFormatting) {
			// This virtual call runs the override before the derived constructor body, so an
			// override must not depend on derived fields.
			ResetCharacterStyleIndex();
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected virtual Destination CreateStyleDestination(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RunStyleReferenceDestination(importer);
		}
		protected virtual void ResetCharacterStyleIndex() {
		}
		/// <summary>
		/// Handlers are static, so they reach the instance by casting the importer's top
		/// destination; the cast only succeeds while that destination derives from this class.
		/// </summary>
		static RunPropertiesDestinationWithStyleBase GetThis(WordProcessingMLBaseImporter importer) {
			return (RunPropertiesDestinationWithStyleBase)importer.PeekDestination();
		}
		static Destination OnStyle(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return GetThis(importer).CreateStyleDestination(importer, reader);
		}
	}
	#endregion
}
