/*
 * Reads a fPr element into the WpModel.Fraction handed over by the fraction destination and
 * defines the numerator and denominator destinations. type creates a FractionTypeDestination bound
 * to that Fraction, which it reaches through this destination on top of the importer's stack, and
 * ctrlPr goes to the inherited handler. NumenatorDestination and DenominatorDestination only
 * differ from BaseElementDestination in the model object each one creates.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region FractionPropertiesDestination
	public class FractionPropertiesDestination : MathObjectPropertiesDestination {
		#region Static Member
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("type", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new FractionTypeDestination(importer, GetThis(importer).FractionMathObject); });
			result.Add("ctrlPr", OnCtrlPr);
			return result;
		}
		#endregion
		/// <summary>
		/// The cast holds because the only constructor takes a Fraction and passes it to the base
		/// as MathObject.
		/// </summary>
		WpModel.Fraction FractionMathObject { get { return (WpModel.Fraction)MathObject; } }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected static FractionPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (FractionPropertiesDestination)importer.PeekDestination();
		}
		public FractionPropertiesDestination(WordProcessingMLBaseImporter importer, WpModel.Fraction fractionMathObject)
			: base(importer, fractionMathObject) {
		}
	}
	#endregion
	#region FractionTypeDestination
	public class FractionTypeDestination : ElementDestination {
		readonly WpModel.Fraction fractionMathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public FractionTypeDestination(WordProcessingMLBaseImporter importer, WpModel.Fraction fractionMathObject)
			: base(importer) {
			this.fractionMathObject = fractionMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// The val attribute is read in the math namespace. If it is missing or empty, Type
			// keeps whatever value it already had.
			string val = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			if (!String.IsNullOrEmpty(val))
				fractionMathObject.Type = Importer.GetWpEnumValueCore<WpModel.FractionType>(val, WordProcessingMLBaseExporter.mathFractionTypeTable.Value, WpModel.FractionType.Stacked);
		}
	}
	#endregion
	#region NumenatorDestination
	/// <summary>
	/// Creates a new WpModel.Numenator on the piece table for each num element. Its content is
	/// handled by BaseElementDestination.
	/// </summary>
	public class NumenatorDestination : BaseElementDestination {
		public NumenatorDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new WpModel.Numenator(importer.PieceTable);
		}
	}
	#endregion
	#region DenominatorDestination
	/// <summary>
	/// Creates a new WpModel.Denominator on the piece table for each den element. Its content is
	/// handled by BaseElementDestination.
	/// </summary>
	public class DenominatorDestination : BaseElementDestination {
		public DenominatorDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new WpModel.Denominator(importer.PieceTable);
		}
	}
	#endregion
}
