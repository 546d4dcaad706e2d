/*
 * Reads a boxPr element into the WpModel.BoxObject passed in by the enclosing box destination.
 * ctrlPr goes to the inherited handler. aln, brk, diff, noBreak and opEmu each create a leaf
 * destination bound to the same BoxObject, which is taken from this destination on top of the
 * importer's stack. Every leaf reads its val attribute with GetWpSTOnOffValue, using true as the
 * default, and sets one boolean on the box: Alignment, BreakAtStart, Differential, NoBreakable or
 * OperatorEmulator.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region BoxPropertiesDestination
	public class BoxPropertiesDestination : MathObjectPropertiesDestination {
		/// <summary>
		/// Kept in a separate field, besides the base's MathObject, so that the handler delegates
		/// can pass a typed BoxObject to the leaf destinations without a cast.
		/// </summary>
		readonly WpModel.BoxObject boxMathObject;
		#region Static Member
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ctrlPr", OnCtrlPr);
			// Each delegate runs while this destination is on top of the stack, so GetThis returns
			// it and its box. If another type is on top, the cast throws InvalidCastException.
			result.Add("aln", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new MathAlignmentDestination(importer, GetThis(importer).boxMathObject); });
			result.Add("brk", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new MathBreakDestination(importer, GetThis(importer).boxMathObject); });
			result.Add("diff", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new MathDifferentialDestination(importer, GetThis(importer).boxMathObject); });
			result.Add("noBreak", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new MathNoBreakDestination(importer, GetThis(importer).boxMathObject); });
			result.Add("opEmu", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new MathOperatorEmulatorDestination(importer, GetThis(importer).boxMathObject); });
			return result;
		}
		/// <summary>
		/// The cast throws InvalidCastException unless a BoxPropertiesDestination is on top of the
		/// importer's stack.
		/// </summary>
		static BoxPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (BoxPropertiesDestination)importer.PeekDestination();
		}
		#endregion
		public BoxPropertiesDestination(WordProcessingMLBaseImporter importer, WpModel.BoxObject boxMathObject)
			: base(importer, boxMathObject) {
			this.boxMathObject = boxMathObject;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region MathAlignmentDestination
	/// <summary>
	/// Leaf for aln, which stores the on/off value in BoxObject.Alignment.
	/// </summary>
	public class MathAlignmentDestination : LeafElementDestination {
		readonly WpModel.BoxObject boxMathObject;
		public MathAlignmentDestination(WordProcessingMLBaseImporter importer, WpModel.BoxObject boxMathObject)
			: base(importer) {
			this.boxMathObject = boxMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Example: with no val attribute, true is passed as the default, so Alignment becomes
			// true.
			boxMathObject.Alignment = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region MathBreakDestination
	/// <summary>
	/// Leaf for brk. The value goes to BreakAtStart, defaulting to true.
	/// </summary>
	public class MathBreakDestination : LeafElementDestination {
		readonly WpModel.BoxObject boxMathObject;
		public MathBreakDestination(WordProcessingMLBaseImporter importer, WpModel.BoxObject boxMathObject)
			: base(importer) {
			this.boxMathObject = boxMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			boxMathObject.BreakAtStart = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region MathDifferentialDestination
	/// <summary>
	/// Leaf for diff. The value goes to Differential, defaulting to true.
	/// </summary>
	public class MathDifferentialDestination : LeafElementDestination {
		readonly WpModel.BoxObject boxMathObject;
		public MathDifferentialDestination(WordProcessingMLBaseImporter importer, WpModel.BoxObject boxMathObject)
			: base(importer) {
			this.boxMathObject = boxMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			boxMathObject.Differential = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region MathNoBreakDestination
	/// <summary>
	/// Leaf for noBreak. The value goes to NoBreakable, defaulting to true.
	/// </summary>
	public class MathNoBreakDestination : LeafElementDestination {
		readonly WpModel.BoxObject boxMathObject;
		public MathNoBreakDestination(WordProcessingMLBaseImporter importer, WpModel.BoxObject boxMathObject)
			: base(importer) {
			this.boxMathObject = boxMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			boxMathObject.NoBreakable = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region MathOperatorEmulatorDestination
	/// <summary>
	/// Leaf for opEmu. The value goes to OperatorEmulator, defaulting to true.
	/// </summary>
	public class MathOperatorEmulatorDestination : LeafElementDestination {
		readonly WpModel.BoxObject boxMathObject;
		public MathOperatorEmulatorDestination(WordProcessingMLBaseImporter importer, WpModel.BoxObject boxMathObject)
			: base(importer) {
			this.boxMathObject = boxMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			boxMathObject.OperatorEmulator = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
}
