/*
 * Imports lower- and upper-limit math objects and the limit part inside them. Each function
 * destination first gets the OMathPara that the MathParagraphDestination constructor creates, then
 * replaces it with a LowerLimit or UpperLimit. Their static handler tables route runs, base
 * elements, superscripts, the lim part and a properties element. The properties handler finds its
 * owning destination through PeekDestination and hands on the typed object. Both properties
 * destinations accept only ctrlPr, which the shared base handler serves.
 */
namespace CYMENEX.IxriVik.Import.OpenXml {
	using CYMENEX.IxriVik.Model;
	#region LowerLimitDestination
	public class LowerLimitFunctionDestination : MathParagraphDestination {
		/// <summary>
		/// Built once and shared by every instance, so the handlers are static and cannot capture
		/// the instance; they look it up through GetThis instead.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("r", OnRun);
			result.Add("e", OnBaseElement);
			result.Add("sSup", OnSuperscript);
			// Runs while this destination is the one PeekDestination returns, so the cast in
			// GetThis recovers it and its LowerLimit goes to the properties destination.
			result.Add("limLowPr", (importer, reader) => new LowerLimitPropertiesDestination(importer, GetThis(importer).LowerLimitMathObject));
			result.Add("lim", (importer, reader) => new LimitDestination(importer));
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected LowerLimit LowerLimitMathObject { get { return (LowerLimit)mathObject; } }
		static LowerLimitFunctionDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (LowerLimitFunctionDestination)importer.PeekDestination();
		}
		public LowerLimitFunctionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// Overwrites the OMathPara set by the base constructor before ProcessElementOpen can
			// run, so the pushed math tag and the start run refer to the LowerLimit.
			mathObject = new LowerLimit(importer.PieceTable);
		}
	}
	#endregion
	#region UpperLimitDestination
	public class UpperLimitFunctionDestination : MathParagraphDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("r", OnRun);
			result.Add("e", OnBaseElement);
			result.Add("sSup", OnSuperscript);
			result.Add("limUppPr", (importer, reader) => new UpperLimitPropertiesDestination(importer, GetThis(importer).UpperLimitMathObject));
			// The lim part gets a new destination with no reference to this UpperLimit.
			result.Add("lim", (importer, reader) => new LimitDestination(importer));
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected UpperLimit UpperLimitMathObject { get { return (UpperLimit)mathObject; } }
		static UpperLimitFunctionDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (UpperLimitFunctionDestination)importer.PeekDestination();
		}
		public UpperLimitFunctionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new UpperLimit(importer.PieceTable);
		}
	}
	#endregion
	#region LowerLimitPropertiesDestination
	/// <summary>
	/// Accepts only ctrlPr, which the base OnCtrlPr turns into a ControlPropertiesDestination for
	/// the LowerLimit.
	/// </summary>
	public class LowerLimitPropertiesDestination : MathObjectPropertiesDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ctrlPr", OnCtrlPr);
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public LowerLimitPropertiesDestination(WordProcessingMLBaseImporter importer, LowerLimit IntegralMathObject)
			: base(importer, IntegralMathObject) {
		}
	}
	#endregion
	#region UpperLimitPropertiesDestination
	public class UpperLimitPropertiesDestination : MathObjectPropertiesDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("ctrlPr", OnCtrlPr);
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public UpperLimitPropertiesDestination(WordProcessingMLBaseImporter importer, UpperLimit IntegralMathObject)
			: base(importer, IntegralMathObject) {
		}
	}
	#endregion
	/// <summary>
	/// Replaces the object set by the BaseElementDestination constructor with a new Limit; it
	/// receives nothing from the enclosing limit destination.
	/// </summary>
	public class LimitDestination : BaseElementDestination {
		public LimitDestination(WordProcessingMLBaseImporter importer) : base(importer) {
			mathObject = new Limit(importer.PieceTable);
		}
	}
}
