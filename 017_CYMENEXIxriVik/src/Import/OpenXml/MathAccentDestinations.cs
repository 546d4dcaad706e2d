/*
 * Reads a math accent into an Accent object through three nested destinations. AccentDestination
 * creates the Accent and routes run and base-element children to shared handlers. Its accPr child
 * opens AccentPropertiesDestination on the same Accent, and that destination's chr child opens
 * AccentCharacterDestination to set the character. Each handler finds its parent by peeking the
 * importer's destination stack, so the parent must be on top when a child element starts.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region AccentDestination
	public class AccentDestination : MathParagraphDestination {
		/// <summary>
		/// Built once per type and shared by every instance; handlers reach per-element state only
		/// through GetThis, never through an instance.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("r", new ElementHandler(MathParagraphDestination.OnRun));
			result.Add("e", new ElementHandler(MathParagraphDestination.OnBaseElement));
			// Hands the properties destination the Accent this destination created, so property
			// values land on the object being built.
			result.Add("accPr", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new AccentPropertiesDestination(importer, GetThis(importer).AccentMathObject); });
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected Accent AccentMathObject { get { return (Accent)mathObject; } }
		public AccentDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			this.mathObject = new Accent(importer.PieceTable);
		}
		/// <summary>
		/// Casts the top destination; if anything other than an AccentDestination is on top, the
		/// cast throws InvalidCastException.
		/// </summary>
		static AccentDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (AccentDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region AccentPropertiesDestination
	public class AccentPropertiesDestination : MathObjectPropertiesDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ctrlPr", MathObjectPropertiesDestination.OnCtrlPr);
			result.Add("chr", delegate (WordProcessingMLBaseImporter importer, XmlReader reader) { return new AccentCharacterDestination(importer, GetThis(importer).accentMathObject); });
			return result;
		}
		readonly Accent accentMathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public AccentPropertiesDestination(WordProcessingMLBaseImporter importer, Accent accentMathObject)
			: base(importer, accentMathObject) {
			this.accentMathObject = accentMathObject;
		}
		static AccentPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (AccentPropertiesDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region AccentCharacterDestination
	public class AccentCharacterDestination : ElementDestination {
		readonly Accent accentMathObject;
		/// <summary>
		/// Returns a new empty table on each access, so no child element of chr has a handler here.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public AccentCharacterDestination(WordProcessingMLBaseImporter importer, Accent accentMathObject)
			: base(importer) {
			this.accentMathObject = accentMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string value = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			// Only the first character is kept; for example, val "ab" sets 'a'. A missing or empty
			// val leaves Character unchanged.
			if (!string.IsNullOrEmpty(value))
				accentMathObject.Character = value.ToCharArray()[0];
		}
	}
	#endregion
}
