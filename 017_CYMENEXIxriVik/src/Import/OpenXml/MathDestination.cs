/*
 * Imports an oMath element into a WpModel.OMath created per instance on the importer's piece
 * table. Its handler table maps every math construct this importer recognizes to an inherited
 * handler: accents, bars, boxes, delimiters, fractions, functions, limits, matrices, n-ary
 * operators, radicals, scripts, runs and nested oMath or oMathPara. The same table also covers
 * bookmark, comment, permission, insertion, deletion and move markers. When a math tag is already
 * current on the importer, this destination skips both the base open and the base close, so the
 * two stay paired.
 */
using System.Xml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region MathDestination
	public class MathDestination : MathParagraphDestination {
		#region Static Member
		/// <summary>
		/// The table is built once per type and shared by every instance, so any handler added here
		/// applies to all oMath imports.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("acc", OnAccent);
			result.Add("bar", OnBar);
			result.Add("bookmarkStart", OnBookmarkStart);
			result.Add("bookmarkEnd", OnBookmarkEnd);
			result.Add("borderBox", OnBorderBox);
			result.Add("box", OnBox);
			result.Add("commentRangeEnd", OnCommentEnd);
			result.Add("commentRangeStart", OnCommentStart);
			result.Add("d", OnDelimeter);
			result.Add("del", OnDeleted);
			result.Add("eqArr", OnEquationArray);
			result.Add("f", OnFraction);
			result.Add("func", OnFunction);
			result.Add("groupChr", OnGroupChr);
			result.Add("ins", OnInserted);
			result.Add("limLow", OnLowerLimit);
			result.Add("limUpp", OnUpperLimit);
			result.Add("m", OnMatrix);
			result.Add("moveFrom", OnMoveFrom);
			result.Add("moveFromRangeStart", OnContainerMoveFromStart);
			result.Add("moveFromRangeEnd", OnContainerMoveFromEnd);
			result.Add("moveTo", OnMoveTo);
			result.Add("moveToRangeStart", OnContainerMoveToStart);
			result.Add("moveToRangeEnd", OnContainerMoveToEnd);
			result.Add("nary", OnIntegral);
			result.Add("oMath", OnMath);
			result.Add("oMathPara", OnMathParagraph);
			result.Add("permStart", OnRangePermissionStart);
			result.Add("permEnd", OnRangePermissionEnd);
			result.Add("phant", OnPhantomFunction);
			result.Add("r", OnRun);
			result.Add("rad", OnRadical);
			result.Add("sPre", OnPreSubSuperscript);
			result.Add("sSub", OnSubscript);
			result.Add("sSubSup", OnSubSuperScript);
			result.Add("sSup", OnSuperscript);
			return result;
		}
		#endregion
		/// <summary>
		/// Set only during ProcessElementOpen and read in ProcessElementClose. Each instance
		/// handles one element, so this flag carries the decision from the open to the matching
		/// close.
		/// </summary>
		bool shouldProcessCurrentDestination = true;
		public MathDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new WpModel.OMath(importer.PieceTable);
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Example: if Importer.CurrentMathTag is non-null, the flag becomes false and
			// base.ProcessElementOpen is never called. The close then returns early, so no
			// unmatched base close runs.
			if (Importer.CurrentMathTag != null)
				shouldProcessCurrentDestination = false;
			else
				base.ProcessElementOpen(reader);
		}
		public override void ProcessElementClose(XmlReader reader) {
			if (!shouldProcessCurrentDestination)
				return;
			base.ProcessElementClose(reader);
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
}
