/*
 * Imports an n-ary operator group. NAryDestination creates the NAry object and routes \msub and
 * \msup to the subscript and superscript part destinations, \me to the base element handler and
 * \mnaryPr to NAryPropertiesDestination. That properties reader takes the operator character from
 * the first character after \mchr. It passes the grow, limit-location and hide settings to small
 * destinations derived from NAryPropertyTypeDestinationBase, and each of those reads its value
 * from the group's text and writes it to the NAry it captured.
 */
using System;
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region NAryDestination
	internal class NAryDestination : MathDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mnaryPr", OnNAryProperties);        
			result.Add("msub", OnSubscriptPart);
			result.Add("msup", OnSuperscriptPart);
			result.Add("me", OnBaseElement);        
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected internal override bool CanAppendText { get { return false; } }
		public NAryDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new NAry(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new NAryDestination(Importer);
		}
		static void OnNAryProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new NAryPropertiesDestination(importer);
		}
		static void OnSubscriptPart(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SubscriptPartDestination(importer));
		}
		static void OnSuperscriptPart(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer,new SuperscriptPartDestination(importer));
		}
	}
	#endregion
	#region NAryPropertiesDestination
	public class NAryPropertiesDestination : MathPropertiesDestinationBase {
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mchr", OnCharacter);
			result.Add("u", DestinationBase.OnUnicodeKeyword);
			result.Add("mgrow", OnGrow);
			result.Add("mlimLoc", OnLimitLocation);
			result.Add("msubHide", OnSubHide);
			result.Add("msupHide", OnSuperHide);
			CreateMathParamsKeywords(result);
			return result;
		}
		public NAryPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Set by \mchr and cleared once one character has been consumed. It is held per instance,
		/// so a clone made by CreateClone starts with it false.
		/// </summary>
		bool CanProcessChar { get; set; }
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new NAryPropertiesDestination(Importer);
		}
		static void OnCharacter(RtfImporter importer, int parameterValue, bool hasParameter) {
			// The handler is static, so it reaches the flag through the importer's current
			// destination; if that destination is not an NAryPropertiesDestination, the keyword
			// has no effect.
			var property = importer.Destination as NAryPropertiesDestination;
			if (property != null)
				property.CanProcessChar = true;
		}
		protected override void ProcessCharCore(char ch) {
			var nary = GetMathObject(Importer) as NAry;
			// Only the first character after \mchr is stored: if two characters follow \mchr, the
			// first becomes nary.Char and the flag is cleared before the second arrives.
			// Characters outside that window are ignored, and so are all characters when the
			// current object is not an NAry.
			if (CanProcessChar && nary != null) {
				nary.Char = ch;
				CanProcessChar = false;
			}
		}
		static void OnGrow(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new NaryGrowPropertyTypeDestination(importer);
		}
		static void OnLimitLocation(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new LimitLocationPropertyTypeDestination(importer);
		}
		static void OnSubHide(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new SubHidePropertyTypeDestination(importer);
		}
		static void OnSuperHide(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new SuperHidePropertyTypeDestination(importer);
		}
	}
	#endregion
	#region NAryPropertyType
	/// <summary>
	/// Common base for the n-ary property readers. It holds the NAry that the value is written to
	/// and has no keyword table; subclasses read their value in ProcessTextCore.
	/// </summary>
	public abstract class NAryPropertyTypeDestinationBase : PropertiesDestinationBase {
		readonly NAry nAry;
		protected NAryPropertyTypeDestinationBase(RtfImporter importer) : base(importer) {
			// Taken from the inherited MathObject when the destination is created; the value is
			// null if that object is not an NAry.
			this.nAry = MathObject as NAry;
		}
		protected NAryPropertyTypeDestinationBase(RtfImporter importer, NAry nAry) : base(importer) {
			// Used by clones so that they keep writing to the NAry captured by the original.
			this.nAry = nAry;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return null; } }
		protected NAry NAry { get { return nAry; } }
	}
	#endregion


	#region OnLimitLocation
	public class LimitLocationPropertyTypeDestination : NAryPropertyTypeDestinationBase {
		public LimitLocationPropertyTypeDestination(RtfImporter importer) : base(importer) {
		}
		LimitLocationPropertyTypeDestination(RtfImporter importer, NAry nAry)
			: base(importer, nAry) {
		}
		protected override DestinationBase CreateClone() {
			return new LimitLocationPropertyTypeDestination(Importer, NAry);
		}
		protected override void ProcessTextCore(string val) {
			// "subSup" selects subscript/superscript limits, while "undOvr" and any other text
			// give under/over placement.
			LimitLocationType limitLocationType = LimitLocationType.UnderOverLocation;
			switch (val) {
				case "subSup":
					limitLocationType = LimitLocationType.SubscriptSuperscriptLocation;
					break;
				case "undOvr":
				default:
					limitLocationType = LimitLocationType.UnderOverLocation;
					break;
			}
			NAry.LimitLocation = limitLocationType;
		}
	}
    #endregion

	#region OnLowerHide
	public class SubHidePropertyTypeDestination : NAryPropertyTypeDestinationBase {
		public SubHidePropertyTypeDestination(RtfImporter importer) : base(importer) {
		}
		SubHidePropertyTypeDestination(RtfImporter importer, NAry nAry)
			: base(importer, nAry) {
		}
		protected override DestinationBase CreateClone() {
			return new SubHidePropertyTypeDestination(Importer, NAry);
		}
		protected override void ProcessTextCore(string text) {
			// IsLowerHidden takes whatever IsOn reports for the group's text. The superscript and
			// grow readers below follow the same pattern for their own flags.
			NAry.IsLowerHidden = IsOn(text);
		}
	}
    #endregion

	#region OnUpperHide
	public class SuperHidePropertyTypeDestination : NAryPropertyTypeDestinationBase {
		public SuperHidePropertyTypeDestination(RtfImporter importer) : base(importer) {
		}
		SuperHidePropertyTypeDestination(RtfImporter importer, NAry nAry)
			: base(importer, nAry) {
		}
		protected override DestinationBase CreateClone() {
			return new SuperHidePropertyTypeDestination(Importer, NAry);
		}
		protected override void ProcessTextCore(string text) {
			NAry.IsUpperHidden = IsOn(text);
		}
	}
    #endregion

	#region OnGrow
	public class NaryGrowPropertyTypeDestination : NAryPropertyTypeDestinationBase {
		public NaryGrowPropertyTypeDestination(RtfImporter importer) : base(importer) {
		}
		NaryGrowPropertyTypeDestination(RtfImporter importer, NAry nAry)
			: base(importer, nAry) {
		}
		protected override DestinationBase CreateClone() {
			return new NaryGrowPropertyTypeDestination(Importer, NAry);
		}
		protected override void ProcessTextCore(string text) {
			NAry.Grow = IsOn(text);
		}
	}
	#endregion
}
