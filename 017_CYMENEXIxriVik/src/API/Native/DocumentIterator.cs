/*
 * Walks a range of a document model run by run and yields document elements (section and paragraph
 * boundaries, text pieces, pictures, text boxes, hyperlinks and accessory-iterator elements),
 * filtered by a DocumentElementType mask. DocumentIterator drives the walk: on each MoveNext it
 * offers the first section and first paragraph once, then, for each run, asks the accessory
 * iterators first and then either the run checker or the text splitter, calling NextRun only when
 * nothing was produced. The RunCheckerState classes each serve part of the mask against one shared
 * DocumentIteratorState and keep AlreadyChecked flags, so that several elements found at one run
 * come out over successive calls in a fixed order. Composite states chain child states and count
 * as checked when they were skipped by the mask or all their children are done.
 */
namespace CYMENEX.IxriVik.API.Native
{
	#region Using Directives
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.API.Native.Implementation;
	using CYMENEX.Office.API.Internal;
	using CYMENEX.Utils;
	#endregion
	/// <summary>
	/// Forward-only enumerator over the elements of a range; it throws instead of continuing once
	/// the document has changed.
	/// </summary>
	public class DocumentIterator : IEnumerator<IDocumentElement>
	{
		#region Fields
		/// <summary>
		/// Supplies the runs that are walked; its IsMain flag also decides whether section
		/// properties are available.
		/// </summary>
		readonly PieceTable pieceTable;
		/// <summary>
		/// Null before the first successful MoveNext, after Reset and after MoveNext has returned
		/// false.
		/// </summary>
		IDocumentElement currentElement;
		/// <summary>
		/// Elements from these iterators take priority over run elements at the same position, and
		/// the manager gives the text splitter the nearest position of its next element.
		/// </summary>
		readonly AccessoryIteratorsManager iteratorsManager;
		/// <summary>
		/// Position, current run, paragraph and section indexes and range limits, passed to the run
		/// checker, text splitter and accessory iterators on every call so they all see the same
		/// place.
		/// </summary>
		readonly DocumentIteratorState currentState;
		readonly RunChecker runChecker;
		readonly TextSplitter textSplitter;
		/// <summary>
		/// These two flags make the first-section and first-paragraph checks run only once per
		/// enumeration; Reset clears them.
		/// </summary>
		bool firstSectionChecked;
		bool firstParagraphChecked;
		#endregion
		/// <summary>
		/// The cast means only NativeDocumentRange ranges are accepted; any other DocumentRange
		/// implementation raises InvalidCastException here.
		/// </summary>
		public DocumentIterator(DocumentRange range, bool visibleTextOnly = false)
			: this(((NativeDocumentRange)range).PieceTable, ((NativeDocumentRange)range).MainDocument.UnitConverter, range.Start.ToInt(), range.Length, visibleTextOnly)
		{
		}
		/// <summary>
		/// Covers the whole sub-document, from position 0 for its full Length.
		/// </summary>
		public DocumentIterator(SubDocument document, bool visibleTextOnly = false)
			: this(document, 0, document.Length, visibleTextOnly)
		{
		}
		public DocumentIterator(SubDocument document, int start, int length, bool visibleTextOnly = false)
			: this((NativeSubDocument)document, start, length, visibleTextOnly)
		{
		}
		internal DocumentIterator(NativeSubDocument subDocument, int start, int length, bool visibleTextOnly)
			: this(subDocument.PieceTable, subDocument.UnitConverter, start, length, visibleTextOnly)
		{
		}
		/// <summary>
		/// Every public constructor ends here; length is checked as non-negative before any state
		/// is built.
		/// </summary>
		internal DocumentIterator(PieceTable pieceTable, UnitConverter unitConverter, int start, int length, bool visibleTextOnly)
		{
			Guard.ArgumentNonNegative(length, "length");
			this.pieceTable = pieceTable;
			this.currentState = new DocumentIteratorState(pieceTable, unitConverter, start, length);
			this.runChecker = new RunChecker();
			this.textSplitter = new TextSplitter(this.pieceTable, visibleTextOnly);
			this.iteratorsManager = new AccessoryIteratorsManager(this.pieceTable, unitConverter);
			// Puts all helpers at the start of the range so the first MoveNext begins with the
			// first-section check.
			Reset();
		}
		#region IEnumerator<IDocumentElement> Members
		public IDocumentElement Current
		{
			get { return this.currentElement; }
		}
		internal DocumentIteratorState IteratorState { get { return this.currentState; } }
		internal RunChecker RunChecker { get { return this.runChecker; } }
		/// <summary>
		/// Same as MoveNext with DocumentElementType.All, so no kind of element is filtered out.
		/// </summary>
		public bool MoveNext()
		{
			return MoveNext(DocumentElementType.All);
		}
		/// <summary>
		/// Each step returns as soon as it yields an element and leaves the state on the same run,
		/// so the next call resumes from the point where this one stopped.
		/// </summary>
		public bool MoveNext(DocumentElementType elementType)
		{
			// Checked on every call, so an edit made during enumeration makes the next MoveNext
			// throw rather than return stale elements.
			if (!CheckChanges())
				throw new InvalidOperationException("Document content was changed");
			// CheckFirstSection sets its flag before checking, so if it yields an element the
			// first-paragraph check is left for the following call.
			if (!firstSectionChecked)
				if (CheckFirstSection(elementType))
					return true;
			if (!firstParagraphChecked)
				if (CheckFirstParagraph(elementType))
					return true;
			// One pass per run: accessory iterators first, then non-text runs through the run
			// checker, or text runs through the text splitter.
			while (!currentState.IsFinished)
			{
				if (CheckAccessoryIterators(elementType))
					return true;
				this.currentState.IsAtSplittedTextRun = false;
				if (!currentState.IsAtTextRun)
				{
					if (CheckRun(elementType))
						return true;
				}
				else
				{
					// When the mask asks for neither text nor custom footnote or endnote marks,
					// the text of the run is skipped and only accessory elements positioned inside
					// it are looked for.
					if (CanCheckText(elementType))
					{
						if (CheckText(elementType))
							return true;
					}
					else
						if (CheckAccessoryIteratorsFurtherPosition(elementType))
							return true;
				}
				// Nothing more to report at this run, so the state advances to the next one.
				currentState.NextRun();
			}
			// Once the range is exhausted Current becomes null and every further call returns
			// false, after the change check.
			this.currentElement = null;
			return false;
		}
		/// <summary>
		/// True when the mask asks for text or either custom mark; for example ParagraphStart|Text
		/// gives true, while ParagraphStart alone gives false.
		/// </summary>
		bool CanCheckText(DocumentElementType elementType)
		{
			return ((elementType & DocumentElementType.Text) != 0) || ((elementType & DocumentElementType.FootnoteCustomMark) != 0) || ((elementType & DocumentElementType.EndnoteCustomMark) != 0);
		}
		/// <summary>
		/// Restarts the enumeration: both first-check flags are cleared, so the first section and
		/// paragraph are offered again.
		/// </summary>
		public void Reset()
		{
			this.firstSectionChecked = false;
			this.firstParagraphChecked = false;
			this.currentElement = null;
			this.currentState.Reset();
			this.iteratorsManager.Reset();
			this.runChecker.Reset();
		}
		#endregion
		/// <summary>
		/// Computed on every read from the paragraph the state is currently in.
		/// </summary>
		public ReadOnlyParagraphProperties CurrentParagraphProperties
		{
			get
			{
				return runChecker.GetCurrentReadOnlyParagraphProperties(currentState);
			}
		}
		/// <summary>
		/// Null unless the piece table is the main one.
		/// </summary>
		public ReadOnlySectionsProperties CurrentSectionProperties
		{
			get
			{
				return pieceTable.IsMain ? this.runChecker.GetCurrentReadOnlySectionProperties(currentState) : null;
			}
		}
		public int CurrentParagraphIndex
		{
			get
			{
				return this.currentState.CurrentParagraphIndex.ToInt();
			}
		}
		public int CurrentSectionIndex
		{
			get
			{
				return this.currentState.CurrentSectionIndex.ToInt();
			}
		}
		#region IEnumerator Members
		object IEnumerator.Current
		{
			get { return Current; }
		}
		#endregion
		/// <summary>
		/// The &amp;&amp; short-circuits, so the accessory iterators are only asked after the
		/// iterator state has passed its own check.
		/// </summary>
		private bool CheckChanges()
		{
			return currentState.CheckChanges() && iteratorsManager.CheckChanges();
		}
		/// <summary>
		/// The position is rechecked only when the run checker has no run in progress.
		/// </summary>
		private bool CheckAccessoryIterators(DocumentElementType elementType)
		{
			if (!this.runChecker.HasProcessingRun())
				currentState.CheckCurrentPosition();
			if (this.iteratorsManager.IsAccessoryIteratorElement(elementType, currentState))
			{
				this.currentElement = iteratorsManager.Current;
				return true;
			}
			else
				return false;
		}
		private bool CheckRun(DocumentElementType elementType)
		{
			IDocumentElement element = runChecker.CheckRun(elementType, this.currentState);
			if (element == null)
				return false;
			else
			{
				this.currentElement = element;
				return true;
			}
		}
		private bool CheckText(DocumentElementType elementType)
		{
			#region check TextSplitter
			// The nearest accessory iterator position lets the text piece be cut where such an
			// element falls; that element is then produced on a later call.
			if (textSplitter.CheckTextRun(elementType, this.currentState, iteratorsManager.FindNearestIteratorPosition(elementType, currentState)))
			{
				this.currentElement = textSplitter.Current;
				return true;
			}
			else
				return false;
			#endregion
		}
		private bool CheckAccessoryIteratorsFurtherPosition(DocumentElementType elementType)
		{
			if (iteratorsManager.CheckIteratorPositionInRun(elementType, this.currentState))
			{
				this.currentElement = iteratorsManager.Current;
				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// The flag is set before checking, so a check that yields nothing is never retried.
		/// </summary>
		private bool CheckFirstParagraph(DocumentElementType elementType)
		{
			this.firstParagraphChecked = true;
			IDocumentElement element = runChecker.CheckFirstParagraph(elementType, currentState);
			if (element == null)
				return false;
			else
			{
				this.currentElement = element;
				return true;
			}
		}
		private bool CheckFirstSection(DocumentElementType elementType)
		{
			this.firstSectionChecked = true;
			IDocumentElement element = runChecker.CheckFirstSection(elementType, currentState);
			if (element == null)
				return false;
			else
			{
				this.currentElement = element;
				return true;
			}
		}
		#region IDisposable Members
		/// <summary>
		/// There is nothing to release; the method only satisfies IEnumerator&lt;T&gt;.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion
	}
	#region RunCheckerState classes
	#region RunCheckerHelper
	/// <summary>
	/// Builds read-only property snapshots of a paragraph or section for the elements that are
	/// returned.
	/// </summary>
	static class RunCheckerHelper
	{
		/// <summary>
		/// Builds two levels: base properties and text properties taken from the paragraph style
		/// form a read-only style, and that style then becomes the base of the paragraph's merged
		/// properties. Both levels share the paragraph's numbering list index.
		/// </summary>
		public static NativeReadOnlyParagraphProperties GetCurrentReadOnlyParagraphProperties(CYMENEX.IxriVik.Model.Paragraph currentParagraph)
		{
			int numberingListIndex = currentParagraph.NumberingListIndex.ToInt();
			#region construct NativeReadOnlyParagraphProperties
			NativeReadOnlyParagraphProperties baseParagraphProperties = new NativeReadOnlyParagraphProperties(currentParagraph.DocumentModel, currentParagraph.ParagraphStyle.ParagraphProperties.Info.Info, currentParagraph.ParagraphStyle.GetListLevelIndex(), numberingListIndex, null);
			CYMENEX.IxriVik.Model.CharacterFormattingInfo characterInfo = currentParagraph.ParagraphStyle.GetMergedCharacterProperties().Info;
			// The visible flag passed here is the inverse of the style's Hidden flag.
			NativeReadOnlyTextProperties textProperties = new NativeReadOnlyTextProperties(characterInfo, currentParagraph.DocumentModel, currentParagraph.ParagraphStyle.StyleName, !currentParagraph.ParagraphStyle.Hidden);
			NativeReadOnlyParagraphStyle baseParagraphStyle = new NativeReadOnlyParagraphStyle(currentParagraph.ParagraphStyle.StyleName, baseParagraphProperties, textProperties);
			NativeReadOnlyParagraphProperties readOnlyParagraphProperties = new NativeReadOnlyParagraphProperties(currentParagraph.DocumentModel, currentParagraph.GetMergedParagraphProperties().Info, currentParagraph.GetListLevelIndex(), numberingListIndex, baseParagraphStyle);
			#endregion
			return readOnlyParagraphProperties;
		}
		public static NativeReadOnlySectionsProperties GetCurrentReadOnlySectionProperties(CYMENEX.IxriVik.Model.Section currentSection, UnitConverter unitConverter)
		{
			return new NativeReadOnlySectionsProperties(currentSection, unitConverter);
		}
	}
	#endregion
	/// <summary>
	/// One check for one kind of element at the current run; appropriateElementType is the part of
	/// the requested mask that the check can serve.
	/// </summary>
	abstract class RunCheckerStateBase
	{
		/// <summary>
		/// Set once this check has nothing further to give at the current run.
		/// </summary>
		bool alreadyChecked;
		readonly DocumentElementType appropriateElementType;
		public RunCheckerStateBase(DocumentElementType appropriateElementType)
		{
			this.appropriateElementType = appropriateElementType;
			this.alreadyChecked = false;
		}
		/// <summary>
		/// When the requested mask does not overlap this check's types, CheckType marks the check
		/// done and OnStateSkipped still lets a subclass move the shared state on; otherwise
		/// CheckCore does the work.
		/// </summary>
		public virtual IDocumentElement Check(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			if (!CheckType(elementType, iteratorState))
			{
				OnStateSkipped(iteratorState);
				return null;
			}
			else
				return CheckCore(elementType, iteratorState);
		}
		public virtual bool AlreadyChecked
		{
			get { return this.alreadyChecked; }
			protected set { this.alreadyChecked = value; }
		}
		/// <summary>
		/// For example, with appropriate types ParagraphStart|ParagraphEnd and a request for Text
		/// alone, the AND is 0, so the check is marked done and skipped.
		/// </summary>
		protected virtual bool CheckType(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			bool result = (elementType & appropriateElementType) != 0;
			if (!result)
				this.alreadyChecked = true;
			return result;
		}
		protected abstract IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState);
		protected virtual void OnStateSkipped(DocumentIteratorState iteratorState)
		{
		}
	}
	/// <summary>
	/// One-shot check: it is marked done after its first Check whatever the result, so a caller
	/// that tests AlreadyChecked before calling runs it only once.
	/// </summary>
	abstract class SimpleRunCheckerState : RunCheckerStateBase
	{
		public SimpleRunCheckerState(DocumentElementType appropriateElementType) : base(appropriateElementType)
		{
		}
		public override IDocumentElement Check(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			IDocumentElement result = base.Check(elementType, iteratorState);
			this.AlreadyChecked = true;
			return result;
		}
	}
	/// <summary>
	/// Placeholder that always reports itself as checked and never yields an element; its mask is
	/// All, so CheckType never skips it.
	/// </summary>
	class EmptyRunCheckerState : RunCheckerStateBase
	{
		public EmptyRunCheckerState() 
			: base(DocumentElementType.All)
		{
		}
		public override bool AlreadyChecked
		{
			get { return true; }
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			return null;
		}
	}
	#region Paragraph
	/// <summary>
	/// Yields nothing once the current paragraph index has reached the range's end paragraph index
	/// or the position equals the range end position.
	/// </summary>
	abstract class ParagraphRunCheckerStateBase : SimpleRunCheckerState
	{
		public ParagraphRunCheckerStateBase(DocumentElementType elementType)
			: base(elementType)
		{
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			if (iteratorState.CurrentParagraphIndex >= iteratorState.RangeEndParagraphIndex)
				return null;
			if (iteratorState.CurrentPosition == iteratorState.RangeEndPosition)
				return null;
			return CreateParagraphPartElement(iteratorState);
		}
		protected abstract IDocumentElement CreateParagraphPartElement(DocumentIteratorState iteratorState);
	}
	class ParagraphStartRunCheckerState : ParagraphRunCheckerStateBase
	{
		public ParagraphStartRunCheckerState()
			: base(DocumentElementType.ParagraphStart)
		{
		}
		/// <summary>
		/// Properties come from the paragraph at the current index, so the caller must have
		/// advanced the paragraph index first.
		/// </summary>
		protected override IDocumentElement CreateParagraphPartElement(DocumentIteratorState iteratorState)
		{
			CYMENEX.IxriVik.Model.Paragraph paragraph = iteratorState.PieceTable.Paragraphs[iteratorState.CurrentParagraphIndex];
			NativeReadOnlyParagraphProperties readOnlyParagraphProperties = RunCheckerHelper.GetCurrentReadOnlyParagraphProperties(paragraph);
			return new DocumentParagraphStart(iteratorState.IntCurrentPosition, readOnlyParagraphProperties);
		}
	}
	class ParagraphEndRunCheckerState : ParagraphRunCheckerStateBase
	{
		public ParagraphEndRunCheckerState()
			: base(DocumentElementType.ParagraphEnd)
		{
		}
		/// <summary>
		/// The paragraph end carries the text properties of the current run.
		/// </summary>
		protected override IDocumentElement CreateParagraphPartElement(DocumentIteratorState iteratorState)
		{
			NativeReadOnlyTextProperties textProperties = iteratorState.GetCurrentRunTextProperties();
			return new DocumentParagraphEnd(iteratorState.IntCurrentPosition, textProperties);
		}
	}
	/// <summary>
	/// Reports the end of the current paragraph and then the start of the next one.
	/// </summary>
	class ParagraphRunCheckerState : RunCheckerStateBase
	{
		readonly ParagraphStartRunCheckerState paragraphStartRunCheckerState;
		readonly ParagraphEndRunCheckerState paragraphEndRunCheckerState;
		public ParagraphRunCheckerState()
			: base(DocumentElementType.ParagraphStart | DocumentElementType.ParagraphEnd)
		{
			paragraphStartRunCheckerState = new ParagraphStartRunCheckerState();
			paragraphEndRunCheckerState = new ParagraphEndRunCheckerState();
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			if (!paragraphEndRunCheckerState.AlreadyChecked)
			{
				IDocumentElement result = paragraphEndRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			if (!paragraphStartRunCheckerState.AlreadyChecked)
			{
				// The move happens before the start check so that the start carries the next
				// paragraph's index and properties.
				if (!TryMoveToNextParagraph(iteratorState))
					return null;
				IDocumentElement result = paragraphStartRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			return null;
		}
		public override bool AlreadyChecked
		{
			get
			{
				// Done when the mask skipped it or both child checks are done.
				return base.AlreadyChecked || (paragraphStartRunCheckerState.AlreadyChecked && paragraphEndRunCheckerState.AlreadyChecked);
			}
		}
		/// <summary>
		/// Even when the mask excludes paragraph elements, the state still moves to the next
		/// paragraph so its indexes stay in step with the document.
		/// </summary>
		protected override void OnStateSkipped(DocumentIteratorState iteratorState)
		{
			TryMoveToNextParagraph(iteratorState);
		}
		private bool TryMoveToNextParagraph(DocumentIteratorState iteratorState)
		{
			// Stops at the last paragraph of the range: with RangeEndParagraphIndex 5 and current
			// index 4, 4 >= 4, so no move is made and no start is reported.
			if (iteratorState.CurrentParagraphIndex >= iteratorState.RangeEndParagraphIndex - 1)
				return false;
			iteratorState.NextParagraph();
			return true;
		}
	}
	#endregion
	#region Section
	class SectionStartRunCheckerState : SimpleRunCheckerState
	{
		public SectionStartRunCheckerState()
			: base(DocumentElementType.SectionStart)
		{
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			// Yields nothing when the current section index equals the range's end section index.
			if (iteratorState.CurrentSectionIndex == iteratorState.RangeEndSectionIndex)
				return null;
			CYMENEX.IxriVik.Model.Section section = iteratorState.PieceTable.DocumentModel.Sections[iteratorState.CurrentSectionIndex];
			NativeReadOnlySectionsProperties readOnlySectionProperties = RunCheckerHelper.GetCurrentReadOnlySectionProperties(section, iteratorState.UnitConverter);
			return new DocumentSectionStart(iteratorState.IntCurrentPosition, readOnlySectionProperties);
		}
	}
	class SectionEndRunCheckerState : SimpleRunCheckerState
	{
		public SectionEndRunCheckerState()
			: base(DocumentElementType.SectionEnd)
		{
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			// No section end is reported once the iterator state has finished.
			if (iteratorState.Finished)
				return null;
			NativeReadOnlyTextProperties textProperties = iteratorState.GetCurrentRunTextProperties();
			return new DocumentSectionEnd(iteratorState.IntCurrentPosition, textProperties);
		}
	}
	/// <summary>
	/// Handles a section boundary in a fixed order: end of the old section, then the next section's
	/// start, then the start of its first paragraph.
	/// </summary>
	class SectionRunCheckerState : RunCheckerStateBase
	{
		readonly ParagraphStartRunCheckerState paragraphStartRunCheckerState;
		readonly SectionStartRunCheckerState sectionStartRunCheckerState;
		readonly SectionEndRunCheckerState sectionEndRunCheckerState;
		public SectionRunCheckerState()
			: base(DocumentElementType.ParagraphStart | DocumentElementType.SectionStart | DocumentElementType.SectionEnd)
		{
			paragraphStartRunCheckerState = new ParagraphStartRunCheckerState();
			sectionStartRunCheckerState = new SectionStartRunCheckerState();
			sectionEndRunCheckerState = new SectionEndRunCheckerState();
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			#region check section end
			if (!sectionEndRunCheckerState.AlreadyChecked)
			{
				IDocumentElement result = sectionEndRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			#endregion
			#region check section start
			if (!sectionStartRunCheckerState.AlreadyChecked)
			{
				// NextSection and NextParagraph are called before their child's Check even when
				// the mask excludes that child; because that child is then marked done, each index
				// advances exactly once per boundary.
				iteratorState.NextSection();
				IDocumentElement result = sectionStartRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			#endregion
			#region check paragraph start
			if (!paragraphStartRunCheckerState.AlreadyChecked)
			{
				iteratorState.NextParagraph();
				IDocumentElement result = paragraphStartRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			#endregion
			return null;
		}
		public override bool AlreadyChecked
		{
			get
			{
				return base.AlreadyChecked || (paragraphStartRunCheckerState.AlreadyChecked && sectionStartRunCheckerState.AlreadyChecked && sectionEndRunCheckerState.AlreadyChecked);
			}
		}
		/// <summary>
		/// Keeps the section and paragraph indexes in step even when none of these element types
		/// were requested.
		/// </summary>
		protected override void OnStateSkipped(DocumentIteratorState iteratorState)
		{
			iteratorState.NextSection();
			iteratorState.NextParagraph();
		}
	}
	#endregion
	#region Hyperlink
	/// <summary>
	/// Expects the current run to be a DrawingObjectContainerRun, so any other run type makes the
	/// cast throw; an object without a click hyperlink yields nothing.
	/// </summary>
	abstract class FloatingObjectHyperlinkPartRunCheckerState : SimpleRunCheckerState
	{
		public FloatingObjectHyperlinkPartRunCheckerState(DocumentElementType elementType)
			: base(elementType)
		{
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			DrawingObjectContainerRun drawingObjectRun = (DrawingObjectContainerRun)iteratorState.CurrentRun;
			HyperlinkProperties hyperlinkProperties = drawingObjectRun.DrawingObjectProperties.ClickHyperlink;
			if (hyperlinkProperties == null)
				return null;
			return CreateFloatingObjectHyperlinkPart(hyperlinkProperties.Info, iteratorState);
		}
		protected abstract IDocumentElement CreateFloatingObjectHyperlinkPart(HyperlinkInfo hyperlinkInfo, DocumentIteratorState iteratorState);
	}
	class FloatingObjectHyperlinkStartRunCheckerState : FloatingObjectHyperlinkPartRunCheckerState
	{
		public FloatingObjectHyperlinkStartRunCheckerState()
			: base(DocumentElementType.HyperlinkStart)
		{
		}
		protected override IDocumentElement CreateFloatingObjectHyperlinkPart(HyperlinkInfo hyperlinkInfo, DocumentIteratorState iteratorState)
		{
			return new DocumentHyperlinkStart(iteratorState.IntCurrentPosition, hyperlinkInfo);
		}
	}
	class FloatingObjectHyperlinkEndRunCheckerState : FloatingObjectHyperlinkPartRunCheckerState
	{
		public FloatingObjectHyperlinkEndRunCheckerState()
			: base(DocumentElementType.HyperlinkEnd)
		{
		}
		protected override IDocumentElement CreateFloatingObjectHyperlinkPart(HyperlinkInfo hyperlinkInfo, DocumentIteratorState iteratorState)
		{
			// The end position is one past the run's position, so the hyperlink end follows the
			// object.
			return new DocumentHyperlinkEnd(iteratorState.IntCurrentPosition + 1, hyperlinkInfo);
		}
	}
	#endregion
	#region FloatingObject
	/// <summary>
	/// Visitor over the drawing object of the current run. CheckCore stores the mask and state in
	/// fields because the Visit methods cannot take them as parameters, and it clears result first
	/// so a visit that sets nothing returns null.
	/// </summary>
	abstract class DrawingObjectRunCheckerState : SimpleRunCheckerState, IDrawingObjectVisitor
	{
		IDocumentElement result;
		DocumentIteratorState iteratorState;
		DocumentElementType elementType;
		protected DrawingObjectRunCheckerState(DocumentElementType appropriateElementType)
			: base(appropriateElementType)
		{
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			result = null;
			this.elementType = elementType;
			this.iteratorState = iteratorState;
			DrawingObjectContainerRun drawingObjectRun = (DrawingObjectContainerRun)iteratorState.CurrentRun;
			if (ShouldProcessRun(drawingObjectRun))
				drawingObjectRun.DrawingObject.Accept(this);
			return result;
		}
		protected abstract bool ShouldProcessRun(DrawingObjectContainerRun drawingObjectRun);
		#region IDrawingObjectVisitor Members
		/// <summary>
		/// Only shapes that have a text box produce an element; connectors, canvases, graphic
		/// frames, groups, locked canvases and watermarks produce none.
		/// </summary>
		void IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelShape shape)
		{
			if (shape.TextBox != null)
				result = ProcessTextBox(iteratorState, elementType, shape);
		}
		protected abstract IDocumentElement ProcessTextBox(DocumentIteratorState iteratorState, DocumentElementType elementType, ModelShape shape);
		void IDrawingObjectVisitor.Visit(ModelConnector connector)
		{
		}
		void IDrawingObjectVisitor.Visit(ModelCanvas canvas)
		{
		}
		void IDrawingObjectVisitor.Visit(ModelGraphicFrame frame)
		{
		}
		void IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.ModelGroup group)
		{
		}
		void IDrawingObjectVisitor.Visit(ModelLockedCanvas lockedCanvas)
		{
		}
		void IDrawingObjectVisitor.Visit(ModelPicture picture)
		{
			result = ProcessPicture(iteratorState, elementType, picture);
		}
		/// <summary>
		/// Embedded objects and charts are reported in the same way as pictures.
		/// </summary>
		void IDrawingObjectVisitor.Visit(CYMENEX.IxriVik.Model.EmbeddedObject embeddedObject)
		{
			result = ProcessPicture(iteratorState, elementType, embeddedObject);
		}
		void IDrawingObjectVisitor.Visit(ModelWatermark watermark)
		{
		}
		void IDrawingObjectVisitor.Visit(ModelChart chart)
		{
			result = ProcessPicture(iteratorState, elementType, chart);
		}
		protected abstract IDocumentElement ProcessPicture(DocumentIteratorState iteratorState, DocumentElementType elementType, ModelPicture picture);
		#endregion
	}
	/// <summary>
	/// Handles drawing objects that are not inline; pictures need the Picture flag and text boxes
	/// the TextBox flag in the requested mask.
	/// </summary>
	class FloatingDrawingObjectRunCheckerState : DrawingObjectRunCheckerState
	{
		public FloatingDrawingObjectRunCheckerState()
			: base(DocumentElementType.Shape)
		{
		}
		protected override bool ShouldProcessRun(DrawingObjectContainerRun drawingObjectRun)
		{
			return !drawingObjectRun.Inline;
		}
		protected override IDocumentElement ProcessPicture(DocumentIteratorState iteratorState, DocumentElementType elementType, ModelPicture picture)
		{
			if ((elementType & DocumentElementType.Picture) == 0)
				return null;
			CYMENEX.Office.Drawing.DrawingBlip blip = picture.BlipFill.Blip;
			// The path is the image's Uri when an image exists, otherwise the blip's link.
			String path = blip.Image != null ? blip.Image.Uri : blip.Link;
			return new DocumentPicture(iteratorState.IntCurrentPosition, path);
		}
		protected override IDocumentElement ProcessTextBox(DocumentIteratorState iteratorState, DocumentElementType elementType, ModelShape shape)
		{
			if ((elementType & DocumentElementType.TextBox) == 0)
				return null;
			return new DocumentTextBoxImpl(iteratorState.IntCurrentPosition, shape.TextBox.Content.PieceTable, iteratorState.UnitConverter);
		}
	}
	/// <summary>
	/// Handles inline drawing objects, reported as inline pictures; text boxes are never reported
	/// from here.
	/// </summary>
	class InlineDrawingObjectRunCheckerState : DrawingObjectRunCheckerState
	{
		public InlineDrawingObjectRunCheckerState()
			: base(DocumentElementType.InlinePicture)
		{
		}
		protected override bool ShouldProcessRun(DrawingObjectContainerRun drawingObjectRun)
		{
			return drawingObjectRun.Inline;
		}
		protected override IDocumentElement ProcessPicture(DocumentIteratorState iteratorState, DocumentElementType elementType, ModelPicture picture)
		{
			if ((elementType & DocumentElementType.InlinePicture) == 0)
				return null;
			CYMENEX.Office.Drawing.DrawingBlip blip = picture.BlipFill.Blip;
			String path = blip.Image != null ? blip.Image.Uri : blip.Link;
			System.Drawing.Size size = default(System.Drawing.Size);
			// Cx and Cy are rounded to whole numbers; Math.Round rounds halves to even, so 1234.5
			// becomes 1234 and 1235.5 becomes 1236.
			size.Width = (int)Math.Round((double)((CYMENEX.Office.Drawing.ShapePropertiesBase)picture.ShapeProperties).Transform2D.Cx);
			size.Height = (int)Math.Round((double)((CYMENEX.Office.Drawing.ShapePropertiesBase)picture.ShapeProperties).Transform2D.Cy);
			return new DocumentInlinePicture(iteratorState.IntCurrentPosition, size, path);
		}
		protected override IDocumentElement ProcessTextBox(DocumentIteratorState iteratorState, DocumentElementType elementType, ModelShape shape)
		{
			return null;
		}
	}
	/// <summary>
	/// Reports, in order, hyperlink start, floating object, inline object and hyperlink end for one
	/// drawing run, so an object with a click hyperlink comes out between its start and end
	/// elements.
	/// </summary>
	class FloatingObjectRunCheckerState : RunCheckerStateBase
	{
		readonly FloatingObjectHyperlinkStartRunCheckerState floatingObjectHyperlinkStartRunCheckerState;
		readonly FloatingObjectHyperlinkEndRunCheckerState floatingObjectHyperlinkEndRunCheckerState;
		readonly FloatingDrawingObjectRunCheckerState floatingDrawingObjectRunCheckerState;
		readonly InlineDrawingObjectRunCheckerState inlineDrawingObjectRunCheckerState;
		public FloatingObjectRunCheckerState() 
			: base(DocumentElementType.HyperlinkStart | DocumentElementType.HyperlinkEnd | DocumentElementType.InlinePicture | DocumentElementType.Picture | DocumentElementType.TextBox)
		{
			floatingObjectHyperlinkStartRunCheckerState = new FloatingObjectHyperlinkStartRunCheckerState();
			floatingObjectHyperlinkEndRunCheckerState = new FloatingObjectHyperlinkEndRunCheckerState();
			floatingDrawingObjectRunCheckerState = new FloatingDrawingObjectRunCheckerState();
			inlineDrawingObjectRunCheckerState = new InlineDrawingObjectRunCheckerState();
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			// Nothing is checked once the iterator state has finished.
			if (iteratorState.Finished)
				return null;
			if (!floatingObjectHyperlinkStartRunCheckerState.AlreadyChecked)
			{
				IDocumentElement result = floatingObjectHyperlinkStartRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			if (!floatingDrawingObjectRunCheckerState.AlreadyChecked)
			{
				IDocumentElement result = floatingDrawingObjectRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			if (!inlineDrawingObjectRunCheckerState.AlreadyChecked)
			{
				IDocumentElement result = inlineDrawingObjectRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			if (!floatingObjectHyperlinkEndRunCheckerState.AlreadyChecked)
			{
				IDocumentElement result = floatingObjectHyperlinkEndRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			return null;
		}
		public override bool AlreadyChecked
		{
			get
			{
				// Done when the mask skipped it or all four child checks are done.
				return base.AlreadyChecked || (floatingObjectHyperlinkStartRunCheckerState.AlreadyChecked && floatingDrawingObjectRunCheckerState.AlreadyChecked && inlineDrawingObjectRunCheckerState.AlreadyChecked && floatingObjectHyperlinkEndRunCheckerState.AlreadyChecked);
			}
		}
	}
	/// <summary>
	/// The current run must be an InlinePictureRun; the element takes its actual size and image
	/// Uri.
	/// </summary>
	class InlinePictureRunCheckerState : SimpleRunCheckerState
	{
		public InlinePictureRunCheckerState()
			: base(DocumentElementType.InlinePicture)
		{
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState)
		{
			if (iteratorState.Finished)
				return null;
			// The cast throws for any other run type.
			InlinePictureRun picture = (InlinePictureRun)iteratorState.CurrentRun;
			return new DocumentInlinePicture(iteratorState.IntCurrentPosition, picture.ActualSize, picture.Image.Uri);
		}
	}
	#endregion
	#region FieldPartRunCheckerState
	/// <summary>
	/// Base for field parts, with tests for whether the field reaches outside the range.
	/// </summary>
	abstract class FieldPartRunCheckerStateBase : SimpleRunCheckerState
	{
		public FieldPartRunCheckerStateBase(DocumentElementType elementType)
			: base(elementType)
		{
		}
		/// <summary>
		/// For example, a field whose FirstRunIndex is 3 in a range whose StartRunIndex is 5 is cut
		/// at the start.
		/// </summary>
		protected bool IsFieldStartCutted(CYMENEX.IxriVik.Model.Field field, DocumentIteratorState currentState)
		{
			return field.FirstRunIndex < currentState.StartRunIndex;
		}
		/// <summary>
		/// Cut at the end when the field's last run lies after the range's end run.
		/// </summary>
		protected bool IsFieldEndCutted(CYMENEX.IxriVik.Model.Field field, DocumentIteratorState currentState)
		{
			return field.LastRunIndex > currentState.EndRunIndex;
		}
	}
	#endregion
	#endregion
}
