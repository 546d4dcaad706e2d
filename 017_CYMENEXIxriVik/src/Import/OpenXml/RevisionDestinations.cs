/*
 * Turns tracked-revision elements met during WordprocessingML import into revision records. Each
 * destination reads the w:author and w:date attributes when its element opens. Some build an
 * ImportRevisionInfo and pass it to a holder destination when the element closes. Others keep the
 * info and route child content through a shared handler table. Run-level destinations instead
 * create a Revision, make it the input position's current revision while children import, and
 * clear it on close. Move destinations record the run index range they enclose in the importer's
 * move lists.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import;
using System.Globalization;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region InsertedTableCellDestination
	/// <summary>
	/// Leaf destination for a table-cell insertion mark found inside cell properties. It accepts no
	/// child elements and hands its info to the holder destination when the element closes.
	/// </summary>
	public class InsertedTableCellDestination : LeafInsertDeleteRevisionDestinationBase<ImportTableCellInsertRevisionInfo> {
		public InsertedTableCellDestination(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportTableCellInsertRevisionInfo> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		/// <summary>
		/// Called from AssignInfo during ProcessElementOpen, with the importer's current piece
		/// table and the attributes already read.
		/// </summary>
		protected override ImportTableCellInsertRevisionInfo CreateRevisionInfo(Model.PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportTableCellInsertRevisionInfo(pieceTable, author, dateTime);
		}
       }
	#endregion
	#region RevisionDestinationBase
	/// <summary>
	/// Base for revision elements whose author and date are captured into an ImportRevisionInfo
	/// rather than applied to the model at once.
	/// </summary>
	public abstract class RevisionDestinationBase<T> : ElementDestination where T : ImportRevisionInfo {
		#region Properties
		/// <summary>
		/// Null until ProcessElementOpen has run, so a subclass override that reads it in its own
		/// open handler must call base first.
		/// </summary>
		protected T RevisionInfo { get; set; }
		#endregion
		#region Methods
		/// <summary>
		/// Each revision kind supplies its own info type here; author may be null and dateTime may
		/// be null when the attributes are absent.
		/// </summary>
		protected abstract T CreateRevisionInfo(Model.PieceTable pieceTable, string author, DateTime? dateTime);
		#endregion
		protected RevisionDestinationBase(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The base open runs first, then the info is built from the element's attributes, while
		/// the reader is still positioned on the start tag.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			AssignInfo(reader);
		}
		/// <summary>
		/// Virtual so a subclass can read extra attributes or build the info differently; the
		/// default reads author and date and stores the result in RevisionInfo.
		/// </summary>
		protected virtual void AssignInfo(XmlReader reader) {
			string author = ReadAuthor(reader);
			DateTime? dateTime = ReadDateTime(reader);
			RevisionInfo = CreateRevisionInfo(Importer.PieceTable, author, dateTime);
		}
		/// <summary>
		/// Reads the attribute in the importer's WordprocessingML namespace; XmlReader.GetAttribute
		/// returns null when the attribute is absent.
		/// </summary>
		string ReadAuthor(XmlReader reader) {
			return reader.GetAttribute("author", Importer.WordProcessingNamespaceConst);
		}
		/// <summary>
		/// A missing or empty date gives null. With AdjustToUniversal, a value that carries an
		/// offset is converted to UTC. If TryParse fails, result keeps its default DateTime value,
		/// which is returned instead of null.
		/// </summary>
		DateTime? ReadDateTime(XmlReader reader) {
			string str = reader.GetAttribute("date", Importer.WordProcessingNamespaceConst);
			if (string.IsNullOrEmpty(str))
				return null;
			DateTime result;
			DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out result);
			return result;
		}
	}
	#endregion
	#region RevisionInsidePropertiesDestinationBase
	/// <summary>
	/// Base for revision marks found inside a property element. The destination does not keep its
	/// result: it passes RevisionInfo to the holder destination that created it.
	/// </summary>
	public abstract class RevisionInsidePropertiesDestinationBase<T> : RevisionDestinationBase<T> where T : ImportRevisionInfo {
		#region Properties
		protected IRevisionHolderDestination<T> RevisionHolderDestination { get; private set; }
		#endregion
		/// <summary>
		/// The holder is stored for the lifetime of the destination and written to only on close.
		/// </summary>
		protected RevisionInsidePropertiesDestinationBase(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<T> revisionHolderDestination)
			: base(importer) {
			RevisionHolderDestination = revisionHolderDestination;
		}
		/// <summary>
		/// The holder receives the info only after base close, so before this element ends the
		/// holder still has whatever it held earlier.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			RevisionHolderDestination.RevisionInfo = RevisionInfo;
		}
	}
	#endregion
	#region FormatChangeRevisionDestinationBase
	/// <summary>
	/// Adds nothing to its base; format-change destinations derive from it and get the same
	/// hand-to-holder behaviour.
	/// </summary>
	public abstract class FormatChangeRevisionDestinationBase<T> : RevisionInsidePropertiesDestinationBase<T> where T : ImportRevisionInfo {
		protected FormatChangeRevisionDestinationBase(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<T> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		} 
	}
	#endregion
	#region LeafInsertDeleteRevisionDestinationBase
	/// <summary>
	/// Base for insert and delete marks that carry only attributes and no nested content.
	/// </summary>
	public abstract class LeafInsertDeleteRevisionDestinationBase<T> : RevisionInsidePropertiesDestinationBase<T> where T : ImportRevisionInfo {
		protected LeafInsertDeleteRevisionDestinationBase(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<T> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		/// <summary>
		/// The empty table gives child elements of a leaf mark no handler.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return CYMENEX.IxriVik.Import.OpenXml.ElementHandlerTable.Empty; } }
	}
	#endregion
	#region WrappingRevisionDestinationBase
	/// <summary>
	/// Base for revision elements that wrap document content. Their info is kept on the destination
	/// while runs and other inline elements inside are dispatched through the table below.
	/// </summary>
	public abstract class WrappingRevisionDestinationBase<T> : RevisionDestinationBase<T> where T : ImportRevisionInfo {
		/// <summary>
		/// A static field in a generic class exists once per closed type, so each T builds this
		/// table once and all its instances share it.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Maps each child element's local name to a factory that returns the destination for that
		/// child. The same names appear in the InsertDeleteRunContentDestinationBase table.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("bookmarkEnd", OnBookmarkEnd);
			result.Add("bookmarkStart", OnBookmarkStart);
			result.Add("commentRangeEnd", OnCommentEnd);
			result.Add("commentRangeStart", OnCommentStart);
			result.Add("customXml", OnCustomXml);
			// Nested del, ins, moveFrom and moveTo go back through importer factories, so a
			// revision inside another revision gets its own destination.
			result.Add("del", OnDeleted);
			result.Add("ins", OnInserted);
			result.Add("moveFrom", OnMoveFrom);
			result.Add("moveFromRangeEnd", OnContainerMoveFromEnd);
			result.Add("moveFromRangeStart", OnContainerMoveFromStart);
			result.Add("moveTo", OnMoveTo);
			result.Add("moveToRangeEnd", OnContainerMoveToEnd);
			result.Add("moveToRangeStart", OnContainerMoveToStart);
			result.Add("permEnd", OnRangePermissionEnd);
			result.Add("permStart", OnRangePermissionStart);
			result.Add("r", OnRun);
			result.Add("sdt", OnStructuredDocument);
			result.Add("oMathPara", OnMathParagraph);
			result.Add("oMath", OnMath);
			result.Add("smartTag", OnSmartTag);
			result.Add("eqArr", OnEquationArray);
			result.Add("phant", OnPhantomFunction);
			return result;
		}
		/// <summary>
		/// Only the bookmark handlers pass the reader on, because the importer's bookmark factories
		/// take it; the other handlers ignore their reader argument.
		/// </summary>
		static Office.Destination OnBookmarkStart(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateBookmarkStartElementDestination(reader);
		}
		static Office.Destination OnBookmarkEnd(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateBookmarkEndElementDestination(reader);
		}
		static Office.Destination OnRangePermissionStart(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new RangePermissionStartElementDestination(importer);
		}
		static Office.Destination OnRangePermissionEnd(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new RangePermissionEndElementDestination(importer);
		}
		static Office.Destination OnCommentStart(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new CommentStartElementDestination(importer);
		}
		static Office.Destination OnCommentEnd(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new CommentEndElementDestination(importer);
		}
		static Office.Destination OnStructuredDocument(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new StructuredDocumentDestination(importer);
		}
		static Office.Destination OnMathParagraph(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathParagraphDestination(importer);
		}
		static Office.Destination OnMath(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathDestination(importer);
		}
		static Office.Destination OnCustomXml(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new CustomXmlDestination(importer);
		}
		/// <summary>
		/// The deleted and inserted run factories come from the importer, so the concrete
		/// destination types are chosen there.
		/// </summary>
		static Office.Destination OnDeleted(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateDeletedRunContentDestination();
		}
		static Office.Destination OnInserted(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateInsertedRunContentDestianation();
		}
		static Office.Destination OnContainerMoveFromStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromStartDestination();
		}
		static Office.Destination OnContainerMoveFromEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromEndDestination();
		}
		static Office.Destination OnContainerMoveToStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToStartDestination();
		}
		static Office.Destination OnContainerMoveToEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToEndDestination();
		}
		static Office.Destination OnMoveFrom(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveFromDestination();
		}
		static Office.Destination OnMoveTo(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveToDestination();
		}
		/// <summary>
		/// Runs inside the wrapping element are created by the importer, which places them at its
		/// current position.
		/// </summary>
		static Office.Destination OnRun(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateRunDestination();
		}
		static Office.Destination OnSmartTag(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new SmartTagDestination(importer);
		}
		static Office.Destination OnEquationArray(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new EquationArrayDestination(importer);
		}
		static Office.Destination OnPhantomFunction(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new PhantomFunctionDestination(importer);
		}
		protected WrappingRevisionDestinationBase(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Returns the shared static table, so every wrapping revision of the same T dispatches
		/// identically.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region RunRevisionDestinationBase
	/// <summary>
	/// Base for run-level ins and del elements. Instead of collecting info for later, it creates a
	/// Revision at once and sets it on the input position, so content imported inside the element
	/// carries it.
	/// </summary>
	public abstract class RunRevisionDestinationBase<T> : ElementDestination where T : Revision {
		#region Fields
		/// <summary>
		/// Holds the revision from open to close, so EndUpdateRevision receives the same object
		/// that BeginUpdateRevision got.
		/// </summary>
		T revision = null;
		#endregion
		protected RunRevisionDestinationBase(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region Methods
		/// <summary>
		/// Receives the author and date attributes, either of which may be null.
		/// </summary>
		protected abstract T CreateRevision(string author, DateTime? dateTime);
		protected abstract void SetInputPositionRevision(T revision);
		/// <summary>
		/// Order matters here. Attributes are read, the revision is created, it is made the input
		/// position's revision, and only then is BeginUpdateRevision called, so the hook runs with
		/// the revision already active.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
		    string author = ReadAuthor(reader);
			DateTime? dateTime = ReadDateTime(reader);
			revision = CreateRevision(author, dateTime);
			SetInputPositionRevision(revision);
			BeginUpdateRevision(revision);
		}
		/// <summary>
		/// EndUpdateRevision runs before the base close, mirroring the open order: the subclass
		/// hook wraps the whole base lifetime of the element.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			EndUpdateRevision(revision);
			base.ProcessElementClose(reader);
		}
		/// <summary>
		/// Both hooks are empty by default; subclasses override them to bracket the processing of
		/// the revision's content.
		/// </summary>
		protected virtual void BeginUpdateRevision(T revision) {
		}
		protected virtual void EndUpdateRevision(T revision) {
		}
		#endregion
		string ReadAuthor(XmlReader reader) {
			return reader.GetAttribute("author", Importer.WordProcessingNamespaceConst);
		}
		/// <summary>
		/// Same date rules as RevisionDestinationBase: empty or missing gives null, and an
		/// unparsable value gives the default DateTime.
		/// </summary>
		DateTime? ReadDateTime(XmlReader reader) {
			string str = reader.GetAttribute("date", Importer.WordProcessingNamespaceConst);
			if (string.IsNullOrEmpty(str))
				return null;
			DateTime result;
			DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out result);
			return result;
		}
	}
	#endregion
	#region InsertDeleteRunContentDestinationBase
	/// <summary>
	/// Run-content destination for ins and del wrappers. It adds a child handler table and clears
	/// the input position's revision after the element closes.
	/// </summary>
	public abstract class InsertDeleteRunContentDestinationBase<T> : RunRevisionDestinationBase<T> where T : Revision {
		/// <summary>
		/// Built once per closed generic type, with the same element-to-factory entries as the
		/// WrappingRevisionDestinationBase table.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("bookmarkEnd", OnBookmarkEnd);
			result.Add("bookmarkStart", OnBookmarkStart);
			result.Add("commentRangeEnd", OnCommentEnd);
			result.Add("commentRangeStart", OnCommentStart);
			result.Add("customXml", OnCustomXml);
			result.Add("del", OnDeleted);
			result.Add("ins", OnInserted);
			result.Add("moveFrom", OnMoveFrom);
			result.Add("moveFromRangeEnd", OnContainerMoveFromEnd);
			result.Add("moveFromRangeStart", OnContainerMoveFromStart);
			result.Add("moveTo", OnMoveTo);
			result.Add("moveToRangeEnd", OnContainerMoveToEnd);
			result.Add("moveToRangeStart", OnContainerMoveToStart);
			result.Add("permEnd", OnRangePermissionEnd);
			result.Add("permStart", OnRangePermissionStart);
			result.Add("r", OnRun);
			result.Add("sdt", OnStructuredDocument);
			result.Add("oMathPara", OnMathParagraph);
			result.Add("oMath", OnMath);
			result.Add("smartTag", OnSmartTag);
			result.Add("eqArr", OnEquationArray);
			result.Add("phant", OnPhantomFunction);
			return result;
		}
		static Office.Destination OnBookmarkStart(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateBookmarkStartElementDestination(reader);
		}
		static Office.Destination OnBookmarkEnd(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateBookmarkEndElementDestination(reader);
		}
		static Office.Destination OnRangePermissionStart(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new RangePermissionStartElementDestination(importer);
		}
		static Office.Destination OnRangePermissionEnd(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new RangePermissionEndElementDestination(importer);
		}
		static Office.Destination OnCommentStart(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new CommentStartElementDestination(importer);
		}
		static Office.Destination OnCommentEnd(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new CommentEndElementDestination(importer);
		}
		static Office.Destination OnStructuredDocument(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new StructuredDocumentDestination(importer);
		}
		static Office.Destination OnMathParagraph(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathParagraphDestination(importer);
		}
		static Office.Destination OnMath(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathDestination(importer);
		}
		static Office.Destination OnCustomXml(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new CustomXmlDestination(importer);
		}
		static Office.Destination OnDeleted(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateDeletedRunContentDestination();
		}
		static Office.Destination OnInserted(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateInsertedRunContentDestianation();
		}
		static Office.Destination OnContainerMoveFromStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromStartDestination();
		}
		static Office.Destination OnContainerMoveFromEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromEndDestination();
		}
		static Office.Destination OnContainerMoveToStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToStartDestination();
		}
		static Office.Destination OnContainerMoveToEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToEndDestination();
		}
		static Office.Destination OnMoveFrom(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveFromDestination();
		}
		static Office.Destination OnMoveTo(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveToDestination();
		}
		static Office.Destination OnRun(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return importer.CreateRunDestination();
		}
		static Office.Destination OnSmartTag(WordProcessingMLBaseImporter importer,XmlReader reader) {
			return new SmartTagDestination(importer);
		}
		static Office.Destination OnEquationArray(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new EquationArrayDestination(importer);
		}
		/// <summary>
		/// Declared protected, unlike the other handlers, so derived classes can call it directly.
		/// </summary>
		protected static Office.Destination OnPhantomFunction(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new PhantomFunctionDestination(importer);
		}
		#region Methods
		/// <summary>
		/// Each subclass undoes what SetInputPositionRevision set, so the revision stops applying
		/// once the element ends.
		/// </summary>
		protected abstract void ResetInputPositionRevision();
		#endregion
		protected InsertDeleteRunContentDestinationBase(WordProcessingMLBaseImporter importer) : base(importer) { }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// The reset comes after base close, so EndUpdateRevision still sees the revision active,
		/// and content after this element is imported without it.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			ResetInputPositionRevision();
		}
	}
	#endregion
	#region MoveRevisionDestinationBase
	/// <summary>
	/// Base for moveFrom and moveTo wrappers. It registers the info with the importer and records
	/// the first and last run indexes imported inside the element.
	/// </summary>
	public abstract class MoveRevisionDestinationBase<T> : WrappingRevisionDestinationBase<T> where T : ImportMoveRevisionInfo {
		protected MoveRevisionDestinationBase(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// RevisionInfo exists only after base open, so it must be used after that call. Adding
			// it at open time orders MoveRevisions by opening tags in the document.
			Importer.MoveRevisions.Add(RevisionInfo);
			// Points at the run after the current one. For example, if CurrentRunIndex is 4 at
			// open, StartRunIndex is 5; if two runs inside each advance the index by one, close
			// sees 6, giving the range 5 to 6.
			RevisionInfo.StartRunIndex = Importer.Position.CurrentRunIndex + 1;
		}
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			// Set after base close to the index of the last run at that moment. If no run was
			// added inside, EndRunIndex ends one below StartRunIndex.
			RevisionInfo.EndRunIndex = Importer.Position.CurrentRunIndex;
		}
	}
	#endregion
	#region MoveRunDestination
	/// <summary>
	/// Move wrapper at run level. It also links the move to the importer's current revision
	/// bookmark.
	/// </summary>
	public abstract class MoveRunDestination<T> : MoveRevisionDestinationBase<T> where T : ImportMoveRevisionInfo {
		protected MoveRunDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// ResetMerging is called at both boundaries, after the start index is fixed on open
			// and after the end index is fixed on close.
			DocumentModel.ResetMerging();
			// Copies the bookmark that is current at open time; a later change to
			// CurrentRevisionBookmark does not affect this info.
			RevisionInfo.BookmarkInfo = Importer.CurrentRevisionBookmark;
		}
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			DocumentModel.ResetMerging();
		}
	}
	#endregion
	#region MoveParagraphRunRevisionDestination
	/// <summary>
	/// Move wrapper whose info is also queued for handling at paragraph level.
	/// </summary>
	public abstract class MoveParagraphRunRevisionDestination<T> : MoveRevisionDestinationBase<T> where T : ImportMoveRevisionInfo {
		protected MoveParagraphRunRevisionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			// Queued only after base close has set EndRunIndex, so every entry in
			// DeferredParagraphRevisions has both ends of its run range.
			Importer.DeferredParagraphRevisions.Add(RevisionInfo);
		}
	}
	#endregion
}
