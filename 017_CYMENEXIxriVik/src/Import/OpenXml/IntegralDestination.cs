/*
 * Imports n-ary math objects as NAry instances. IntegralDestination replaces the paragraph object
 * with an NAry and routes its base element, its sub and sup parts and its naryPr element. naryPr
 * goes to IntegralPropertiesDestination, which sends grow and ctrlPr to the shared base handlers
 * and chr, limLoc, supHide and subHide to leaf destinations holding the same NAry. Each leaf acts
 * only when its element opens, reading val in the math namespace. chr and limLoc can both set
 * LimitLocation, so when both assign within one naryPr, the later one wins.
 */
namespace CYMENEX.IxriVik.Import.OpenXml {
	using System;
	using System.Xml;
	using CYMENEX.Office;
	using CYMENEX.Utils;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Export.OpenXml;
	#region IntegralDestination
	public class IntegralDestination : MathParagraphDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("e", OnBaseElement);
			// The properties destination receives this destination's NAry through GetThis, which
			// expects an IntegralDestination to be what PeekDestination returns.
			result.Add("naryPr", (importer, reader) => new IntegralPropertiesDestination(importer, GetThis(importer).IntegralMathObject));
			// The sub and sup parts get new destinations with no reference to the NAry.
			result.Add("sub", (importer, reader) => new SubscriptPartDestination(importer));
			result.Add("sup", (importer, reader) => new SuperscriptPartDestination(importer));
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected NAry IntegralMathObject { get { return (NAry)mathObject; } }
		public IntegralDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new NAry(importer.PieceTable);
		}
		static IntegralDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (IntegralDestination)importer.PeekDestination();
		}
	}
	#endregion
	#region IntegralPropertiesDestination
	public class IntegralPropertiesDestination : MathObjectPropertiesDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("grow", OnGrow);
			result.Add("ctrlPr", OnCtrlPr);
			// These handlers take the NAry from the IntegralPropertiesDestination that
			// PeekDestination returns, which is the object passed to its constructor.
			result.Add("chr", (importer, reader) => new IntegralCharDestination(importer, GetThis(importer).IntegralMathObject));
			result.Add("limLoc", (importer, reader) => new LimitLocationTypeDestination(importer, GetThis(importer).IntegralMathObject));
			result.Add("supHide", (importer, reader) => new IntegralIsUpperHiddenDestination(importer, GetThis(importer).IntegralMathObject));
			result.Add("subHide", (importer, reader) => new IntegralIsLowerHiddenDestination(importer, GetThis(importer).IntegralMathObject));
			return result;
		}
		NAry IntegralMathObject => (NAry)MathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected static IntegralPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (IntegralPropertiesDestination)importer.PeekDestination();
		}
		public IntegralPropertiesDestination(WordProcessingMLBaseImporter importer, NAry IntegralMathObject)
			: base(importer, IntegralMathObject) {
		}
	}
	#endregion
	#region IntegralCharDestination
	public class IntegralCharDestination : ElementDestination {
		/// <summary>
		/// These are inclusive bounds: a char from 8747 through 8755 keeps the current limit
		/// location, and any other resets it.
		/// </summary>
		const int MinIntegralValue = 8747; 
		const int MaxIntegralValue = 8755;
		readonly NAry integralMathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public IntegralCharDestination(WordProcessingMLBaseImporter importer, NAry integralMathObject) : base(importer) {
			this.integralMathObject = integralMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string value = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			// The null-conditional compare is false for a missing attribute, and any value not
			// exactly one char long is ignored, leaving both Char and LimitLocation unchanged.
			if(value?.Length == 1) {
				integralMathObject.Char = value[0];
				// For example, a char with code 8750 only sets Char, while one with code 8756 also
				// sets LimitLocation to the document's DefaultNaryLimitLocation.
				if(value[0] < MinIntegralValue || value[0] > MaxIntegralValue)
					integralMathObject.LimitLocation = DocumentModel.MathSettings.DefaultNaryLimitLocation;
			}
		}
	}
	#endregion
	public class LimitLocationTypeDestination : ElementDestination {
		readonly NAry integralMathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public LimitLocationTypeDestination(WordProcessingMLBaseImporter importer, NAry integralMathObject) : base(importer) {
			this.integralMathObject = integralMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string value = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			// Maps val through the exporter's limit location table with UnderOverLocation passed
			// as the fallback; a missing or empty val leaves LimitLocation as it was.
			if(!String.IsNullOrEmpty(value))
				integralMathObject.LimitLocation = Importer.GetWpEnumValueCore(value, WordProcessingMLBaseExporter.limitLocationTypeTable.Value, LimitLocationType.UnderOverLocation);
		}
	}
	#region IntegralHiddenDestination
	/// <summary>
	/// Shared base for the two hide flags: it reads val on open and leaves it to each subclass
	/// which NAry property SetHidden writes.
	/// </summary>
	public abstract class IntegralHiddenDestination : ElementDestination {
		readonly NAry integralMathObject;
		protected abstract void SetHidden(bool val);
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		protected NAry IntegralMathObject => integralMathObject;
		protected IntegralHiddenDestination(WordProcessingMLBaseImporter importer, NAry integralMathObject) : base(importer) {
			this.integralMathObject = integralMathObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// A missing val attribute passes true as the default to GetOnOffValue.
			SetHidden(Importer.GetOnOffValue(reader, "val", Importer.WordProcessingMathNamespaceConst, true));
		}
	}
	#endregion
	/// <summary>
	/// Serves supHide, writing the flag into IsUpperHidden.
	/// </summary>
	public class IntegralIsUpperHiddenDestination : IntegralHiddenDestination {
		public IntegralIsUpperHiddenDestination(WordProcessingMLBaseImporter importer, NAry integralMathObject)
			: base(importer, integralMathObject) {
		}
		protected override void SetHidden(bool val) {
			IntegralMathObject.IsUpperHidden = val;
		}
	}
	/// <summary>
	/// Serves subHide, writing the flag into IsLowerHidden.
	/// </summary>
	public class IntegralIsLowerHiddenDestination : IntegralHiddenDestination {
		public IntegralIsLowerHiddenDestination(WordProcessingMLBaseImporter importer, NAry integralMathObject) : base(importer, integralMathObject) {
		}
		protected override void SetHidden(bool val) {
			IntegralMathObject.IsLowerHidden = val;
		}
	}
}
