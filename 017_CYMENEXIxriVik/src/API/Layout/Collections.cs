/*
 * Provides a list-backed element collection that public layout objects expose, plus one thin typed
 * subclass per element kind. Outside callers can only read, through the indexer, First, Last,
 * Count and enumeration; the internal mutators are the only way to change the contents. A
 * collection built with readOnly true silently ignores every mutator, so it stays empty for its
 * whole life. The column collection is the only subclass with its own logic: it builds
 * LayoutColumn wrappers from a model column list and drops columns that have no content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.API.Layout {
	using Layout = CYMENEX.IxriVik.Layout;
	#region LayoutElementCollection
	public class LayoutElementCollection<T> : ISimpleCollection<T> where T : LayoutElement {
		readonly List<T> items;
		/// <summary>
		/// Only the bool constructor sets this; every other constructor leaves it false. When it is
		/// true, Add, RemoveAt, Clear and Insert return early without error.
		/// </summary>
		readonly bool readOnly = false;
		/// <summary>
		/// Chains to the parameterless constructor so the list exists (capacity 0) before the flag
		/// is set; without that chaining items would stay null and Count would throw. Example: new
		/// BoxCollection(true) has Count 0, and Add leaves it at 0.
		/// </summary>
		internal LayoutElementCollection(bool readOnly)
			: this() {
			this.readOnly = readOnly;
		}
		/// <summary>
		/// This is the only constructor that allocates the list. Capacity is just an initial size
		/// hint, and a negative value makes List&lt;T&gt; throw ArgumentOutOfRangeException.
		/// </summary>
		internal LayoutElementCollection(int capacity) {
			this.items = new List<T>(capacity);
		}
		internal LayoutElementCollection()
			: this(0) {
		}

		#region Properties

		/// <summary>
		/// Returns default(T) for an empty collection instead of throwing, so callers must check
		/// the result.
		/// </summary>
		public T First {
			get { return Count > 0 ? this[0] : default(T); }
		}

		/// <summary>
		/// Follows the same empty rule as First; with three items it returns this[2].
		/// </summary>
		public T Last {
			get { return Count > 0 ? this[Count - 1] : default(T); }
		}

		#endregion

		/// <summary>
		/// Silently ignored on a read-only collection; otherwise duplicates are accepted because
		/// List&lt;T&gt; allows them.
		/// </summary>
		internal void Add(T element) {
			if (readOnly)
				return;
			items.Add(element);
		}
		/// <summary>
		/// On a writable collection, an index outside 0..Count-1 throws ArgumentOutOfRangeException
		/// from List&lt;T&gt;; a read-only collection ignores any index, even an invalid one.
		/// </summary>
		internal void RemoveAt(int index) {
			if (readOnly)
				return;
			items.RemoveAt(index);
		}
		/// <summary>
		/// Ignored on a read-only collection; otherwise it empties the list but keeps its capacity.
		/// </summary>
		internal void Clear() {
			if (readOnly)
				return;
			items.Clear();
		}
		/// <summary>
		/// Valid indexes run from 0 to Count, so Insert(Count, x) appends; read-only collections
		/// ignore the call.
		/// </summary>
		internal void Insert(int index, T item) {
			if (readOnly)
				return;
			items.Insert(index, item);
		}
		/// <summary>
		/// Returns -1 when the item is absent, and the first match's index when the item occurs
		/// more than once.
		/// </summary>
		internal int IndexOf(T item) {
			return items.IndexOf(item);
		}
		/// <summary>
		/// The explicit bounds check names index as the bad parameter. Example: with Count 3, index
		/// 3 or -1 throws.
		/// </summary>
		public T this[int index] {
			get {
				if (index < 0 || index >= Count)
					throw new ArgumentOutOfRangeException("index");
				return items[index];
			}
		}

		#region IEnumerable<T> Members

		/// <summary>
		/// Enumerates the live list, so on a writable collection an Add, Insert, RemoveAt or Clear
		/// during a foreach makes the List&lt;T&gt; enumerator throw InvalidOperationException.
		/// </summary>
		public IEnumerator<T> GetEnumerator() {
			return ((IEnumerable<T>)items).GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		#endregion

		#region ICollection Members

		/// <summary>
		/// The target must be an array castable to T[]; any other array type fails the cast with
		/// InvalidCastException before anything is copied.
		/// </summary>
		void ICollection.CopyTo(Array array, int index) {
			items.CopyTo((T[])array, index);
		}

		public int Count {
			get { return items.Count; }
		}
		/// <summary>
		/// Reports no synchronization, so callers that share a collection across threads must lock
		/// on SyncRoot themselves.
		/// </summary>
		bool ICollection.IsSynchronized {
			get { return false; }
		}

		/// <summary>
		/// Returns the collection itself rather than a separate lock object.
		/// </summary>
		object ICollection.SyncRoot {
			get { return this; }
		}

		#endregion
	}
	#endregion

	#region BoxCollection
	/// <summary>
	/// Each typed subclass only fixes T and forwards the three constructor shapes: parameterless
	/// (writable, capacity 0), bool (read-only when true) and capacity.
	/// </summary>
	public class BoxCollection : LayoutElementCollection<Box> {
		internal BoxCollection()
		{
		}
		internal BoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal BoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutRowCollection
	public class LayoutRowCollection : LayoutElementCollection<LayoutRow> {
		internal LayoutRowCollection()
		{
		}
		internal LayoutRowCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutRowCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutTableCellCollection
	public class LayoutTableCellCollection : LayoutElementCollection<LayoutTableCell> {
		internal LayoutTableCellCollection()
		{
		}
		internal LayoutTableCellCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutTableCellCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutTableRowCollection
	public class LayoutTableRowCollection : LayoutElementCollection<LayoutTableRow> {
		internal LayoutTableRowCollection()
		{
		}
		internal LayoutTableRowCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutTableRowCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutTableCollection
	public class LayoutTableCollection : LayoutElementCollection<LayoutTable> {
		internal LayoutTableCollection()
		{
		}
		internal LayoutTableCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutTableCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutFloatingObjectCollection
	public class LayoutFloatingObjectCollection : LayoutElementCollection<LayoutFloatingObject> {
		internal LayoutFloatingObjectCollection()
		{
		}
		internal LayoutFloatingObjectCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutFloatingObjectCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutColumnCollection
	public class LayoutColumnCollection : LayoutElementCollection<LayoutColumn> {
		internal LayoutColumnCollection()
		{
		}
		internal LayoutColumnCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutColumnCollection(int capacity)
			: base(capacity) {
		}
		/// <summary>
		/// Builds wrappers from a model column list without the read-only flag, so Add works.
		/// Columns keep their model order, but empty ones are skipped, so indexes here can differ
		/// from the model's. Example: with three model columns where the middle one's first row has
		/// no boxes, the result holds two columns, at indexes 0 and 1. Every LayoutColumn gets the
		/// same parent.
		/// </summary>
		internal LayoutColumnCollection(Layout.ColumnCollection columns, LayoutElement parent) {
			for (int i = 0; i < columns.Count; i++) {
				Layout.Column col = columns[i];
				if (IsEmptyColumn(col))
					continue;
				Add(new LayoutColumn(col, parent));
			}
		}
		/// <summary>
		/// A column counts as empty when it has no rows or its first row has no boxes; only the
		/// first row is checked. Because || short-circuits, Rows[0] is never read when there are no
		/// rows.
		/// </summary>
		bool IsEmptyColumn(Layout.Column column) {
			return column.Rows.Count == 0 || column.Rows[0].Boxes.Count == 0;
		}
	}
	#endregion

	#region LayoutCommentCollection
	public class LayoutCommentCollection : LayoutElementCollection<LayoutComment> {
		internal LayoutCommentCollection()
		{
		}
		internal LayoutCommentCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutCommentCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutPageAreaCollection
	public class LayoutPageAreaCollection : LayoutElementCollection<LayoutPageArea> {
		internal LayoutPageAreaCollection()
		{
		}
		internal LayoutPageAreaCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutPageAreaCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutPageCollection
	public class LayoutPageCollection : LayoutElementCollection<LayoutPage> {
		internal LayoutPageCollection()
		{
		}
		internal LayoutPageCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutPageCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	public class LineNumberBoxCollection : LayoutElementCollection<LineNumberBox> {
		internal LineNumberBoxCollection()
		{
		}
		internal LineNumberBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LineNumberBoxCollection(int capacity)
			: base(capacity) {
		}
	}

	#region UnderlineBoxCollection
	public class UnderlineBoxCollection : LayoutElementCollection<UnderlineBox> {
		internal UnderlineBoxCollection()
		{
		}
		internal UnderlineBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal UnderlineBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region StrikeoutBoxCollection
	public class StrikeoutBoxCollection : LayoutElementCollection<StrikeoutBox> {
		internal StrikeoutBoxCollection()
		{
		}
		internal StrikeoutBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal StrikeoutBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region RangePermissionBoxCollection
	public class RangePermissionBoxCollection : LayoutElementCollection<RangePermissionBox> {
		internal RangePermissionBoxCollection()
		{
		}
		internal RangePermissionBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal RangePermissionBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region CommentBoxCollection
	public class CommentBoxCollection : LayoutElementCollection<CommentBox> {
		internal CommentBoxCollection()
		{
		}
		internal CommentBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal CommentBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region BookmarkBoxCollection
	public class BookmarkBoxCollection : LayoutElementCollection<BookmarkBox> {
		internal BookmarkBoxCollection()
		{
		}
		internal BookmarkBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal BookmarkBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region HighlightAreaCollection
	public class HighlightAreaCollection : LayoutElementCollection<HighlightAreaBox> {
		internal HighlightAreaCollection()
		{
		}
		internal HighlightAreaCollection(bool readOnly)
			: base(readOnly) {
		}
		internal HighlightAreaCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region FieldHighlightAreaCollection
	public class FieldHighlightAreaCollection : LayoutElementCollection<FieldHighlightAreaBox> {
		internal FieldHighlightAreaCollection()
		{
		}
		internal FieldHighlightAreaCollection(bool readOnly)
			: base(readOnly) {
		}
		internal FieldHighlightAreaCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region RangePermissionHighlightAreaCollection
	public class RangePermissionHighlightAreaCollection : LayoutElementCollection<RangePermissionHighlightAreaBox> {
		internal RangePermissionHighlightAreaCollection()
		{
		}
		internal RangePermissionHighlightAreaCollection(bool readOnly)
			: base(readOnly) {
		}
		internal RangePermissionHighlightAreaCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region CommentHighlightAreaCollection
	public class CommentHighlightAreaCollection : LayoutElementCollection<CommentHighlightAreaBox> {
		internal CommentHighlightAreaCollection()
		{
		}
		internal CommentHighlightAreaCollection(bool readOnly)
			: base(readOnly) {
		}
		internal CommentHighlightAreaCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region HiddenTextUnderlineBoxCollection
	public class HiddenTextUnderlineBoxCollection : LayoutElementCollection<HiddenTextUnderlineBox> {
		internal HiddenTextUnderlineBoxCollection()
		{
		}
		internal HiddenTextUnderlineBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal HiddenTextUnderlineBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region CharacterBoxCollection
	public class CharacterBoxCollection : LayoutElementCollection<CharacterBox>
	{
		internal CharacterBoxCollection()
		{
		}
		internal CharacterBoxCollection(bool readOnly)
			: base(readOnly)
		{
		}
		internal CharacterBoxCollection(int capacity)
			: base(capacity)
		{
		}
	}
	#endregion

	#region LayoutFrameCollection
	public class LayoutFrameCollection : LayoutElementCollection<LayoutFrame> {
		internal LayoutFrameCollection()
		{
		}
		internal LayoutFrameCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutFrameCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutFloatingTableCollection
	public class LayoutFloatingTableCollection : LayoutElementCollection<LayoutFloatingTable> {
		internal LayoutFloatingTableCollection()
		{
		}
		internal LayoutFloatingTableCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutFloatingTableCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region ParagraphFrameBoxCollection
	public class ParagraphFrameBoxCollection : LayoutElementCollection<ParagraphFrameBox> {
		internal ParagraphFrameBoxCollection()
		{
		}
		internal ParagraphFrameBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal ParagraphFrameBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region BoundingBoxCollection
	/// <summary>
	/// This collection is internal and holds BoundingBox elements, whose Type and bounds throw
	/// NotSupportedException, so code walking it should use Accept.
	/// </summary>
	class BoundingBoxCollection : LayoutElementCollection<BoundingBox> {
		internal BoundingBoxCollection()
		{
		}
		internal BoundingBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal BoundingBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region CustomMarkBoxCollection
	/// <summary>
	/// Internal like BoundingBoxCollection; its CustomMarkBox elements also throw from Type and
	/// bounds.
	/// </summary>
	class CustomMarkBoxCollection : LayoutElementCollection<CustomMarkBox> {
		internal CustomMarkBoxCollection()
		{
		}
		internal CustomMarkBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		internal CustomMarkBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region ChangedLineMarkBoxCollection
	/// <summary>
	/// This is the only typed collection with public constructors, so code outside the assembly can
	/// create one. Passing true still gives a collection that can never hold items, since the
	/// mutators stay internal and ignore calls.
	/// </summary>
	public class ChangedLineMarkBoxCollection : LayoutElementCollection<ChangedLineMarkBox> {
		public ChangedLineMarkBoxCollection() {
		}
		public ChangedLineMarkBoxCollection(bool readOnly)
			: base(readOnly) {
		}
		public ChangedLineMarkBoxCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion

	#region LayoutNoteCollection
	public class LayoutNoteCollection : LayoutElementCollection<LayoutNote> {
		internal LayoutNoteCollection()
		{
		}
		internal LayoutNoteCollection(bool readOnly)
			: base(readOnly) {
		}
		internal LayoutNoteCollection(int capacity)
			: base(capacity) {
		}
	}
	#endregion
}
