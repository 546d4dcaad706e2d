/*
 * Reads an argument element of a math structure, together with its argument size.
 * BaseElementDestination builds a BaseArgumentObject and maps each child element name it accepts
 * to a static handler on MathParagraphDestination. Those children include nested math structures,
 * bookmarks, comments, permissions and revision marks. ArgumentPropertiesDestination is given a
 * BaseArgumentObject and handles argSz by opening ArgumentSizeDestination on that object, which
 * writes the size when the element opens.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region BaseElementDestination
	public class BaseElementDestination : MathParagraphDestination {
		/// <summary>
		/// The cast is valid because the constructor stores a BaseArgumentObject in mathObject.
		/// </summary>
		protected BaseArgumentObject ArgumentObject { get { return (BaseArgumentObject)mathObject; } }
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// One static table is shared by all instances. Each key is a local element name mapped to
		/// a static handler, so a handler must reach the current destination through the importer
		/// rather than through an instance.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("acc", new ElementHandler(MathParagraphDestination.OnAccent));
			result.Add("argPr", new ElementHandler(MathParagraphDestination.OnArgumentProperties));
			result.Add("bar", new ElementHandler(MathParagraphDestination.OnBar));
			result.Add("bookmarkStart", new ElementHandler(MathParagraphDestination.OnBookmarkStart));
			result.Add("bookmarkEnd", new ElementHandler(MathParagraphDestination.OnBookmarkEnd));
			result.Add("borderBox", new ElementHandler(MathParagraphDestination.OnBorderBox));
			result.Add("box", new ElementHandler(MathParagraphDestination.OnBox));
			result.Add("commentRangeEnd", new ElementHandler(MathParagraphDestination.OnCommentEnd));
			result.Add("commentRangeStart", new ElementHandler(MathParagraphDestination.OnCommentStart));
			result.Add("d", new ElementHandler(MathParagraphDestination.OnDelimeter));
			result.Add("del", new ElementHandler(MathParagraphDestination.OnDeleted));
			result.Add("eqArr", new ElementHandler(MathParagraphDestination.OnEquationArray));
			result.Add("f", new ElementHandler(MathParagraphDestination.OnFraction));
			result.Add("func", new ElementHandler(MathParagraphDestination.OnFunction));
			result.Add("groupChr", new ElementHandler(MathParagraphDestination.OnGroupChr));
			result.Add("ins", new ElementHandler(MathParagraphDestination.OnInserted));
			result.Add("limLow", new ElementHandler(MathParagraphDestination.OnLowerLimit));
			result.Add("limUpp", new ElementHandler(MathParagraphDestination.OnUpperLimit));
			result.Add("m", new ElementHandler(MathParagraphDestination.OnMatrix));
			result.Add("moveFrom", new ElementHandler(MathParagraphDestination.OnMoveFrom));
			result.Add("moveFromRangeStart", new ElementHandler(MathParagraphDestination.OnContainerMoveFromStart));
			result.Add("moveFromRangeEnd", new ElementHandler(MathParagraphDestination.OnContainerMoveFromEnd));
			result.Add("moveTo", new ElementHandler(MathParagraphDestination.OnMoveTo));
			result.Add("moveToRangeStart", new ElementHandler(MathParagraphDestination.OnContainerMoveToStart));
			result.Add("moveToRangeEnd", new ElementHandler(MathParagraphDestination.OnContainerMoveToEnd));
			result.Add("nary", new ElementHandler(MathParagraphDestination.OnIntegral));
			result.Add("oMath", new ElementHandler(MathParagraphDestination.OnMath));
			result.Add("oMathPara", new ElementHandler(MathParagraphDestination.OnMathParagraph));
			result.Add("permStart", new ElementHandler(MathParagraphDestination.OnRangePermissionStart));
			result.Add("permEnd", new ElementHandler(MathParagraphDestination.OnRangePermissionEnd));
			result.Add("phant", new ElementHandler(MathParagraphDestination.OnPhantomFunction));
			result.Add("r", new ElementHandler(MathParagraphDestination.OnRun));
			result.Add("rad", new ElementHandler(MathParagraphDestination.OnRadical));
			result.Add("sPre", new ElementHandler(MathParagraphDestination.OnPreSubSuperscript));
			result.Add("sSub", new ElementHandler(MathParagraphDestination.OnSubscript));
			result.Add("sSubSup", new ElementHandler(MathParagraphDestination.OnSubSuperScript));
			result.Add("sSup", new ElementHandler(MathParagraphDestination.OnSuperscript));
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public BaseElementDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// Each e element gets a new BaseArgumentObject, stored in the inherited mathObject
			// field.
			this.mathObject = new BaseArgumentObject(importer.PieceTable);
		}
	}
	#endregion
	#region ArgumentPropertiesDestination
	public class ArgumentPropertiesDestination : ElementDestination {
		/// <summary>
		/// The object that argSz writes into; it is supplied by the creator of this destination
		/// rather than created here.
		/// </summary>
		readonly BaseArgumentObject argumentObject;
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("argSz", OnArgumentSize);
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public ArgumentPropertiesDestination(WordProcessingMLBaseImporter importer, BaseArgumentObject argumentObject)
			: base(importer) {
			this.argumentObject = argumentObject;
		}
		/// <summary>
		/// OnArgumentSize relies on this destination being the importer's top destination when
		/// argSz starts; otherwise the cast throws.
		/// </summary>
		static ArgumentPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (ArgumentPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnArgumentSize(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Passes the stored argument object on, so the size is written to the object this
			// argPr belongs to.
			return new ArgumentSizeDestination(importer, GetThis(importer).argumentObject);
		}
	}
	#endregion
	#region ArgumentSizeDestination
	/// <summary>
	/// Holds only the target object; all its work happens in ProcessElementOpen when the element
	/// starts.
	/// </summary>
	public class ArgumentSizeDestination : LeafElementDestination {
		readonly BaseArgumentObject argumentObject;
		public ArgumentSizeDestination(WordProcessingMLBaseImporter importer, BaseArgumentObject argumentObject)
			: base(importer) {
			this.argumentObject = argumentObject;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// A missing val falls back to 0, which is then stored; for example, an argSz with no
			// val sets ArgumentSize to 0.
			int val = Importer.GetIntegerValue(reader, "val", Importer.WordProcessingMathNamespaceConst, 0);
			// The -2 to 2 range is checked only by Debug.Assert, which runs in debug builds;
			// release builds store the parsed value as read, so 3 stays 3.
			System.Diagnostics.Debug.Assert(val >= -2 && val <= 2);
			argumentObject.ArgumentSize = val;
		}
	}
	#endregion
}
