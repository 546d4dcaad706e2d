/*
 * Drives the import of math structures. Each structure keyword opens a matching destination,
 * inserts a start run for a new math object and pushes a tag for it on the importer's stack. The
 * destination counts nested groups from 1. When the count reaches zero, the object gets an end
 * run, a parent from the next tag down, and an index in the piece table's math object list.
 * Property groups, math runs and pictures switch destination without pushing a tag, so property
 * handlers act on the object whose tag is on top.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	class MathDestinationBase : DefaultDestination {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			CreateMathKeywords(result);
			return result;
		}
		/// <summary>
		/// Shared by the destinations whose contents may nest further structures. Each entry opens
		/// a new destination, and the last call adds the common character formatting keywords.
		/// </summary>
		protected static void CreateMathKeywords(KeywordTranslatorTable table) {
			table.Add("moMathPara", OnMathParagraph);
			table.Add("moMath", OnMath);
			table.Add("macc", OnAccent);
			table.Add("mbar", OnBar);
			table.Add("mborderBox", OnBorderBox);
			table.Add("mbox", OnBox);
			table.Add("md", OnDelimiter);
			table.Add("meqArr", OnEqArr);
			table.Add("mf", OnFraction);
			table.Add("mfunc", OnFunc);
			table.Add("mgroupChr", OnGroupChr);
			table.Add("mlimLow", OnLimLow);
			table.Add("mlimUpp", OnLimUpp);
			table.Add("mm", OnMatrix);
			table.Add("mnary", OnNary);
			table.Add("mphant", OnPhantomFunction);
			table.Add("mrad", OnRad);
			table.Add("msPre", OnSPre);
			table.Add("msSub", OnPartSubscript);
			table.Add("msSubSup", OnSSubSup);
			table.Add("msSup", OnPartSuperscript);
			table.Add("mmathPict", OnMathPict);
			table.Add("mr", OnMathRun);
			DestinationPieceTable.AddCommonCharacterKeywords(table);
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }

		/// <summary>
		/// Group depth inside this destination, starting at 1 for the group that opened it.
		/// Example: a nested group raises it to 2, its closing brace returns it to 1, and the outer
		/// closing brace brings it to 0, which ends the math object.
		/// </summary>
		int nestedGroupLevel = 1;
		public MathDestinationBase(RtfImporter importer) : base(importer, importer.PieceTable) {
		}
		/// <summary>
		/// CreateInstance keeps the concrete subclass type. Copying the depth lets the clone's own
		/// count still reach zero at the structure's closing group.
		/// </summary>
		protected override DestinationBase CreateClone() {
			MathDestinationBase clone = CreateInstance();
			clone.nestedGroupLevel = nestedGroupLevel;
			return clone;
		}
		protected virtual MathDestinationBase CreateInstance() {
			return new MathDestinationBase(Importer);
		}
		/// <summary>
		/// Keeps the depth in step with the base group level so BeforePopRtfState can tell when the
		/// opening group closes.
		/// </summary>
		public override void IncreaseGroupLevel() {
			base.IncreaseGroupLevel();
			nestedGroupLevel++;
		}
		/// <summary>
		/// When math equations are not allowed, no tag is pushed and the end-run step later finds
		/// none. Otherwise the tag is pushed, the start run is inserted at the current position,
		/// and its run index is stored on the object.
		/// </summary>
		internal virtual void InsertStartRunMathObject() {
			if (Importer.DocumentModel.DocumentCapabilities.MathEquationsAllowed) {
				MathObject mathObject = CreateMathObject();
				Importer.MathTags.Push(new RtfMathTag(mathObject));
				mathObject.StartRunIndex = Importer.PieceTable.InsertMathObjectStartRun(mathObject, Importer.Position, false);
			}
		}
		/// <summary>
		/// Subclasses return their concrete object. Because the base throws NotSupportedException,
		/// a plain MathDestinationBase must not reach CreateDestination while math is allowed.
		/// </summary>
		protected virtual MathObject CreateMathObject() {
			throw new NotSupportedException();
		}
		/// <summary>
		/// Decrements the depth after the base handling; only the pop that brings it to zero closes
		/// the math object.
		/// </summary>
		public override void BeforePopRtfState() {
			base.BeforePopRtfState();
			nestedGroupLevel--;
			if (nestedGroupLevel == 0)
				ProcessEndRunMathObject();
		}
		/// <summary>
		/// The tag is popped before the parent is read; otherwise the object would become its own
		/// parent. Example: with three objects already listed, this one gets Index 3, its position
		/// in MathObjectList. Inner objects close first, so they are listed before their parents.
		/// </summary>
		void ProcessEndRunMathObject() {
			MathObject mathObject = Importer.CurrentMathTag?.MathObject;
			if (mathObject == null)
				return;
			Importer.MathTags.Pop();
			if (Importer.CurrentMathTag != null)
				mathObject.Parent = Importer.CurrentMathTag.MathObject;
			mathObject.EndRunIndex = Importer.PieceTable.InsertMathObjectEndRun(mathObject, Importer.Position, false);
			mathObject.Index = Importer.PieceTable.MathObjectList.Count;
			Importer.PieceTable.MathObjectList.Add(mathObject);
		}
		/// <summary>
		/// The start run is inserted before the destination becomes current, so it comes ahead of
		/// anything the new destination receives.
		/// </summary>
		protected static void CreateDestination(RtfImporter importer, MathDestinationBase destination) {
			destination.InsertStartRunMathObject();
			importer.Destination = destination;
		}
		#region keyword handlers
		static void OnMathParagraph(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new MathParagraphDestination(importer));
		}
		static void OnMath(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new OMathDestination(importer));
		}
		protected static void OnBaseElement(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new BaseElementDestination(importer));
		}
		/// <summary>
		/// Only switches destination; no math object, run or tag is added for an argument
		/// properties group.
		/// </summary>
		protected static void OnArgumentProperty(RtfImporter importer, int parameterValue, bool hasParameter) {
			ArgumentPropertiesDestination destination = new ArgumentPropertiesDestination(importer);
			importer.Destination = destination;
		}
		static void OnAccent(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new AccentDestination(importer));
		}
		static void OnBar(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new BarDestination(importer));
		}
		static void OnBorderBox(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new BorderBoxDestination(importer));
		}
		static void OnBox(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new BoxDestination(importer));
		}
		static void OnDelimiter(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new DelimiterDestination(importer));
		}
		static void OnEqArr(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new EquationArrayDestination(importer));
		}
		static void OnFraction(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new FractionDestination(importer));
		}
		static void OnFunc(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new FunctionDestination(importer));
		}
		static void OnGroupChr(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new GroupCharacterDestination(importer));
		}
		static void OnLimLow(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new LimitLowDestination(importer));
		}
		static void OnLimUpp(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new LimitUpperDestination(importer));
		}
		protected static void OnLimit(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new LimitDestination(importer));
		}
		static void OnMatrix(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new MatrixDestination(importer));
		}
		static void OnNary(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new NAryDestination(importer));
		}
		static void OnPhantomFunction(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new PhantomDestination(importer));
		}
		static void OnRad(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new RadicalDestination(importer));
		}
		static void OnSPre(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SubPreDestination(importer));
		}
		static void OnPartSubscript(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SubscriptDestination(importer));
		}
		static void OnSSubSup(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SubscriptSuperscriptDestination(importer));
		}
		static void OnPartSuperscript(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new SuperscriptDestination(importer));
		}
		/// <summary>
		/// Imports the picture as an object when OLE objects are allowed, otherwise hands the group
		/// to SkipDestination. Either way no math tag is pushed.
		/// </summary>
		static void OnMathPict(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (importer.DocumentModel.DocumentCapabilities.OleObjectsAllowed)
				importer.Destination = new ObjectDestination(importer, true);
			else
				importer.Destination = new SkipDestination(importer);
		}
		/// <summary>
		/// MathRunDestination is not a MathDestinationBase, so no start or end run surrounds the
		/// text run.
		/// </summary>
		static void OnMathRun(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new MathRunDestination(importer);
		}
		#endregion
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
	}

	/// <summary>
	/// Immutable entry on the importer's math tag stack, standing for one object whose start run is
	/// in and whose end run is pending.
	/// </summary>
	public class RtfMathTag {
		readonly MathObject mathObject;
		public RtfMathTag(MathObject mathObject) {
			this.mathObject = mathObject;
		}
		public MathObject MathObject { get { return mathObject; } }
	}

	/// <summary>
	/// Base for math property groups. It reads the object through the current tag instead of
	/// creating one.
	/// </summary>
	public abstract class MathPropertiesDestinationBase : DestinationBase {
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected MathPropertiesDestinationBase(RtfImporter importer) : base(importer) {
		}
		/// <summary>
		/// Null when no tag is current, which makes the handlers below return without changing
		/// anything.
		/// </summary>
		protected static MathObject GetMathObject(RtfImporter importer) {
			return importer.CurrentMathTag?.MathObject;
		}
		#region Keyword handlers
		protected static void CreateMathParamsKeywords(KeywordTranslatorTable table) {
			table.Add("mctrlPr", OnCtrlPr);
		}
		#endregion
		/// <summary>
		/// Opens a position destination only when the current object implements IBarPositionPr;
		/// otherwise the destination is left as it is. OnGrowPr and OnJustificationPr follow the
		/// same pattern for their interfaces.
		/// </summary>
		protected static void OnPos(RtfImporter importer, int parameterValue, bool hasParameter) {
			IBarPositionPr barTag = GetMathObject(importer) as IBarPositionPr;
			if (barTag == null)
				return;
			importer.Destination = new PropertyPositionDestination(importer, barTag);
		}
		protected static void OnGrowPr(RtfImporter importer, int parameterValue, bool hasParameter) {
			IGrowPr growTag = GetMathObject(importer) as IGrowPr;
			if (growTag == null)
				return;
			importer.Destination = new PropertyGrowDestination(importer, growTag);
		}
		protected static void OnJustificationPr(RtfImporter importer, int parameterValue, bool hasParameter) {
			IBaseJustificationPr justificationTag = GetMathObject(importer) as IBaseJustificationPr;
			if (justificationTag == null)
				return;
			importer.Destination = new PropertyBaseJsDestination(importer, justificationTag);
		}
		static void OnCtrlPr(RtfImporter importer, int parameterValue, bool hasParameter) {
			ControlPropertiesDestination destination = new ControlPropertiesDestination(importer);
			importer.Destination = destination;
		}
	}
}
