/*
 * Gives CellFormatBase six index accessors, for font, alignment, border, number format, fill and
 * gradient fill, plus the batch helper that holds their pending values. A format keeps only
 * integer indexes into caches owned by its DocumentModel. An accessor turns an index into the
 * cached info and back, and stores an index through the owner's Assign method. In a batch, the
 * accessor first puts a cloned info into the helper (InitializeDeferredInfo, CopyDeferredInfo or
 * the border merge), and ApplyDeferredChanges then hands that info to owner.ReplaceInfo. Copying
 * between formats of different document models converts color indexes into the target model.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model
{
	#region CellFormatBaseFontIndexAccessor
	/// <summary>
	/// Maps a format's FontIndex to a RunFontInfo in the owner's FontInfoCache; the other accessors
	/// below follow the same pattern with their own index and cache.
	/// </summary>
	public class CellFormatBaseFontIndexAccessor : IIndexAccessor<CellFormatBase, RunFontInfo, DocumentModelChangeActions>
	{
		public int GetIndex(CellFormatBase owner)
		{
			return owner.FontIndex;
		}
		/// <summary>
		/// Looks up the helper's pending font in the cache through GetItemIndex, so the result
		/// follows the deferred info rather than the owner's stored FontIndex.
		/// </summary>
		public int GetDeferredInfoIndex(CellFormatBase owner)
		{
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		/// <summary>
		/// Stores the index through AssignFontIndex on the owner; no range check is made here,
		/// since IsIndexValid is a separate call.
		/// </summary>
		public void SetIndex(CellFormatBase owner, int value)
		{
			owner.AssignFontIndex(value);
		}
		public int GetInfoIndex(CellFormatBase owner, RunFontInfo value)
		{
			return GetInfoCache(owner).GetItemIndex(value);
		}
		/// <summary>
		/// Reads the cache at the owner's current index, which must be one the cache holds because
		/// nothing is checked here.
		/// </summary>
		public RunFontInfo GetInfo(CellFormatBase owner)
		{
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		/// <summary>
		/// An index counts as valid when it is below the cache's Count; with 5 cached fonts, 4
		/// passes and 5 fails.
		/// </summary>
		public bool IsIndexValid(CellFormatBase owner, int index)
		{
			return index < GetInfoCache(owner).Count;
		}
		/// <summary>
		/// Each call goes through owner.DocumentModel, so formats of different models resolve the
		/// same index against different caches, which is why copying across models converts color
		/// indexes.
		/// </summary>
		UniqueItemsCache<RunFontInfo> GetInfoCache(CellFormatBase owner)
		{
			return owner.DocumentModel.Cache.FontInfoCache;
		}
		/// <summary>
		/// Always throws InvalidOperationException, so a caller asking this accessor for its own
		/// history item fails; the batch path goes through owner.ReplaceInfo instead.
		/// </summary>
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(CellFormatBase owner)
		{
			throw new System.InvalidOperationException("should not be called");
		}
		/// <summary>
		/// The cast requires the owner's BatchUpdateHelper to be a CellFormatBaseBatchUpdateHelper
		/// or its init subclass; any other helper type throws InvalidCastException.
		/// </summary>
		public RunFontInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper)
		{
			return ((CellFormatBaseBatchUpdateHelper)helper).FontInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, RunFontInfo info)
		{
			((CellFormatBaseBatchUpdateHelper)helper).FontInfo = (RunFontInfo)info.Clone();
		}
		/// <summary>
		/// Seeds the pending font with a clone of the currently cached one, so a batch starts from
		/// the present values.
		/// </summary>
		public void InitializeDeferredInfo(CellFormatBase owner)
		{
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		/// <summary>
		/// Copies another format's font into this format's pending slot; the color index is changed
		/// on this local clone before SetDeferredInfo stores its own clone of it.
		/// </summary>
		public void CopyDeferredInfo(CellFormatBase owner, CellFormatBase from)
		{
			RunFontInfo fontInfo = (RunFontInfo)GetInfo(from).Clone();
			// Color indexes belong to a document model: when the two formats are in different
			// models, the index valid in from.DocumentModel is replaced by what ConvertColorIndex
			// returns for owner.DocumentModel; within one model it is kept as is.
			if(!ReferenceEquals(owner.DocumentModel, from.DocumentModel))
				fontInfo.ColorIndex = ColorModelInfoHelper.ConvertColorIndex(fontInfo.ColorIndex, from.DocumentModel, owner.DocumentModel);
			SetDeferredInfo(owner.BatchUpdateHelper, fontInfo);
		}
		/// <summary>
		/// Passes this accessor, the pending info and the batch's change actions to
		/// owner.ReplaceInfo and returns its result unchanged.
		/// </summary>
		public bool ApplyDeferredChanges(CellFormatBase owner)
		{
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region CellFormatBaseAlignmentIndexAccessor
	/// <summary>
	/// Same pattern over CellAlignmentInfoCache and AlignmentIndex; alignment carries no color
	/// index, so copying needs no conversion.
	/// </summary>
	public class CellFormatBaseAlignmentIndexAccessor : IIndexAccessor<CellFormatBase, CellAlignmentInfo, DocumentModelChangeActions>
	{
		public int GetIndex(CellFormatBase owner)
		{
			return owner.AlignmentIndex;
		}
		public int GetDeferredInfoIndex(CellFormatBase owner)
		{
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(CellFormatBase owner, int value)
		{
			owner.AssignAlignmentIndex(value);
		}
		public int GetInfoIndex(CellFormatBase owner, CellAlignmentInfo value)
		{
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public CellAlignmentInfo GetInfo(CellFormatBase owner)
		{
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(CellFormatBase owner, int index)
		{
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<CellAlignmentInfo> GetInfoCache(CellFormatBase owner)
		{
			return owner.DocumentModel.Cache.CellAlignmentInfoCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(CellFormatBase owner)
		{
			throw new System.InvalidOperationException("should not be called");
		}
		public CellAlignmentInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper)
		{
			return ((CellFormatBaseBatchUpdateHelper)helper).AlignmentInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, CellAlignmentInfo info)
		{
			((CellFormatBaseBatchUpdateHelper)helper).AlignmentInfo = (CellAlignmentInfo)info.Clone();
		}
		public void InitializeDeferredInfo(CellFormatBase owner)
		{
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(CellFormatBase owner, CellFormatBase from)
		{
			// GetInfo(from) is passed straight in because SetDeferredInfo clones it, so the helper
			// does not hold the source's cached instance.
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(from));
		}
		public bool ApplyDeferredChanges(CellFormatBase owner)
		{
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region CellFormatBaseBorderIndexAccessor
	/// <summary>
	/// Border accessor over BorderInfoCache and BorderIndex; besides copying, it can merge two
	/// formats' borders into the pending value.
	/// </summary>
	public class CellFormatBaseBorderIndexAccessor : IIndexAccessor<CellFormatBase, BorderInfo, DocumentModelChangeActions>
	{
		public int GetIndex(CellFormatBase owner)
		{
			return owner.BorderIndex;
		}
		public int GetDeferredInfoIndex(CellFormatBase owner)
		{
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(CellFormatBase owner, int value)
		{
			owner.AssignBorderIndex(value);
		}
		public int GetInfoIndex(CellFormatBase owner, BorderInfo value)
		{
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public BorderInfo GetInfo(CellFormatBase owner)
		{
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(CellFormatBase owner, int index)
		{
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<BorderInfo> GetInfoCache(CellFormatBase owner)
		{
			return owner.DocumentModel.Cache.BorderInfoCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(CellFormatBase owner)
		{
			throw new System.InvalidOperationException("should not be called");
		}
		public BorderInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper)
		{
			return ((CellFormatBaseBatchUpdateHelper)helper).BorderInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, BorderInfo info)
		{
			((CellFormatBaseBatchUpdateHelper)helper).BorderInfo = (BorderInfo)info.Clone();
		}
		public void InitializeDeferredInfo(CellFormatBase owner)
		{
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(CellFormatBase owner, CellFormatBase from)
		{
			BorderInfo borderInfo = (BorderInfo)GetInfo(from).Clone();
			// When the models differ, all seven border color indexes (left, right, top, bottom,
			// diagonal, horizontal, vertical) are converted into the target model; a side left out
			// here would keep an index from the source model.
			if(!ReferenceEquals(owner.DocumentModel, from.DocumentModel)) {
				DocumentModel sourceModel = from.DocumentModel;
				DocumentModel targetModel = owner.DocumentModel;
				borderInfo.LeftColorIndex = ColorModelInfoHelper.ConvertColorIndex(borderInfo.LeftColorIndex, sourceModel, targetModel);
				borderInfo.RightColorIndex = ColorModelInfoHelper.ConvertColorIndex(borderInfo.RightColorIndex, sourceModel, targetModel);
				borderInfo.TopColorIndex = ColorModelInfoHelper.ConvertColorIndex(borderInfo.TopColorIndex, sourceModel, targetModel);
				borderInfo.BottomColorIndex = ColorModelInfoHelper.ConvertColorIndex(borderInfo.BottomColorIndex, sourceModel, targetModel);
				borderInfo.DiagonalColorIndex = ColorModelInfoHelper.ConvertColorIndex(borderInfo.DiagonalColorIndex, sourceModel, targetModel);
				borderInfo.HorizontalColorIndex = ColorModelInfoHelper.ConvertColorIndex(borderInfo.HorizontalColorIndex, sourceModel, targetModel);
				borderInfo.VerticalColorIndex = ColorModelInfoHelper.ConvertColorIndex(borderInfo.VerticalColorIndex, sourceModel, targetModel);
			}
			SetDeferredInfo(owner.BatchUpdateHelper, borderInfo);
		}
		/// <summary>
		/// Builds a pending border holding only what owner and from share: each side of from is
		/// kept when EqualsBorder says it matches the owner's, and emptied otherwise. For example,
		/// if both have the same left border but only from has a top border, left stays and top is
		/// set empty. The diagonals are compared and cleared together. Nothing is applied here, so
		/// ApplyDeferredChanges must still run.
		/// </summary>
		public void MergedDeferredInfo(CellFormatBase owner, CellFormatBase from)
		{
			// When the formats belong to different models, the method returns at once and leaves
			// the pending border as it was; unlike CopyDeferredInfo, no color conversion happens
			// on this path.
			if(!ReferenceEquals(owner.DocumentModel, from.DocumentModel))
				return;
			// from's border is cloned so its sides can be emptied without touching the cached
			// instance; the owner's border is only read.
			BorderInfo borderInfoFrom = (BorderInfo)GetInfo(from).Clone();
			BorderInfo borderInfoTo = GetInfo(owner);
			// When the two borders are equal as a whole, the method returns early and the pending
			// info is not replaced.
			if(borderInfoTo.Equals(borderInfoFrom))
				return;
			if(!BorderInfo.EqualsBorder(borderInfoFrom, borderInfoTo, BorderInfo.LeftBorderAccessor))
				BorderInfo.SetEmptyBorder(borderInfoFrom, BorderInfo.LeftBorderAccessor);
			if(!BorderInfo.EqualsBorder(borderInfoFrom, borderInfoTo, BorderInfo.RightBorderAccessor))
				BorderInfo.SetEmptyBorder(borderInfoFrom, BorderInfo.RightBorderAccessor);
			if(!BorderInfo.EqualsBorder(borderInfoFrom, borderInfoTo, BorderInfo.TopBorderAccessor))
				BorderInfo.SetEmptyBorder(borderInfoFrom, BorderInfo.TopBorderAccessor);
			if(!BorderInfo.EqualsBorder(borderInfoFrom, borderInfoTo, BorderInfo.BottomBorderAccessor))
				BorderInfo.SetEmptyBorder(borderInfoFrom, BorderInfo.BottomBorderAccessor);
			if(!BorderInfo.EqualsBorder(borderInfoFrom, borderInfoTo, BorderInfo.HorizontalBorderAccessor))
				BorderInfo.SetEmptyBorder(borderInfoFrom, BorderInfo.HorizontalBorderAccessor);
			if(!BorderInfo.EqualsBorder(borderInfoFrom, borderInfoTo, BorderInfo.VerticalBorderAccessor))
				BorderInfo.SetEmptyBorder(borderInfoFrom, BorderInfo.VerticalBorderAccessor);
			if(!BorderInfo.EqualsDiagonalBorders(borderInfoFrom, borderInfoTo))
				BorderInfo.SetEmptyDiagonalBorders(borderInfoFrom);
			SetDeferredInfo(owner.BatchUpdateHelper, borderInfoFrom);
		}
		public bool ApplyDeferredChanges(CellFormatBase owner)
		{
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region CellFormatBaseNumberFormatIndexAccessor
	/// <summary>
	/// Number format accessor over NumberFormatCache and NumberFormatIndex; copying takes the
	/// source format as is, with no per-model conversion.
	/// </summary>
	public class CellFormatBaseNumberFormatIndexAccessor : IIndexAccessor<CellFormatBase, NumberFormat, DocumentModelChangeActions>
	{
		public int GetIndex(CellFormatBase owner)
		{
			return owner.NumberFormatIndex;
		}
		public int GetDeferredInfoIndex(CellFormatBase owner)
		{
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(CellFormatBase owner, int value)
		{
			owner.AssignNumberFormatIndex(value);
		}
		public int GetInfoIndex(CellFormatBase owner, NumberFormat value)
		{
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public NumberFormat GetInfo(CellFormatBase owner)
		{
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(CellFormatBase owner, int index)
		{
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<NumberFormat> GetInfoCache(CellFormatBase owner)
		{
			return owner.DocumentModel.Cache.NumberFormatCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(CellFormatBase owner)
		{
			throw new System.InvalidOperationException("should not be called");
		}
		public NumberFormat GetDeferredInfo(MultiIndexBatchUpdateHelper helper)
		{
			return ((CellFormatBaseBatchUpdateHelper)helper).NumberFormatInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, NumberFormat info)
		{
			((CellFormatBaseBatchUpdateHelper)helper).NumberFormatInfo = (NumberFormat)info.Clone();
		}
		public void InitializeDeferredInfo(CellFormatBase owner)
		{
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(CellFormatBase owner, CellFormatBase from)
		{
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(from));
		}
		public bool ApplyDeferredChanges(CellFormatBase owner)
		{
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region CellFormatBaseFillIndexAccessor
	/// <summary>
	/// Fill accessor over FillInfoCache and FillIndex; a fill carries a back and a fore color
	/// index, and both are converted when copying across models.
	/// </summary>
	public class CellFormatBaseFillIndexAccessor : IIndexAccessor<CellFormatBase, FillInfo, DocumentModelChangeActions>
	{
		public int GetIndex(CellFormatBase owner)
		{
			return owner.FillIndex;
		}
		public int GetDeferredInfoIndex(CellFormatBase owner)
		{
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(CellFormatBase owner, int value)
		{
			owner.AssignFillIndex(value);
		}
		public int GetInfoIndex(CellFormatBase owner, FillInfo value)
		{
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public FillInfo GetInfo(CellFormatBase owner)
		{
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(CellFormatBase owner, int index)
		{
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<FillInfo> GetInfoCache(CellFormatBase owner)
		{
			return owner.DocumentModel.Cache.FillInfoCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(CellFormatBase owner)
		{
			throw new System.InvalidOperationException("should not be called");
		}
		public FillInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper)
		{
			return ((CellFormatBaseBatchUpdateHelper)helper).FillInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, FillInfo info)
		{
			((CellFormatBaseBatchUpdateHelper)helper).FillInfo = (FillInfo)info.Clone();
		}
		public void InitializeDeferredInfo(CellFormatBase owner)
		{
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(CellFormatBase owner, CellFormatBase from)
		{
			FillInfo fillInfo = (FillInfo)GetInfo(from).Clone();
			// Both colors are converted together; converting only one would leave the other
			// pointing into the source model's colors.
			if(!ReferenceEquals(owner.DocumentModel, from.DocumentModel)) {
				fillInfo.BackColorIndex = ColorModelInfoHelper.ConvertColorIndex(fillInfo.BackColorIndex, from.DocumentModel, owner.DocumentModel);
				fillInfo.ForeColorIndex = ColorModelInfoHelper.ConvertColorIndex(fillInfo.ForeColorIndex, from.DocumentModel, owner.DocumentModel);
			}
			SetDeferredInfo(owner.BatchUpdateHelper, fillInfo);
		}
		public bool ApplyDeferredChanges(CellFormatBase owner)
		{
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region CellFormatBaseGradientFillIndexAccessor
	/// <summary>
	/// Gradient fill accessor over GradientFillInfoCache and GradientFillInfoIndex.
	/// </summary>
	public class CellFormatBaseGradientFillIndexAccessor : IIndexAccessor<CellFormatBase, GradientFillInfo, DocumentModelChangeActions>
	{
		public int GetIndex(CellFormatBase owner)
		{
			return owner.GradientFillInfoIndex;
		}
		public int GetDeferredInfoIndex(CellFormatBase owner)
		{
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(CellFormatBase owner, int value)
		{
			owner.AssignGradientFillInfoIndex(value);
		}
		public int GetInfoIndex(CellFormatBase owner, GradientFillInfo value)
		{
			return GetInfoCache(owner).GetItemIndex(value);
		}
		public GradientFillInfo GetInfo(CellFormatBase owner)
		{
			return GetInfoCache(owner)[GetIndex(owner)];
		}
		public bool IsIndexValid(CellFormatBase owner, int index)
		{
			return index < GetInfoCache(owner).Count;
		}
		UniqueItemsCache<GradientFillInfo> GetInfoCache(CellFormatBase owner)
		{
			return owner.DocumentModel.Cache.GradientFillInfoCache;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(CellFormatBase owner)
		{
			throw new System.InvalidOperationException("should not be called");
		}
		public GradientFillInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper)
		{
			return ((CellFormatBaseBatchUpdateHelper)helper).GradientFillInfo;
		}
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, GradientFillInfo info)
		{
			((CellFormatBaseBatchUpdateHelper)helper).GradientFillInfo = (GradientFillInfo)info.Clone();
		}
		public void InitializeDeferredInfo(CellFormatBase owner)
		{
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(CellFormatBase owner, CellFormatBase from)
		{
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(from));
			// Gradient stops are not carried in the deferred GradientFillInfo here. They are set
			// on owner.Fill.GradientFill by cloning from's stops, with the target cache passed
			// first and the source cache second.
			owner.Fill.GradientFill.GradientStops = from.Fill.GradientFill.GradientStops.Clone(owner.DocumentModel.Cache, from.DocumentModel.Cache);
		}
		public bool ApplyDeferredChanges(CellFormatBase owner)
		{
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
	#region CellFormatBaseBatchUpdateHelper
	/// <summary>
	/// Holds one pending info for each accessor between the start of a batch and its apply step,
	/// plus a counter for suppressing direct notifications.
	/// </summary>
	public class CellFormatBaseBatchUpdateHelper : MultiIndexBatchUpdateHelper
	{
		RunFontInfo fontInfo;
		CellAlignmentInfo alignmentInfo;
		BorderInfo borderInfo;
		FillInfo fillInfo;
		NumberFormat numberFormatInfo;
		GradientFillInfo gradientFillInfo;
		/// <summary>
		/// Nesting counter in which each SuppressDirectNotifications must be matched by one
		/// ResumeDirectNotifications. Two suppresses and one resume leave it at 1, so
		/// IsDirectNotificationsEnabled stays false until the second resume brings it back to 0.
		/// </summary>
		int suppressDirectNotificationsCount;
		public CellFormatBaseBatchUpdateHelper(CYMENEX.Utils.IBatchUpdateHandler handler) : base(handler) { }
		public RunFontInfo FontInfo { get { return fontInfo; } set { fontInfo = value; } }
		public CellAlignmentInfo AlignmentInfo { get { return alignmentInfo; } set { alignmentInfo = value; } }
		public BorderInfo BorderInfo { get { return borderInfo; } set { borderInfo = value; } }
		public FillInfo FillInfo { get { return fillInfo; } set { fillInfo = value; } }
		public NumberFormat NumberFormatInfo { get { return numberFormatInfo; } set { numberFormatInfo = value; } }
		public GradientFillInfo GradientFillInfo { get { return gradientFillInfo; } set { gradientFillInfo = value; } }
		public bool IsDirectNotificationsEnabled { get { return suppressDirectNotificationsCount == 0; } }
		public void SuppressDirectNotifications() { suppressDirectNotificationsCount++; }
		public void ResumeDirectNotifications() { suppressDirectNotificationsCount--; }
	}
	#endregion
	#region CellFormatBaseBatchInitHelper
	/// <summary>
	/// Batch helper for initialization: it wraps the IBatchInitHandler in a BatchInitAdapter so the
	/// base class, which takes an update handler, can drive it.
	/// </summary>
	public class CellFormatBaseBatchInitHelper : CellFormatBaseBatchUpdateHelper
	{
		public CellFormatBaseBatchInitHelper(IBatchInitHandler handler) : base(new BatchInitAdapter(handler)) { }
		/// <summary>
		/// Gets the original init handler back by casting BatchUpdateHandler to the adapter that
		/// the constructor created.
		/// </summary>
		public IBatchInitHandler BatchInitHandler { get { return ((BatchInitAdapter)BatchUpdateHandler).BatchInitHandler; } }
	}
	#endregion
}
