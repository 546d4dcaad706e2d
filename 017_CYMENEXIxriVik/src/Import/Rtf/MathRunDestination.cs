/*
 * Reads a math text run. Its keywords set math run flags on the importer's input position. When
 * the group closes, the flags are copied onto the run inserted last and then reset for the next
 * run. None of the structure keywords are registered here, so this table does not open nested
 * structures.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	class MathRunDestination : DefaultDestination {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mnor", OnNormalText);
			result.Add("mscr", OnScriptType);
			result.Add("msty", OnStyleType);
			result.Add("mlit", OnLiteral);
			result.Add("u", OnUnicodeKeyword);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		public MathRunDestination(RtfImporter importer) : base(importer, importer.PieceTable) {
		}
		static void OnNormalText(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Position.NormalText = true;
		}
		/// <summary>
		/// Uses parameterValue even when no parameter was given. Values 0 to 5 map as listed and
		/// any other value keeps Roman: mscr3 gives DoubleStruck, mscr9 gives Roman.
		/// </summary>
		static void OnScriptType(RtfImporter importer, int parameterValue, bool hasParameter) {
			RunScriptType scriptType = RunScriptType.Roman;
			switch (parameterValue) {
				case 0:
					scriptType = RunScriptType.Roman;
					break;
				case 3:
					scriptType = RunScriptType.DoubleStruck;
					break;
				case 2:
					scriptType = RunScriptType.Fraktur;
					break;
				case 5:
					scriptType = RunScriptType.Monospace;
					break;
				case 4:
					scriptType = RunScriptType.SansSerif;
					break;
				case 1:
					scriptType = RunScriptType.Script;
					break;
			}
			importer.Position.ScriptType = scriptType;
		}
		/// <summary>
		/// Same scheme as the script type. 0 is plain, 1 bold, 2 italic and 3 bold italic, while
		/// any other value, such as msty7, falls back to Plain.
		/// </summary>
		static void OnStyleType(RtfImporter importer, int parameterValue, bool hasParameter) {
			RunStyleType styleType = RunStyleType.Plain;
			switch (parameterValue) {
			case 0:
				styleType = RunStyleType.Plain;
				break;
			case 1:
				styleType = RunStyleType.Bold;
				break;
			case 3:
				styleType = RunStyleType.BoldItalic;
				break;
			case 2:
				styleType = RunStyleType.Italic;
				break;
			}
			importer.Position.StyleType = styleType;
		}
		static void OnLiteral(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Position.Literal = true;
		}
		/// <summary>
		/// Properties are copied before the reset; in the reverse order the run would receive the
		/// default values.
		/// </summary>
		public override void BeforePopRtfState() {
			base.BeforePopRtfState();
			SetMathRunProperties();
			Importer.Position.ResetRunProperties();
		}
		/// <summary>
		/// Only the run recorded as last inserted is updated, and only when it is a math equation
		/// text run; otherwise the flags are simply cleared by the reset. Alignment is copied even
		/// though no keyword here sets it.
		/// </summary>
		void SetMathRunProperties() {
			TextRun run = PieceTable.LastInsertedRunInfo.Run;
			if (run == null || run.Type != RunType.MathEquationTextRun)
				return;
			MathObjectTextRun mathObjectRun = run as MathObjectTextRun;
			InputPosition position = Importer.Position;
			mathObjectRun.NormalText = position.NormalText;
			mathObjectRun.Alignment = position.Alignment;
			mathObjectRun.Literal = position.Literal;
			mathObjectRun.ScriptType = position.ScriptType;
			mathObjectRun.StyleType = position.StyleType;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
	}
}
