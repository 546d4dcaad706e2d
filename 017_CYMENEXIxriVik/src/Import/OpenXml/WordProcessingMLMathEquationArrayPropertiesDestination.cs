/*
 * Reads an eqArrPr element into the WpModel.EquationArray passed in by the enclosing equation
 * array destination. baseJc, maxDist, objDist, rSp and rSpRule each create a child destination
 * bound to that array, which is taken from this destination on top of the importer's stack. ctrlPr
 * goes to the inherited handler. The child destinations follow two patterns. The on/off pair reads
 * a boolean with true as the default, and the spacing pair reads an integer with 0 as the default.
 * Each pair routes the value through an abstract SetValue that its subclasses override to pick the
 * target property.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region EquationArrayPropertiesDestination
	public class EquationArrayPropertiesDestination : MathObjectPropertiesDestination {
		public EquationArrayPropertiesDestination(WordProcessingMLBaseImporter importer, WpModel.EquationArray matrixMathObject)
			: base(importer, matrixMathObject) {
		}
		#region Static Member
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("baseJc", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new BaseJustificationDestination(importer, GetThis(importer).EquationArrayMathObject); });
			result.Add("ctrlPr", OnCtrlPr);
			result.Add("maxDist", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new MaxDistDestinationBase(importer, GetThis(importer).EquationArrayMathObject); });
			result.Add("objDist", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ObjDistDestinationBase(importer, GetThis(importer).EquationArrayMathObject); });
			result.Add("rSp", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new RowSpacingDestination(importer, GetThis(importer).EquationArrayMathObject); });
			result.Add("rSpRule", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new RowSpacingRuleDestination(importer, GetThis(importer).EquationArrayMathObject); });
			return result;
		}
		static EquationArrayPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (EquationArrayPropertiesDestination)importer.PeekDestination();
		}
		#endregion
		/// <summary>
		/// Uses as rather than a cast, so this returns null if MathObject is not an EquationArray.
		/// The constructor only accepts EquationArray, so that does not occur here.
		/// </summary>
		WpModel.EquationArray EquationArrayMathObject { get { return MathObject as WpModel.EquationArray; } }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
	}
	#endregion
	#region BaseJustificationDestination
	/// <summary>
	/// Sets BaseJs on any IBaseJustificationPr, not only on equation arrays.
	/// </summary>
	public class BaseJustificationDestination : ElementDestination {
		readonly WpModel.IBaseJustificationPr mathObject;
		public BaseJustificationDestination(WordProcessingMLBaseImporter importer, WpModel.IBaseJustificationPr mathObject)
			: base(importer) {
			this.mathObject = mathObject;
		}
		/// <summary>
		/// Returns a new empty table on each access, so no child element of baseJc has a handler.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public override void ProcessElementOpen(XmlReader reader) {
			// The attribute is looked up in the math namespace. If it is absent or empty, BaseJs
			// is left unchanged rather than being reset.
			string val = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			if (!String.IsNullOrEmpty(val))
				mathObject.BaseJs = Importer.GetWpEnumValueCore<WpModel.MatrixVerticalJustification>(val, WordProcessingMLBaseExporter.matrixVerticalJustificationTable.Value, WpModel.MatrixVerticalJustification.Center);
		}
	}
	#endregion
	#region EquationArrayDestinationBase
	/// <summary>
	/// Template base for the on/off distance flags. ProcessElementOpen reads val, and each
	/// subclass's SetValue decides which property receives it.
	/// </summary>
	public abstract class EquationArrayDistDestinationBase : ElementDestination {
		/// <summary>
		/// Protected and non-readonly, so subclasses write through it in SetValue.
		/// </summary>
		protected WpModel.EquationArray mathObject;
		protected abstract void SetValue(bool val);
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		protected EquationArrayDistDestinationBase(WordProcessingMLBaseImporter importer, WpModel.EquationArray mathObject)
			: base(importer) {
			this.mathObject = mathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Unlike the box leaves, this reads the attribute in the math namespace. Passing true
			// means an element with no val turns the flag on.
			SetValue(Importer.GetOnOffValue(reader, "val", Importer.WordProcessingMathNamespaceConst, true));
		}
	}
	#endregion
	#region MaxDist
	/// <summary>
	/// Sets EquationArray.MaxDist from the element's on/off value.
	/// </summary>
	public class MaxDistDestinationBase : EquationArrayDistDestinationBase {
		public MaxDistDestinationBase(WordProcessingMLBaseImporter importer, WpModel.EquationArray mathObject)
			: base(importer, mathObject) {
		}
		protected override void SetValue(bool val) {
			mathObject.MaxDist = val;
		}
	}
	#endregion
	#region ObjDistDestinationBase
	/// <summary>
	/// Sets EquationArray.ObjDist from the element's on/off value.
	/// </summary>
	public class ObjDistDestinationBase : EquationArrayDistDestinationBase {
		public ObjDistDestinationBase(WordProcessingMLBaseImporter importer, WpModel.EquationArray mathObject)
			: base(importer, mathObject) {
		}
		protected override void SetValue(bool val) {
			mathObject.ObjDist = val;
		}
	}
	#endregion
	#region EquationArrayRowSpacingDestinationBase
	/// <summary>
	/// Template base for the integer row-spacing settings. It is typed to IRowSpacingPr, so it can
	/// target any model object that exposes RowSpacing and RowSpacingRule.
	/// </summary>
	public abstract class EquationArrayRowSpacingDestinationBase : ElementDestination {
		protected WpModel.IRowSpacingPr mathObject;
		protected abstract void SetValue(int val);
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		protected EquationArrayRowSpacingDestinationBase(WordProcessingMLBaseImporter importer, WpModel.IRowSpacingPr mathObject)
			: base(importer) {
			this.mathObject = mathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Passes 0 as the default. Example: an rSp element with no val sets RowSpacing to 0.
			SetValue(Importer.GetIntegerValue(reader, "val", Importer.WordProcessingMathNamespaceConst, 0));
		}
	}
	#endregion
	#region RowSpacingDestination
	/// <summary>
	/// Writes the integer to RowSpacing.
	/// </summary>
	public class RowSpacingDestination : EquationArrayRowSpacingDestinationBase {
		public RowSpacingDestination(WordProcessingMLBaseImporter importer, WpModel.IRowSpacingPr mathObject)
			: base(importer, mathObject) {
		}
		protected override void SetValue(int val) {
			mathObject.RowSpacing = val;
		}
	}
	#endregion
	#region RowSpacingRuleDestination
	/// <summary>
	/// Writes the integer to RowSpacingRule.
	/// </summary>
	public class RowSpacingRuleDestination : EquationArrayRowSpacingDestinationBase {
		public RowSpacingRuleDestination(WordProcessingMLBaseImporter importer, WpModel.IRowSpacingPr mathObject)
			: base(importer, mathObject) {
		}
		protected override void SetValue(int val) {
			mathObject.RowSpacingRule = val;
		}
	}
	#endregion
}
