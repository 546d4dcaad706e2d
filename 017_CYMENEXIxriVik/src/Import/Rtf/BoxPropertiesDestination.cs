/*
 * Reads the properties group of a math box. Each box flag keyword replaces the importer's
 * destination with a dedicated one-flag destination, which turns the group's text into a bool and
 * writes it to the BoxObject. The u keyword goes to the shared Unicode handler, and
 * CreateMathParamsKeywords adds its own entries to the same table.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	public class BoxPropertiesDestination : MathPropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("maln", OnAlignment);
			table.Add("mbrkstart", OnBreakAtStart);
			table.Add("mdiff", OnDifferential);
			table.Add("mnoBreak", OnNoBreakable);
			table.Add("mopEmu", OnOperatorEmulator);
			table.Add("u", OnUnicodeKeyword);
			CreateMathParamsKeywords(table);
			return table;
		}
		/// <summary>
		/// Built once when the type is initialized and shared by every instance, so the handlers
		/// are static and receive the importer as an argument.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		public BoxPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new BoxPropertiesDestination(Importer);
		}
		/// <summary>
		/// Each handler ignores the parameter and only replaces importer.Destination; the new
		/// destination looks up the BoxObject in its own constructor.
		/// </summary>
		static void OnAlignment(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BoxAlignmentPropertyDestination(importer);
		}
		static void OnBreakAtStart(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BoxBreakAtStartPropertyDestination(importer);
		}
		static void OnDifferential(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BoxDifferentialPropertyDestination(importer);
		}
		static void OnNoBreakable(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BoxNoBreakablePropertyDestination(importer);
		}
		static void OnOperatorEmulator(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new BoxOperatorEmulatorPropertyDestination(importer);
		}
	}
}
