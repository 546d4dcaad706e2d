/*
 * Supplies the destinations that turn math paragraph content and math property elements into model
 * objects. MathParagraphDestination is the base for element destinations: its constructor creates
 * an OMathPara, which subclasses such as MatrixDestination replace. On open it pushes a MathTag
 * and inserts a start run; on close it pops the tag, links the object to the tag still current,
 * inserts an end run and appends the object to MathObjectList. Handler tables are static and
 * shared, so each handler recovers its instance by casting importer.PeekDestination(). Property
 * destinations pass their math object, cast to a property interface, to leaf destinations that
 * read val on open.
 */
namespace CYMENEX.IxriVik.Import.OpenXml {
	using System;
	using System.Xml;
	using CYMENEX.Office;
	using CYMENEX.Utils;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Export.OpenXml;
	#region MathObjectPropertiesDestination
	/// <summary>
	/// Base for destinations of property elements; it holds the math object that its child
	/// destinations write into, and derived classes supply the handler tables that pick which of
	/// the static handlers below apply.
	/// </summary>
	public abstract class MathObjectPropertiesDestination : ElementDestination {
		protected MathObject MathObject { get; set; }
		/// <summary>
		/// Expects PeekDestination to return the properties destination whose table matched the
		/// child element; any other type on top makes the cast throw InvalidCastException.
		/// </summary>
		protected static MathObjectPropertiesDestination GetThisBase(WordProcessingMLBaseImporter importer) {
			return (MathObjectPropertiesDestination)importer.PeekDestination();
		}
		protected MathObjectPropertiesDestination(WordProcessingMLBaseImporter importer, MathObject mathObject) : base(importer) {
			MathObject = mathObject;
		}
		protected static Destination OnCtrlPr(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ControlPropertiesDestination(importer, GetThisBase(importer).MathObject);
		}
		/// <summary>
		/// The as-cast yields null when the math object does not implement IBarPositionPr, and
		/// BarPositionDestination then throws NullReferenceException when its element opens.
		/// </summary>
		protected static Destination OnBarPos(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new BarPositionDestination(importer, GetThisBase(importer).MathObject as IBarPositionPr);
		}
		/// <summary>
		/// As with OnBarPos, an object without IVerticalJustificationPr gives null, and
		/// VerticalJustificationDestination then throws NullReferenceException on open.
		/// </summary>
		protected static Destination OnVerticalJustification(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new VerticalJustificationDestination(importer, GetThisBase(importer).MathObject as IVerticalJustificationPr);
		}
		/// <summary>
		/// The as-cast passes null on when the object does not implement IGrowPr.
		/// </summary>
		protected static Destination OnGrow(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathObjectGrowDestination(importer, GetThisBase(importer).MathObject as IGrowPr);
		}
	}
	#endregion
	#region ControlPropertiesDestination
	/// <summary>
	/// Gathers run formatting for a math object: rPr is read into the importer's current position
	/// formatting, and at close a Clone of that formatting is assigned to the math object.
	/// </summary>
	public class ControlPropertiesDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly MathObject mathObject;
		static ElementHandlerTable CreateElementHandlerTable() {
			// RunPropertiesDestination writes into importer.Position.CharacterFormatting, not into
			// the math object, so the values reach the object only through ProcessElementClose.
			ElementHandlerTable result = new ElementHandlerTable {
				{ "rPr", (importer, reader) => { return new RunPropertiesDestination(importer, importer.Position.CharacterFormatting); }
				}
			};
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public ControlPropertiesDestination(WordProcessingMLBaseImporter importer, MathObject mathObject) : base(importer) {
			this.mathObject = mathObject;
		}
		/// <summary>
		/// Runs even when no rPr child was present, in which case the object receives a clone of
		/// whatever formatting the position already held; the position's formatting is not reset
		/// here.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			mathObject.CharacterFormatting = Importer.Position.CharacterFormatting.Clone();
		}
	}
	#endregion
	#region BarPositionDestination
	public class BarPositionDestination : ElementDestination {
		readonly IBarPositionPr barMathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public BarPositionDestination(WordProcessingMLBaseImporter importer, IBarPositionPr barMathObject) : base(importer) {
			this.barMathObject = barMathObject;
		}
		/// <summary>
		/// Only the exact, case-sensitive string "bot" gives true; "top", any other value or a
		/// missing attribute gives false.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			barMathObject.BarPositionAtBottom = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst) == "bot";
		}
	}
	#endregion
	#region VerticalJustificationDestination
	public class VerticalJustificationDestination : ElementDestination {
		readonly IVerticalJustificationPr mathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public VerticalJustificationDestination(WordProcessingMLBaseImporter importer, IVerticalJustificationPr mathObject) : base(importer) {
			this.mathObject = mathObject;
		}
		/// <summary>
		/// Same rule as BarPositionDestination: only "bot" sets bottom justification, and
		/// everything else, including no attribute, clears it.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			mathObject.IsVerticalJustificationBottom = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst) == "bot";
		}
	}
	#endregion
	#region MathParagraphDestination
	/// <summary>
	/// Base destination for math elements; the constructor creates an OMathPara, and subclasses
	/// assign their own object to mathObject in their constructors, which run after this one.
	/// </summary>
	public class MathParagraphDestination : ElementDestination {
		/// <summary>
		/// Lists the handlers used at this level; subclasses build their own tables from the static
		/// factories below, as the limit, matrix and integral destinations do.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable {
				{ "oMath", OnMath },
				{ "oMathParaPr", OnMathParaProperties },
				{ "r", OnRun },
				{ "acc", OnAccent },
				{ "bar", OnBar },
				{ "bookmarkStart", OnBookmarkStart },
				{ "bookmarkEnd", OnBookmarkEnd },
				{ "borderBox", OnBorderBox },
				{ "box", OnBox },
				{ "commentRangeEnd", OnCommentEnd },
				{ "commentRangeStart", OnCommentStart }
			};
			return result;
		}
		protected MathObject mathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public MathParagraphDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new OMathPara(importer.PieceTable);
		}
		/// <summary>
		/// Both open and close test the same capability flag, so the push here and the pop in
		/// ProcessElementClose stay paired as long as the flag does not change in between; when
		/// math is not allowed, nothing is pushed and no run is inserted.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			if(Importer.DocumentModel.DocumentCapabilities.MathEquationsAllowed) {
				Importer.MathTags.Push(new MathTag(mathObject));
				mathObject.StartRunIndex = Importer.PieceTable.InsertMathObjectStartRun(mathObject, Importer.Position, false);
			}
		}
		public override void ProcessElementClose(XmlReader reader) {
			if(Importer.DocumentModel.DocumentCapabilities.MathEquationsAllowed) {
				// The object comes from the popped tag rather than from the field, and this local
				// name hides the field.
				MathObject mathObject = Importer.MathTags.Pop().MathObject;
				// Whatever tag is current after the pop supplies the parent; when none is, Parent
				// is not assigned here.
				if(Importer.CurrentMathTag != null)
					mathObject.Parent = Importer.CurrentMathTag.MathObject;
				mathObject.EndRunIndex = Importer.PieceTable.InsertMathObjectEndRun(mathObject, Importer.Position, false);
				// Index is the list count before the add, so it equals the object's position: with
				// three objects already listed, Index is 3 and the object becomes the fourth
				// entry. A nested element closes before its enclosing one, so children are added
				// and indexed ahead of their parents.
				mathObject.Index = Importer.PieceTable.MathObjectList.Count;
				Importer.PieceTable.MathObjectList.Add(mathObject);
			}
		}
		/// <summary>
		/// Static handlers use this to reach the destination whose table is dispatching; the cast
		/// throws InvalidCastException if a different destination type is on top.
		/// </summary>
		static MathParagraphDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (MathParagraphDestination)importer.PeekDestination();
		}
		/// <summary>
		/// Passes this destination's current object, which is the OMathPara unless a subclass
		/// replaced it.
		/// </summary>
		static Destination OnMathParaProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathParagraphPropertiesDestination(importer, GetThis(importer).mathObject);
		}
		protected static Destination OnMathParagraph(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathParagraphDestination(importer);
		}
		protected static Destination OnMath(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathDestination(importer);
		}
		protected static Destination OnRun(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateRunDestination();
		}
		protected static Destination OnAccent(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new AccentDestination(importer);
		}
		protected static Destination OnFraction(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FractionDestination(importer);
		}
		protected static Destination OnLowerLimit(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new LowerLimitFunctionDestination(importer);
		}
		protected static Destination OnUpperLimit(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new UpperLimitFunctionDestination(importer);
		}
		protected static Destination OnContainerMoveFromStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromStartDestination();
		}
		protected static Destination OnContainerMoveFromEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromEndDestination();
		}
		protected static Destination OnContainerMoveToStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToStartDestination();
		}
		protected static Destination OnContainerMoveToEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToEndDestination();
		}
		protected static Destination OnMoveFrom(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveFromDestination();
		}
		protected static Destination OnMoveTo(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveToDestination();
		}
		protected static Destination OnSuperscript(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new SuperscriptDestination(importer);
		}
		protected static Destination OnSubscript(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new SubscriptDestination(importer);
		}
		protected static Destination OnSubSuperScript(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new SubSuperScriptDestination(importer);
		}
		protected static Destination OnPreSubSuperscript(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new PreSubSuperscriptDestination(importer);
		}
		protected static Destination OnRadical(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RadicalDestination(importer);
		}
		protected static Destination OnIntegral(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new IntegralDestination(importer);
		}
		protected static Destination OnDelimeter(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DelimiterDestination(importer);
		}
		protected static Destination OnFunction(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FunctionDestination(importer);
		}
		protected static Destination OnBar(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new BarDestination(importer);
		}
		protected static Destination OnMatrix(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MatrixDestination(importer);
		}
		/// <summary>
		/// The bookmark factories are the only ones here that receive the reader.
		/// </summary>
		protected static Destination OnBookmarkStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateBookmarkStartElementDestination(reader);
		}
		protected static Destination OnBookmarkEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateBookmarkEndElementDestination(reader);
		}
		protected static Destination OnBorderBox(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new BorderBoxDestination(importer);
		}
		protected static Destination OnBox(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new BoxDestination(importer);
		}
		protected static Destination OnCommentStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CommentStartElementDestination(importer);
		}
		protected static Destination OnCommentEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CommentEndElementDestination(importer);
		}
		protected static Destination OnBaseElement(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new BaseElementDestination(importer);
		}
		protected static Destination OnEquationArray(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new EquationArrayDestination(importer);
		}
		protected static Destination OnGroupChr(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new GroupCharacterDestination(importer);
		}
		protected static Destination OnDeleted(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateDeletedRunContentDestination();
		}
		protected static Destination OnInserted(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateInsertedRunContentDestianation();
		}
		protected static Destination OnRangePermissionStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RangePermissionStartElementDestination(importer);
		}
		protected static Destination OnRangePermissionEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RangePermissionEndElementDestination(importer);
		}
		protected static Destination OnPhantomFunction(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new PhantomFunctionDestination(importer);
		}
		/// <summary>
		/// The as-cast gives null when the current object is not a BaseArgumentObject, and that
		/// null is what ArgumentPropertiesDestination receives.
		/// </summary>
		protected static Destination OnArgumentProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ArgumentPropertiesDestination(importer, GetThis(importer).mathObject as BaseArgumentObject);
		}
	}
	#endregion
	#region MathParagraphPropertiesDestination
	/// <summary>
	/// Handles the math paragraph properties element, of which only jc is read; it carries the math
	/// object on to the justification destination.
	/// </summary>
	public class MathParagraphPropertiesDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly MathObject mathObject;
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("jc", OnJustification);
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public MathParagraphPropertiesDestination(WordProcessingMLBaseImporter importer, MathObject mathObject) : base(importer) {
			this.mathObject = mathObject;
		}
		static MathParagraphPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (MathParagraphPropertiesDestination) importer.PeekDestination();
		}
		static Destination OnJustification(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathParagraphPropertiesJustificationDestination(importer, GetThis(importer).mathObject);
		}
	}
	#endregion
	#region MathParagraphPropertiesJustificationDestination
	public class MathParagraphPropertiesJustificationDestination : ElementDestination {
		readonly MathObject mathObject;
		protected internal override ElementHandlerTable ElementHandlerTable { get { return new ElementHandlerTable(); } }
		public MathParagraphPropertiesJustificationDestination(WordProcessingMLBaseImporter importer, MathObject mathObject)
			: base(importer) {
			this.mathObject = mathObject;
		}
		/// <summary>
		/// Looks val up in the justification table it shares with WordProcessingMLBaseExporter,
		/// passing MathParagraphJustification.Default as the fallback; a missing or empty val means
		/// ChangeJustification is not called at all.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string alignmentValue = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			if(!String.IsNullOrEmpty(alignmentValue))
				mathObject.ChangeJustification(Importer.GetWpEnumValueCore(alignmentValue, WordProcessingMLBaseExporter.mathParagraphJustificationTable.Value, MathParagraphJustification.Default));
		}
	}
	#endregion
	#region MathTag
	/// <summary>
	/// Entry on the importer's MathTags stack; it only holds the math object that
	/// MathParagraphDestination pushes on open and pops on close.
	/// </summary>
	public class MathTag {
		readonly MathObject mathObject;
		public MathTag(MathObject mathObject) {
			this.mathObject = mathObject;
		}
		public MathObject MathObject { get { return mathObject; } }
	}
	#endregion
	/// <summary>
	/// Replaces the paragraph object with a MatrixObject and handles base elements, matrix
	/// properties and rows.
	/// </summary>
	public class MatrixDestination : MathParagraphDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("e", OnBaseElement);
			// mPr receives this destination's MatrixObject through GetThis, while each mr row gets
			// a new destination with no link to it.
			result.Add("mPr", (importer, reader) => new MatrixPropertiesDestination(importer, GetThis(importer).MatrixMathObject));
			result.Add("mr", (importer, reader) => new MatrixRowDestination(importer));
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected MatrixObject MatrixMathObject { get { return (MatrixObject)mathObject; } }
		public MatrixDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			mathObject = new MatrixObject(importer.PieceTable);
		}
		static MatrixDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (MatrixDestination)importer.PeekDestination();
		}
	}
}
