/*
 * Holds the candidate values and display texts shown in an Excel-style column filter, and turns
 * them into editable data items, custom filter items, image lookups and HTML-draw hints. The
 * abstract args class keeps two parallel arrays and creates bound ExcelFilterDataItem objects over
 * them when enumerated or when DataItems is first read. A value-keyed (or position-keyed)
 * dictionary is filled as items are produced, so the lookup indexer works only after enumeration
 * or materialization. Editing calls (AddData, RemoveData, ChangeText, ClearData, AddFilter) do
 * nothing on immutable instances. DataItemsExtension wraps query results in args, runs a caller's
 * action on them, then hands the args back to the result as its lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Filtering {
	/// <summary>
	/// Base event args for supplying filter values; immutable when built with null values or when
	/// it is the shared NotLoaded instance.
	/// </summary>
	public abstract class ExcelFilteringDataEventArgs : EventArgs, IExcelFilterDataItemLookup, IExcelFilterDataImagesLookup, IExcelFilterEnumDataItemsLookup, IEnumerable<ExcelFilterDataItem> {
		/// <summary>
		/// Single shared placeholder whose only value is the not-loaded marker; it overrides
		/// IsImmutable so that no edits can reach the static instance.
		/// </summary>
		sealed class NotLoadedExcelFilteringDataEventArgs : ExcelFilteringDataEventArgs {
			NotLoadedExcelFilteringDataEventArgs() : base(new object[] { CYMENEX.Data.NotLoadedObject.Instance }) { }
			protected sealed override bool IsImmutable() {
				return true;
			}
			public static readonly ExcelFilteringDataEventArgs Instance = new NotLoadedExcelFilteringDataEventArgs();
		}
		public static readonly ExcelFilteringDataEventArgs NotLoaded = NotLoadedExcelFilteringDataEventArgs.Instance;
		/// <summary>
		/// Values and displayTexts are parallel arrays, and bound data items read and write them in
		/// place by position.
		/// </summary>
		readonly object[] values;
		readonly string[] displayTexts;
		/// <summary>
		/// True only when a non-null values array was passed in; it drives IsImmutable,
		/// IsInitialized and HasDataItems.
		/// </summary>
		readonly bool isInitialized;
		/// <summary>
		/// Lazily created; null means the data items were never materialized, so the raw arrays are
		/// still the source of truth.
		/// </summary>
		List<ExcelFilterDataItem> dataItemsCore;
		List<ExcelFilterItem> filterItemsCore;
		/// <summary>
		/// Keyed by value (null mapped to NullObject, since dictionaries reject null keys) or, when
		/// IsFilterByDisplayText, by item position.
		/// </summary>
		IDictionary<object, ExcelFilterDataItem> lookup;
		/// <summary>
		/// Maps an enum member's position in Enum.GetValues to its position among the members
		/// present in values; used only when htmlDrawAware.
		/// </summary>
		IDictionary<int, int> visibleIndices;
		bool htmlDrawAware;
		/// <summary>
		/// Set when an item is removed while keys are positions, because every later position
		/// shifts and the lookup must be rebuilt.
		/// </summary>
		bool indicesLookupInvalid;
		internal bool ForceHtmlDraw;
		protected ExcelFilteringDataEventArgs(object[] values, string[] displayTexts) {
			this.isInitialized = values != null;
			this.values = values ?? EmptyArray<object>.Instance;
			this.displayTexts = displayTexts ?? EmptyArray<string>.Instance;
		}
		/// <summary>
		/// Derives each display text from ToString, with null giving an empty string; for example
		/// values {5, null} give texts {"5", ""}.
		/// </summary>
		protected ExcelFilteringDataEventArgs(object[] values) {
			this.isInitialized = values != null;
			this.values = values ?? EmptyArray<object>.Instance;
			// With null values the text array is empty, so the loop below runs zero times.
			this.displayTexts = values != null ? new string[values.Length] : EmptyArray<string>.Instance;
			for(int i = 0; i < this.values.Length; i++) {
				this.displayTexts[i] = this.values[i] != null ? this.values[i].ToString() : string.Empty;
			}
		}
		/// <summary>
		/// Uninitialized args refuse edits; subclasses may also lock themselves.
		/// </summary>
		protected virtual bool IsImmutable() {
			return !isInitialized;
		}
		/// <summary>
		/// When true, lookups and image indices key items by position or display text rather than
		/// by value.
		/// </summary>
		protected virtual bool IsFilterByDisplayText {
			get { return false; }
		}
		/// <summary>
		/// Returns null on immutable args; otherwise appends a standalone item and keeps the lookup
		/// in step if it already exists.
		/// </summary>
		public ExcelFilterDataItem AddData(object value, string text, bool htmlText = false) {
			if(IsImmutable())
				return null;
			// For HTML text the plain text stays empty and the markup goes to HtmlText, so
			// GetDrawText picks the markup.
			var item = new ExcelFilterDataItem(value, htmlText ? string.Empty : text);
			if(htmlText) {
				item.HtmlText = text;
				// Only non-empty markup switches on HTML-aware visibility mapping; once set, the
				// flag is never cleared here.
				htmlDrawAware |= !string.IsNullOrEmpty(text);
			}
			DataItems.Add(item);
			if(lookup != null) {
				AddLookupDataItem(value, item);
			}
			return item;
		}
		/// <summary>
		/// Finds the value's position in the original values array and removes the data item bound
		/// to that position.
		/// </summary>
		public bool RemoveData(object value) {
			if(IsImmutable())
				return false;
			var index = Array.IndexOf(values, value);
			if(index != -1) {
				RemoveDataItem(index);
				if(lookup != null) {
					RemoveLookupDataItem(value, index);
				}
			}
			return index != -1;
		}
		void RemoveDataItem(int index) {
			// Data items are matched by their bound index field, not by list position.
			for(int i = DataItems.Count - 1; i >= 0; i--) {
				if(index == DataItems[i].index) {
					// With value keys the lookup entry is removed directly by the caller, so no
					// rebuild is needed then.
					indicesLookupInvalid = IsFilterByDisplayText;
					DataItems.RemoveAt(i);
					return;
				}
			}
		}
		/// <summary>
		/// Writes the new text straight into displayTexts, so any bound item for that value reports
		/// it at once through Text.
		/// </summary>
		public bool ChangeText(object value, string text) {
			if(IsImmutable())
				return false;
			var index = Array.IndexOf(values, value);
			if(index != -1) {
				displayTexts[index] = text;
			}
			return index != -1;
		}
		/// <summary>
		/// Creating the list and lookup directly avoids materializing items from values; afterwards
		/// HasDataItems is true and GetValues/GetDisplayTexts report the (now empty) list.
		/// </summary>
		public bool ClearData() {
			if(IsImmutable())
				return false;
			if(dataItemsCore == null) {
				dataItemsCore = new List<ExcelFilterDataItem>();
				lookup = new Dictionary<object, ExcelFilterDataItem>();
			} else {
				DataItems.Clear();
				if(lookup != null) lookup.Clear();
			}
			return true;
		}
		/// <summary>
		/// Parses the criteria string when the item is built, as the ExcelFilterItem constructor
		/// does.
		/// </summary>
		public ExcelFilterItem AddFilter(string text, string criteriaString, bool htmlText = false) {
			if(IsImmutable())
				return null;
			var item = new ExcelFilterItem(htmlText ? string.Empty : text, criteriaString);
			if(htmlText) {
				item.HtmlText = text;
			}
			FilterItems.Add(item);
			return item;
		}
		public ExcelFilterItem AddFilter(string text, CYMENEX.Data.Filtering.CriteriaOperator criteria, bool htmlText = false) {
			if(IsImmutable())
				return null;
			var item = new ExcelFilterItem(htmlText ? string.Empty : text, criteria);
			if(htmlText) {
				item.HtmlText = text;
			}
			FilterItems.Add(item);
			return item;
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsInitialized {
			get { return isInitialized; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsNotLoaded {
			// True only for exactly one value that BaseEdit reports as the not-loaded marker.
			get { return values.Length == 1 && CYMENEX.XtraEditors.BaseEdit.IsNotLoadedValue(values[0]); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public object[] Values {
			get { return values; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string[] DisplayTexts {
			get { return displayTexts; }
		}
		/// <summary>
		/// First read enumerates GetDataItemsEnumerator, which also rebuilds the lookup, and caches
		/// the list.
		/// </summary>
		public List<ExcelFilterDataItem> DataItems {
			get {
				if(dataItemsCore == null) {
					var result = new List<ExcelFilterDataItem>(values.Length);
					using(var e = GetDataItemsEnumerator()) {
						while(e.MoveNext()) {
							result.Add(e.Current);
						}
					}
					// Immutable args hand back a fresh, uncached list each time, so edits to it
					// never reach the shared state.
					if(IsImmutable())
						return result;
					dataItemsCore = result;
				}
				return dataItemsCore;
			}
		}
		internal bool HasDataItems {
			// True once a mutable instance has materialized its list, whether through DataItems or
			// ClearData.
			get { return isInitialized && dataItemsCore != null; }
		}
		public List<ExcelFilterItem> FilterItems {
			get {
				if(filterItemsCore == null) {
					var result = new List<ExcelFilterItem>(4);
					if(IsImmutable())
						return result;
					filterItemsCore = result;
				}
				return filterItemsCore;
			}
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public IEnumerable<ExcelFilterItem> GetFilterItems() {
			if(filterItemsCore == null) return null;
			foreach(var item in FilterItems) item.htmlImages = HtmlImages;
			return filterItemsCore;
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public object[] GetValues() {
			if(HasDataItems)
				return DataItems.Select(x => x.Value).ToArray();
			return values;
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string[] GetDisplayTexts() {
			if(HasDataItems)
				return DataItems.Select(x => x.Text).ToArray();
			return displayTexts;
		}
		/// <summary>
		/// When positions have shifted after a removal, the lookup is rebuilt before reading; a
		/// null value is looked up under NullObject.
		/// </summary>
		ExcelFilterDataItem IExcelFilterDataItemLookup.this[object value] {
			get {
				if(HasDataItems && indicesLookupInvalid)
					EnsureDataItemIndicesLookup();
				ExcelFilterDataItem item;
				return lookup != null && lookup.TryGetValue(value ?? CYMENEX.Data.Helpers.BaseRowsKeeper.NullObject, out item) ? item : null;
			}
		}
		/// <summary>
		/// Example: enum members A, B, C with values holding A and C gives map {0→0, 2→1}, and
		/// GetVisibleItemsCount then returns 2.
		/// </summary>
		void IExcelFilterEnumDataItemsLookup.Initialize(Type enumType, bool addEnumeratorIntegerValues) {
			if(enumType == null) {
				visibleIndices = null;
				return;
			}
			visibleIndices = new Dictionary<int, int>(values.Length);
			var enumValues = Enum.GetValues(enumType);
			int visibleIndex = 0;
			for(int i = 0; i < enumValues.Length; i++) {
				// The helper turns the member into the form stored in values, which depends on
				// addEnumeratorIntegerValues.
				object enumValue = EnumDisplayTextHelper.GetEnumValue(addEnumeratorIntegerValues, enumValues.GetValue(i), enumType);
				if(Array.IndexOf(values, enumValue) != -1) {
					visibleIndices.Add(i, visibleIndex++);
				}
			}
		}
		/// <summary>
		/// Without HTML-aware items or an enum map every index is visible; otherwise only members
		/// present in values are.
		/// </summary>
		bool IExcelFilterEnumDataItemsLookup.GetVisible(int index) {
			return !htmlDrawAware || visibleIndices == null || visibleIndices.ContainsKey(index);
		}
		int IExcelFilterEnumDataItemsLookup.GetVisibleIndex(int index) {
			return htmlDrawAware && visibleIndices != null ? visibleIndices[index] : index;
		}
		int IExcelFilterEnumDataItemsLookup.GetVisibleItemsCount(int count) {
			return htmlDrawAware && visibleIndices != null ? visibleIndices.Count : count;
		}
		/// <summary>
		/// Called by bound items when they receive non-empty HtmlText; ignored on uninitialized
		/// args.
		/// </summary>
		internal void MarkHtmlDrawAware() {
			if(isInitialized) htmlDrawAware = true;
		}
		IEnumerator<ExcelFilterDataItem> System.Collections.Generic.IEnumerable<ExcelFilterDataItem>.GetEnumerator() {
			return HasDataItems ? (IEnumerator<ExcelFilterDataItem>)DataItems.GetEnumerator() : GetDataItemsEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return HasDataItems ? (IEnumerator<ExcelFilterDataItem>)DataItems.GetEnumerator() : GetDataItemsEnumerator();
		}
		/// <summary>
		/// Iterator body, so the new lookup replaces the old one on the first MoveNext, and entries
		/// are added as items are yielded.
		/// </summary>
		private IEnumerator<ExcelFilterDataItem> GetDataItemsEnumerator() {
			lookup = new Dictionary<object, ExcelFilterDataItem>(values.Length + 1);
			for(int i = 0; i < values.Length; i++) {
				var args = new ExcelFilterDataItem(this, i);
				// Dictionary.Add throws on an existing key, so in value-keyed mode the values are
				// expected to be distinct.
				AddLookupDataItem(values[i], i, args);
				yield return args;
			}
		}
		void AddLookupDataItem(object value, ExcelFilterDataItem dataItem) {
			// In position mode the next position is the current count; an existing key is
			// overwritten rather than rejected.
			var key = IsFilterByDisplayText ? (object)lookup.Count : value ?? CYMENEX.Data.Helpers.BaseRowsKeeper.NullObject;
			if(!lookup.ContainsKey(key))
				lookup.Add(key, dataItem);
			else
				lookup[key] = dataItem;
		}
		void AddLookupDataItem(object value, int index, ExcelFilterDataItem dataItem) {
			lookup.Add(IsFilterByDisplayText ? index : value ?? CYMENEX.Data.Helpers.BaseRowsKeeper.NullObject, dataItem);
		}
		void RemoveLookupDataItem(object value, int index) {
			lookup.Remove(IsFilterByDisplayText ? index : value ?? CYMENEX.Data.Helpers.BaseRowsKeeper.NullObject);
		}
		/// <summary>
		/// Rebuilds the lookup keyed by current list position, matching the position keys used in
		/// display-text mode.
		/// </summary>
		void EnsureDataItemIndicesLookup() {
			if(lookup == null)
				lookup = new Dictionary<object, ExcelFilterDataItem>(DataItems.Count + 1);
			else
				lookup.Clear();
			for(int i = 0; i < DataItems.Count; i++)
				lookup.Add(i, DataItems[i]);
			indicesLookupInvalid = false;
		}
		public object HtmlImages { get; set; }
		/// <summary>
		/// A hypertext label always forces HTML drawing; a combo box forces it only when
		/// AllowHtmlDraw is True; a lookup edit with AllowHtmlDraw True sets it from whether custom
		/// cell draw handlers exist.
		/// </summary>
		protected virtual void EnsureHtmlDraw(RepositoryItem item) {
			var hypertextEdit = item as RepositoryItemHypertextLabel;
			if(hypertextEdit != null) {
				// Editor images are copied only when none were set and the args are initialized.
				if(isInitialized && HtmlImages == null && hypertextEdit.HtmlImages != null) {
					HtmlImages = hypertextEdit.HtmlImages;
				}
				ForceHtmlDraw = true;
				return;
			}
			var comboEdit = item as RepositoryItemComboBox;
			if(comboEdit != null && comboEdit.AllowHtmlDraw == CYMENEX.Utils.DefaultBoolean.True) {
				if(isInitialized && HtmlImages == null && comboEdit.HtmlImages != null) {
					HtmlImages = comboEdit.HtmlImages;
				}
				ForceHtmlDraw = true;
				return;
			}
			var lookUpEdit = item as RepositoryItemLookUpEdit;
			if(lookUpEdit != null && lookUpEdit.AllowHtmlDraw == CYMENEX.Utils.DefaultBoolean.True) {
				if(isInitialized && HtmlImages == null && lookUpEdit.HtmlImages != null) {
					HtmlImages = lookUpEdit.HtmlImages;
				}
				ForceHtmlDraw = lookUpEdit.HasCustomDrawCellSubscribers;
				return;
			}
		}
		object imagesCore;
		internal Hashtable imageIndices;
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public object Images {
			get { return imagesCore; }
			set {
				if(imagesCore == value)
					return;
				imagesCore = value;
				// Creating an empty index table on first assignment lets index lookups and
				// ImageIndex setters store into it.
				if(isInitialized && value != null && imageIndices == null) imageIndices = new Hashtable(values.Length);
			}
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public HorzAlignment ImageAlignment { get; set; }
		bool IExcelFilterDataImagesLookup.HasImages {
			get { return Images != null; }
		}
		/// <summary>
		/// The size comes from the image list and the alignment is returned with it.
		/// </summary>
		Size IExcelFilterDataImagesLookup.GetImageSize(out HorzAlignment alignment) {
			alignment = ImageAlignment;
			return CYMENEX.Utils.ImageCollection.GetImageListSize(Images);
		}
		/// <summary>
		/// Tries in order: the precomputed index table when items are not materialized, the item's
		/// own ImageIndex, the numeric value used as an index, and finally a string value passed to
		/// the image list as a key.
		/// </summary>
		Image IExcelFilterDataImagesLookup.GetImage(object value, CYMENEX.Utils.Design.ISvgPaletteProvider palette) {
			ExcelFilterDataItem dataItem;
			int imageIndex;
			if(!HasDataItems && TryGetImageIndex(value, out imageIndex))
				return GetDataImage(palette, imageIndex);
			if(HasDataItems && (dataItem = ((IExcelFilterDataItemLookup)this)[value]) != null && dataItem.ImageIndex != -1)
				return GetDataImage(palette, dataItem.ImageIndex);
			if(IsEnumValue(value))
				return GetDataImage(palette, GetEnumValueImageIndex(value));
			if(value is string)
				return CYMENEX.Utils.ImageCollection.GetImageListImage(Images, (string)value);
			return null;
		}
		int IExcelFilterDataImagesLookup.GetImageIndex(object value) {
			ExcelFilterDataItem dataItem;
			int imageIndex;
			if(!HasDataItems && TryGetImageIndex(value, out imageIndex))
				return imageIndex;
			if(HasDataItems && (dataItem = ((IExcelFilterDataItemLookup)this)[value]) != null && dataItem.ImageIndex != -1)
				return dataItem.ImageIndex;
			if(IsEnumValue(value))
				return GetEnumValueImageIndex(value);
			return -1;
		}
		/// <summary>
		/// Only an image combo box supplies images; small images win over large, and its indices
		/// are keyed by display text or by value to match IsFilterByDisplayText.
		/// </summary>
		protected virtual void InitializeDataImages(RepositoryItem item) {
			var imageComboBox = item as RepositoryItemImageComboBox;
			if(imageComboBox != null) {
				ImageAlignment = imageComboBox.GlyphAlignment;
				imagesCore = imageComboBox.SmallImages ?? imageComboBox.LargeImages;
				imageIndices = IsFilterByDisplayText ? imageComboBox.Items.GetDisplayTextImageIndices(displayTexts) : imageComboBox.Items.GetValueImageIndices();
				return;
			}
		}
		/// <summary>
		/// SVG entries are rendered with the given palette; other entries are fetched plainly.
		/// </summary>
		Image GetDataImage(CYMENEX.Utils.Design.ISvgPaletteProvider palette, int index) {
			if(CYMENEX.Utils.ImageCollection.IsSvgImageExists(Images, index))
				return CYMENEX.Utils.ImageCollection.GetImageListImage(Images, index, palette, null);
			return CYMENEX.Utils.ImageCollection.GetImageListImage(Images, index);
		}
		bool TryGetImageIndex(object value, out int imageIndex) {
			imageIndex = -1;
			// Hashtable rejects null keys, so null is looked up under NullObject; a missing key
			// yields null, which fails the int test and returns false.
			var imageIndexObj = imageIndices[value ?? CYMENEX.Data.Helpers.BaseRowsKeeper.NullObject];
			if(imageIndexObj is int) {
				imageIndex = (int)imageIndexObj;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Enums and common integer types count as enum-like, so their numeric value can serve as
		/// an image index.
		/// </summary>
		static bool IsEnumValue(object value) {
			return value is Enum || value is int || value is long || value is byte || value is short;
		}
		int GetEnumValueImageIndex(object value) {
			int imageIndex;
			if(HasDataItems && TryGetImageIndex(value, out imageIndex))
				return imageIndex;
			// Falls back to the numeric value itself; for example value 3 or an enum member whose
			// value is 3 gives image index 3.
			return (int)Convert.ToInt64(value);
		}
	}
	/// <summary>
	/// Column-aware args; when a column is given, its editor supplies images and HTML-draw settings
	/// at construction.
	/// </summary>
	public class ExcelFilteringDataEventArgs<TColumn> : ExcelFilteringDataEventArgs {
		readonly TColumn column;
		protected ExcelFilteringDataEventArgs(TColumn column, object[] values, string[] displayTexts)
			: base(values, displayTexts) {
			this.column = column;
			if(column != null) {
				// GetColumnEdit is virtual and is called from this constructor, so an override
				// runs before any more-derived constructor body; the base version returns null,
				// for which both setup calls do nothing.
				var item = GetColumnEdit();
				InitializeDataImages(item);
				EnsureHtmlDraw(item);
			}
		}
		public virtual TColumn Column {
			get { return column; }
		}
		protected virtual RepositoryItem GetColumnEdit() {
			return null;
		}
	}
	/// <summary>
	/// Shared drawing contract: items with non-empty HtmlText draw it, the rest draw their plain
	/// text.
	/// </summary>
	public abstract class ExcelFilterItemBase {
		protected abstract string GetText();
		protected internal abstract object GetHtmlImages();
		public virtual string HtmlText { get; set; }
		protected internal virtual bool IsHtmlDraw {
			get { return !string.IsNullOrEmpty(HtmlText); }
		}
		protected internal virtual string GetDrawText() {
			return string.IsNullOrEmpty(HtmlText) ? GetText() : HtmlText;
		}
	}
	/// <summary>
	/// An item is either bound to an args instance and a position, reading and writing its arrays,
	/// or standalone with its own fields and index -1.
	/// </summary>
	public class ExcelFilterDataItem : ExcelFilterItemBase {
		sealed class EmptyExcelFilterDataItemLookup : IExcelFilterDataItemLookup {
			EmptyExcelFilterDataItemLookup() { }
			ExcelFilterDataItem IExcelFilterDataItemLookup.this[object value] {
				get { return null; }
			}
			/// <summary>
			/// Null-object lookup that answers null for every value.
			/// </summary>
			internal static readonly IExcelFilterDataItemLookup Instance = new ExcelFilterDataItem.EmptyExcelFilterDataItemLookup();
		}
		internal static IExcelFilterDataItemLookup EmptyLookup {
			get { return EmptyExcelFilterDataItemLookup.Instance; }
		}
		internal readonly int index;
		readonly ExcelFilteringDataEventArgs args;
		object valueCore;
		string textCore;
		int imageIndexCore = -1;
		internal ExcelFilterDataItem(ExcelFilteringDataEventArgs args, int index) {
			this.args = args;
			this.index = index;
		}
		public ExcelFilterDataItem(object value, string text) {
			this.index = -1;
			this.valueCore = value;
			this.textCore = text;
		}
		public object Value {
			// Bound items read through to the args arrays, so ChangeText or another item writing
			// the same position is seen here.
			get { return args != null ? args.Values[index] : valueCore; }
			set {
				if(args != null)
					args.Values[index] = value;
				else
					valueCore = value;
			}
		}
		public string Text {
			get { return args != null ? args.DisplayTexts[index] : textCore; }
			set {
				if(args != null)
					args.DisplayTexts[index] = value;
				else
					textCore = value;
			}
		}
		public override string HtmlText { 
			get {
				return base.HtmlText;
			}
			set {
				base.HtmlText = value;
				// Non-empty markup on a bound item switches the owning args into HTML-aware mode.
				if(args != null && !string.IsNullOrEmpty(value)) args.MarkHtmlDrawAware();
			}
		}
		protected sealed override string GetText() {
			return Text;
		}
		protected internal sealed override object GetHtmlImages() {
			return args == null ? null : args.HtmlImages;
		}
		/// <summary>
		/// Bound items store indices in the args table keyed by value, so items with equal values
		/// share one image index; a missing entry falls back to the local field.
		/// </summary>
		public int ImageIndex {
			get {
				if(args == null || args.imageIndices == null) return imageIndexCore;
				var imageIndex = args.imageIndices[Value ?? CYMENEX.Data.Helpers.BaseRowsKeeper.NullObject];
				return imageIndex is int ? (int)imageIndex : imageIndexCore;
			}
			set {
				if(args != null) {
					if(args.imageIndices == null)
						args.imageIndices = new Hashtable(args.Values.Length);
					args.imageIndices[Value ?? CYMENEX.Data.Helpers.BaseRowsKeeper.NullObject] = value;
				} else {
					imageIndexCore = value;
				}
			}
		}
	}
	/// <summary>
	/// User-defined filter entry pairing a caption with a criteria operator; its name for the
	/// filter UI is the caption.
	/// </summary>
	public class ExcelFilterItem : ExcelFilterItemBase, CYMENEX.Utils.Filtering.Internal.IUserDefinedFilterItem {
		internal object htmlImages;
		public ExcelFilterItem(string text, CYMENEX.Data.Filtering.CriteriaOperator criteria) {
			this.Text = text;
			this.Criteria = criteria;
		}
		public ExcelFilterItem(string text, string criteriaString) {
			this.Text = text;
			this.Criteria = CYMENEX.Data.Filtering.CriteriaOperator.Parse(criteriaString);
		}
		public string Text { get; private set; }
		protected sealed override string GetText() {
			return Text;
		}
		protected internal sealed override object GetHtmlImages() {
			return htmlImages;
		}
		public CYMENEX.Data.Filtering.CriteriaOperator Criteria { get; private set; }
		string CYMENEX.Utils.Filtering.Internal.IUserDefinedFilterItem.Name {
			get { return Text; }
		}
	}
	/// <summary>
	/// Extension methods giving handlers of lookup, range, enum-choice and boolean-choice queries
	/// an editable view of the unique values.
	/// </summary>
	public static class DataItemsExtension {
		sealed class UniqueValuesDataArgs : ExcelFilteringDataEventArgs {
			internal UniqueValuesDataArgs(object[] values)
				: base(values) {
			}
		}
		/// <summary>
		/// Thin facade that forwards each member to the wrapped args.
		/// </summary>
		public sealed class DataItems : IEnumerable<ExcelFilterDataItem> {
			[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
			public bool IsNotLoaded {
				get { return args.IsNotLoaded; }
			}
			readonly ExcelFilteringDataEventArgs args;
			internal DataItems(ExcelFilteringDataEventArgs args) {
				this.args = args;
			}
			public object[] Values { get { return args.Values; } }
			public string[] DisplayTexts { get { return args.DisplayTexts; } }
			public IList<ExcelFilterDataItem> Items { get { return args.DataItems; } }
			public ExcelFilterDataItem Add(object value, string text, bool htmlText = false) { return args.AddData(value, text, htmlText); }
			public bool Remove(object value) { return args.RemoveData(value); }
			public bool ChangeText(object value, string text) { return args.ChangeText(value, text); }
			public bool ClearData() { return args.ClearData(); }
			IEnumerator<ExcelFilterDataItem> IEnumerable<ExcelFilterDataItem>.GetEnumerator() {
				return ((IEnumerable<ExcelFilterDataItem>)args).GetEnumerator();
			}
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
				return ((System.Collections.IEnumerable)args).GetEnumerator();
			}
			public object HtmlImages { get { return args.HtmlImages; } set { args.HtmlImages = value; } }
			[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
			public object Images { get { return args.Images; } set { args.Images = value; } }
			[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
			public HorzAlignment ImageAlignment { get { return args.ImageAlignment; } set { args.ImageAlignment = value; } }
		}
		/// <summary>
		/// Acts only when the result is unique-values lookup data backed by an object array;
		/// otherwise the action is not called.
		/// </summary>
		public static void WithDataItems(this CYMENEX.Utils.Filtering.QueryLookupDataEventArgs e, Action<DataItems> action) {
			var data = e.Result as CYMENEX.Utils.Filtering.UniqueValuesLookupData;
			if(data != null && data.UniqueValues is object[]) {
				WithDataArgs(data, action, new UniqueValuesDataArgs((object[])data.UniqueValues));
			}
		}
		public static void WithDataItems(this CYMENEX.Utils.Filtering.QueryRangeDataEventArgs e, Action<DataItems> action) {
			var data = e.Result as CYMENEX.Utils.Filtering.UniqueValuesRangeData;
			if(data != null && data.UniqueValues is object[]) {
				WithDataArgs(data, action, new UniqueValuesDataArgs((object[])data.UniqueValues));
			}
		}
		public static void WithDataItems(this CYMENEX.Utils.Filtering.QueryEnumChoiceDataEventArgs e, Action<DataItems> action) {
			var data = e.Result as CYMENEX.Utils.Filtering.UniqueValuesEnumChoiceData;
			if(data != null && data.UniqueValues is object[]) {
				WithDataArgs(data, action, new UniqueValuesDataArgs((object[])data.UniqueValues));
			}
		}
		public static void WithDataItems(this CYMENEX.Utils.Filtering.QueryBooleanChoiceDataEventArgs e, Action<DataItems> action) {
			var data = e.Result as CYMENEX.Utils.Filtering.UniqueValuesBooleanChoiceData;
			if(data != null && data.UniqueValues is object[]) {
				WithDataArgs(data, action, new UniqueValuesDataArgs((object[])data.UniqueValues));
			}
		}
		/// <summary>
		/// Skips a null action and not-loaded data; the action runs first so that the args passed
		/// to SetDataItemsLookup already hold its edits.
		/// </summary>
		static void WithDataArgs(CYMENEX.Utils.Filtering.MetricAttributesData data, Action<DataItems> action, UniqueValuesDataArgs dataArgs) {
			if(action == null || dataArgs.IsNotLoaded)
				return;
			action(new DataItems(dataArgs));
			data.SetDataItemsLookup(dataArgs);
		}
	}
}
