/*
 * Lets a differential format hold its font, alignment, border, fill, gradient fill and number
 * format as indexes into unique-item caches on its document model, and defines the batch helpers
 * that hold pending values. The six IIndexAccessor classes follow one pattern.
 * InitializeDeferredInfo or CopyDeferredInfo puts a clone of a cached value into the owner's
 * DifferentialFormatBatchUpdateHelper, and edits are made to that clone. ApplyDeferredChanges then
 * passes it to owner.ReplaceInfo together with the batch change actions. Indexes only have meaning
 * inside one model's caches, so copies between models convert color indexes into the destination
 * model's color cache.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region DifferentialFormatFontIndexAccessor
	/// <summary>
	/// Font accessor: the owner's FontIndex points into the model's FontInfoCache.
	/// </summary>
	public class DifferentialFormatFontIndexAccessor : IIndexAccessor<DifferentialFormat, RunFontInfo, DocumentModelChangeActions> {
	public int GetIndex(DifferentialFormat owner) {
			return owner.FontIndex; 
		}
		public int GetDeferredInfoIndex(DifferentialFormat owner) {
			// Finds the position of the pending font, not the current one, by looking up the
			// helper's clone in the cache by value.
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(DifferentialFormat owner, int value) { 
			// Writes the index directly through AssignFontIndex; no history item is involved,
			// because CreateHistoryItem throws for this accessor.
			owner.AssignFontIndex(value); 
		}
		public int GetInfoIndex(DifferentialFormat owner, RunFontInfo value) {
			// Looks up by value, so any font equal to a cached entry maps to that entry's index.
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public RunFontInfo GetInfo(DifferentialFormat owner) { 
			// Reads the cached instance itself, not a copy; callers that want to change it must
			// clone it first, as SetDeferredInfo does.
			return GetInfoCache(owner)[GetIndex(owner)]; 
		}
		public bool IsIndexValid(DifferentialFormat owner, int index) {
			// Only the upper bound is compared: with 5 cached fonts, index 4 passes and 5 fails.
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<RunFontInfo> GetInfoCache(DifferentialFormat owner) {
			// The cache belongs to the owner's document model, so an index read from a format in
			// another model can name a different font here.
			return owner.DocumentModel.Cache.FontInfoCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(DifferentialFormat owner) {
			// Callers must not request history items from this accessor; the call always throws.
			throw new InvalidOperationException("should not be called");
		}
		public RunFontInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			// The helper must be a DifferentialFormatBatchUpdateHelper (the init helper qualifies,
			// since it derives from it); any other helper type causes an InvalidCastException.
			return ((DifferentialFormatBatchUpdateHelper)helper).FontInfo;
		}
		/// <summary>
		/// Stores a clone, so later edits to the pending value never reach the shared instance in
		/// the cache.
		/// </summary>
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, RunFontInfo info) {
			((DifferentialFormatBatchUpdateHelper)helper ).FontInfo = info.Clone();
		}
		public void InitializeDeferredInfo(DifferentialFormat owner) {
			// Seeds the pending value with the owner's current font, so a batch that changes
			// nothing applies an equal value.
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(DifferentialFormat owner, DifferentialFormat from) {
			// Cloned so the color index can be rewritten without touching the source model's
			// cached font.
			RunFontInfo value = GetInfo(from).Clone();
			// This compares model references; within one model the color indexes are already valid
			// and are kept as they are.
			if(owner.DocumentModel != from.DocumentModel) {
				// Maps the color index from the source model's color cache to the matching index
				// in the destination model's color cache.
				value.ColorIndex = ColorModelInfo.ConvertColorIndex(from.DocumentModel.Cache.ColorModelInfoCache, value.ColorIndex, owner.DocumentModel.Cache.ColorModelInfoCache);
			}
			// SetDeferredInfo clones again, so the pending value does not share an instance with
			// the local copy.
			SetDeferredInfo(owner.BatchUpdateHelper, value);
		}
		public bool ApplyDeferredChanges(DifferentialFormat owner) {
			// Passes this accessor to ReplaceInfo so it can read and write the font slot; the
			// result is whatever ReplaceInfo reports.
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region DifferentialFormatAlignmentIndexAccessor
	/// <summary>
	/// Alignment accessor over CellAlignmentInfoCache; the pattern matches the font accessor, but
	/// alignment carries no color indexes to convert.
	/// </summary>
	public class DifferentialFormatAlignmentIndexAccessor : IIndexAccessor<DifferentialFormat, CellAlignmentInfo, DocumentModelChangeActions> {
		public int GetIndex(DifferentialFormat owner) {
			return owner.AlignmentIndex;
		}
		public int GetDeferredInfoIndex(DifferentialFormat owner) {
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(DifferentialFormat owner, int value) {
			owner.AssignAlignmentIndex(value);
		}
		public int GetInfoIndex(DifferentialFormat owner, CellAlignmentInfo value) {
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public CellAlignmentInfo GetInfo(DifferentialFormat owner) {
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(DifferentialFormat owner, int index) {
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<CellAlignmentInfo> GetInfoCache(DifferentialFormat owner) {
			return owner.DocumentModel.Cache.CellAlignmentInfoCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(DifferentialFormat owner) {
			// Like the other accessors here, it never yields a history item.
			throw new InvalidOperationException("should not be called");
		}
		public CellAlignmentInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			// Needs the same helper type as the other accessors; a wrong helper causes an
			// InvalidCastException.
			return ((DifferentialFormatBatchUpdateHelper)helper).AlignmentInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, CellAlignmentInfo info) {
			((DifferentialFormatBatchUpdateHelper)helper).AlignmentInfo = info.Clone();
		}
		public void InitializeDeferredInfo(DifferentialFormat owner) {
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(DifferentialFormat owner, DifferentialFormat from) {
			// Copies without conversion even across models; SetDeferredInfo still clones, so the
			// source model's cached alignment is not shared.
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(from));
		}
		public bool ApplyDeferredChanges(DifferentialFormat owner) {
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region DifferentialFormatBorderIndexAccessor
	/// <summary>
	/// Border accessor over BorderInfoCache; borders carry seven separate color indexes.
	/// </summary>
	public class DifferentialFormatBorderIndexAccessor : IIndexAccessor<DifferentialFormat, BorderInfo, DocumentModelChangeActions> {
		public int GetIndex(DifferentialFormat owner) {
			return owner.BorderIndex;
		}
		public int GetDeferredInfoIndex(DifferentialFormat owner) {
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(DifferentialFormat owner, int value) {
			owner.AssignBorderIndex(value);
		}
		public int GetInfoIndex(DifferentialFormat owner, BorderInfo value) {
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public BorderInfo GetInfo(DifferentialFormat owner) {
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(DifferentialFormat owner, int index) {
			// Same upper-bound-only check as the other accessors.
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<BorderInfo> GetInfoCache(DifferentialFormat owner) {
			return owner.DocumentModel.Cache.BorderInfoCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(DifferentialFormat owner) {
			throw new InvalidOperationException("should not be called");
		}
		public BorderInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			return ((DifferentialFormatBatchUpdateHelper)helper).BorderInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, BorderInfo info) {
			((DifferentialFormatBatchUpdateHelper)helper).BorderInfo = info.Clone();
		}
		public void InitializeDeferredInfo(DifferentialFormat owner) {
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(DifferentialFormat owner, DifferentialFormat from) {
			// Cloned first so that all seven color rewrites happen on a private copy.
			BorderInfo value = GetInfo(from).Clone();
			if(owner.DocumentModel != from.DocumentModel) {
				// Both color caches are read once and reused for the seven conversions below.
				ColorModelInfoCache sourceColor = from.DocumentModel.Cache.ColorModelInfoCache;
				ColorModelInfoCache destinationColor = owner.DocumentModel.Cache.ColorModelInfoCache;
				// Each side, the diagonal, and the inner horizontal and vertical lines are
				// converted one by one; any color index left out here would keep pointing into the
				// source model.
				value.LeftColorIndex = ColorModelInfo.ConvertColorIndex(sourceColor, value.LeftColorIndex, destinationColor);
				value.RightColorIndex = ColorModelInfo.ConvertColorIndex(sourceColor, value.RightColorIndex, destinationColor);
				value.TopColorIndex = ColorModelInfo.ConvertColorIndex(sourceColor, value.TopColorIndex, destinationColor);
				value.BottomColorIndex = ColorModelInfo.ConvertColorIndex(sourceColor, value.BottomColorIndex, destinationColor);
				value.DiagonalColorIndex = ColorModelInfo.ConvertColorIndex(sourceColor, value.DiagonalColorIndex, destinationColor);
				value.HorizontalColorIndex = ColorModelInfo.ConvertColorIndex(sourceColor, value.HorizontalColorIndex, destinationColor);
				value.VerticalColorIndex = ColorModelInfo.ConvertColorIndex(sourceColor, value.VerticalColorIndex, destinationColor);
			}
			// The converted clone becomes the pending border and is cloned again on storage.
			SetDeferredInfo(owner.BatchUpdateHelper, value);
		}
		public bool ApplyDeferredChanges(DifferentialFormat owner) {
			// Commits the pending border through the owner, using the batch's change actions.
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region DifferentialFormatFillIndexAccessor
	/// <summary>
	/// Fill accessor over FillInfoCache; a fill has a background and a foreground color index.
	/// </summary>
	public class DifferentialFormatFillIndexAccessor : IIndexAccessor<DifferentialFormat, FillInfo, DocumentModelChangeActions> {
		public int GetIndex(DifferentialFormat owner) {
			return owner.FillIndex;
		}
		public int GetDeferredInfoIndex(DifferentialFormat owner) {
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(DifferentialFormat owner, int value) {
			owner.AssignFillIndex(value);
		}
		public int GetInfoIndex(DifferentialFormat owner, FillInfo value) {
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public FillInfo GetInfo(DifferentialFormat owner) {
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(DifferentialFormat owner, int index) {
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<FillInfo> GetInfoCache(DifferentialFormat owner) {
			return owner.DocumentModel.Cache.FillInfoCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(DifferentialFormat owner) {
			throw new InvalidOperationException("should not be called");
		}
		public FillInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			return ((DifferentialFormatBatchUpdateHelper)helper).FillInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, FillInfo info) {
			((DifferentialFormatBatchUpdateHelper)helper).FillInfo = info.Clone();
		}
		public void InitializeDeferredInfo(DifferentialFormat owner) {
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(DifferentialFormat owner, DifferentialFormat from) {
			// Cloned so the two color rewrites do not change the source model's cached fill.
			FillInfo value = GetInfo(from).Clone();
			if(owner.DocumentModel != from.DocumentModel) {
				// Back color: source model index mapped to the destination model index.
				value.BackColorIndex = ColorModelInfo.ConvertColorIndex(from.DocumentModel.Cache.ColorModelInfoCache, value.BackColorIndex, owner.DocumentModel.Cache.ColorModelInfoCache);
				// Fore color, converted the same way.
				value.ForeColorIndex = ColorModelInfo.ConvertColorIndex(from.DocumentModel.Cache.ColorModelInfoCache, value.ForeColorIndex, owner.DocumentModel.Cache.ColorModelInfoCache);
			}
			SetDeferredInfo(owner.BatchUpdateHelper, value);
		}
		public bool ApplyDeferredChanges(DifferentialFormat owner) {
			// Commits the pending fill through the owner's ReplaceInfo.
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region DifferentialFormatGradientFillOwnerIndexAccessor
	/// <summary>
	/// Not an index accessor: it exposes the format's own position in the DifferentialFormatCache,
	/// together with a flag that is set only for gradient fills.
	/// </summary>
	public class DifferentialFormatGradientFillOwnerIndexAccessor : IDifferentialFormatPropertyAccessor<int> {
		public bool GetApply(DifferentialFormat format) {
			// Apply is true only when the fill type is Gradient; for solid or pattern fills the
			// value is not applied.
			return format.SecondFlags.FillType == ModelFillType.Gradient;
		}
		public int GetValue(DifferentialFormat format) {
			// Looks the whole format up in the model's DifferentialFormatCache by value, so equal
			// formats yield the same index.
			return format.DocumentModel.Cache.DifferentialFormatCache.GetItemIndex(format);
		}
	}
	#endregion
	#region DifferentialFormatGradientFillIndexAccessor
	/// <summary>
	/// Gradient fill accessor over GradientFillInfoCache; gradient stops are handled apart from the
	/// cached info.
	/// </summary>
	public class DifferentialFormatGradientFillIndexAccessor : IIndexAccessor<DifferentialFormat, GradientFillInfo, DocumentModelChangeActions> {
		public int GetIndex(DifferentialFormat owner) {
			return owner.GradientFillInfoIndex;
		}
		public int GetDeferredInfoIndex(DifferentialFormat owner) {
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(DifferentialFormat owner, int value) {
			owner.AssignGradientFillInfoIndex(value);
		}
		public int GetInfoIndex(DifferentialFormat owner, GradientFillInfo value) {
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public GradientFillInfo GetInfo(DifferentialFormat owner) {
			// Returns the shared cached gradient info, not a copy.
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(DifferentialFormat owner, int index) {
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<GradientFillInfo> GetInfoCache(DifferentialFormat owner) {
			return owner.DocumentModel.Cache.GradientFillInfoCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(DifferentialFormat owner) {
			throw new InvalidOperationException("should not be called");
		}
		public GradientFillInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			return ((DifferentialFormatBatchUpdateHelper)helper).GradientFillInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, GradientFillInfo info) {
			((DifferentialFormatBatchUpdateHelper)helper).GradientFillInfo = info.Clone();
		}
		public void InitializeDeferredInfo(DifferentialFormat owner) {
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(DifferentialFormat owner, DifferentialFormat from) {
			// Copies the gradient info without any color conversion.
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(from));
			// Gradient stops do not go through the batch helper; they are assigned straight onto
			// the owner's gradient fill. Clone receives both caches so the stops can be rebuilt
			// for the owner's model.
			owner.Fill.GradientFill.GradientStops = from.Fill.GradientFill.GradientStops.Clone(owner.DocumentModel.Cache, from.DocumentModel.Cache);
		}
		public bool ApplyDeferredChanges(DifferentialFormat owner) {
			// Commits only the pending gradient info; the stops were already set by
			// CopyDeferredInfo.
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region DifferentialFormatNumberFormatIndexAccessor
	/// <summary>
	/// Number format accessor over NumberFormatCache; number formats carry no color indexes.
	/// </summary>
	public class DifferentialFormatNumberFormatIndexAccessor : IIndexAccessor<DifferentialFormat, NumberFormat, DocumentModelChangeActions> {
		public int GetIndex(DifferentialFormat owner) {
			return owner.NumberFormatIndex;
		}
		public int GetDeferredInfoIndex(DifferentialFormat owner) {
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(DifferentialFormat owner, int value) {
			owner.AssignNumberFormatIndex(value);
		}
		public int GetInfoIndex(DifferentialFormat owner, NumberFormat value) {
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public NumberFormat GetInfo(DifferentialFormat owner) {
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(DifferentialFormat owner, int index) {
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<NumberFormat> GetInfoCache(DifferentialFormat owner) {
			return owner.DocumentModel.Cache.NumberFormatCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(DifferentialFormat owner) {
			throw new InvalidOperationException("should not be called");
		}
		public NumberFormat GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			// On the helper the pending number format is held in the NumberFormatInfo property.
			return ((DifferentialFormatBatchUpdateHelper)helper).NumberFormatInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, NumberFormat info) {
			((DifferentialFormatBatchUpdateHelper)helper).NumberFormatInfo = info.Clone();
		}
		public void InitializeDeferredInfo(DifferentialFormat owner) {
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(DifferentialFormat owner, DifferentialFormat from) {
			// Copied without conversion across models; SetDeferredInfo clones it.
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(from));
		}
		public bool ApplyDeferredChanges(DifferentialFormat owner) {
			// Commits the pending number format through the owner.
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region DifferentialFormatBatchUpdateHelper
	/// <summary>
	/// Adds no members; the pending FontInfo, AlignmentInfo and other properties the accessors cast
	/// to come from CellFormatBaseBatchUpdateHelper.
	/// </summary>
	public class DifferentialFormatBatchUpdateHelper : CellFormatBaseBatchUpdateHelper {
		public DifferentialFormatBatchUpdateHelper(IBatchUpdateHandler handler) : base(handler) { }
	}
	#endregion
	#region DifferentialFormatBatchInitHelper
	/// <summary>
	/// Helper for batch initialization: the IBatchInitHandler is wrapped in a BatchInitAdapter so
	/// it can be passed to the base as an update handler.
	/// </summary>
	public class DifferentialFormatBatchInitHelper : DifferentialFormatBatchUpdateHelper {
		public DifferentialFormatBatchInitHelper(IBatchInitHandler handler)
			: base(new BatchInitAdapter(handler)) {
		}
#pragma warning disable 1591
		/// <summary>
		/// Unwraps the adapter that the constructor installed; the cast works only while the base
		/// still holds that same BatchInitAdapter.
		/// </summary>
		public IBatchInitHandler BatchInitHandler { get { return ((BatchInitAdapter)base.BatchUpdateHandler).BatchInitHandler; } }
#pragma warning restore 1591
	}
	#endregion
}
