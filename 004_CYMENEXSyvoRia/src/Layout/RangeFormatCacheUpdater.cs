/*
 * Merges a newly applied rectangular format into a cache of formatted cell rectangles, cutting
 * rectangles apart where they meet. Update appends or prepends when the new rectangle falls
 * outside the cached rows. Otherwise GetReplacingItems walks cache entries from the first affected
 * index, in groups that FindNumberItemsWithEqualsTop counts. Each group is cut against the
 * still-unplaced part of the new rectangle by Union, GetRangeIntersection or
 * GetRangesIntersection. Shared cells get a clone of the existing provider, changed by the
 * caller's updateProvider callback with the new provider, and one ReplaceItems call swaps the
 * consumed entries for the collected pieces.
 */
#define CODE_ANALYSIS
using System;
using CYMENEX.SyvoRia.Model;
using System.Collections.Generic;
using CYMENEX.Utils;
using System.Diagnostics.CodeAnalysis;
namespace CYMENEX.SyvoRia.Layout
{
    /// <summary>
    /// Holds no state; every intermediate position and piece list lives in locals, so one instance
    /// can serve any number of caches.
    /// </summary>
    public class RangeFormatCacheUpdater
    {
        public void Update(RangeFormatCache cache, RangeFormat format, Action<FormatProvider, FormatProvider> updateProvider)
        {
            int count = cache.Count;
            // The count check comes first so the indexer is never read on an empty cache; only the
            // last entry's bottom row and the first entry's top row are tested before the general
            // path.
            if (count == 0 || format.IsLower(cache[count - 1].BottomRight.Row))
                cache.Add(format);
            else if (format.IsUpper(cache[0].TopLeft.Row))
                cache.Insert(0, format);
            else
            {
                // The returned index is where replacement starts, and GetReplacingItems reports
                // through replaceCount how many entries from it were consumed.
                int firstIndex = cache.TryGetUpperFirstFormatIndex(format.TopLeft.Row);
                int replaceCount;
                List<RangeFormat> items = GetReplacingItems(cache, format, updateProvider, firstIndex, out replaceCount);
                cache.ReplaceItems(items, firstIndex, replaceCount);                
            }
        }
        List<RangeFormat> GetReplacingItems(RangeFormatCache cache, RangeFormat format, Action<FormatProvider, FormatProvider> updateProvider, int firstIndex, out int count)
        {
            List<RangeFormat> result = new List<RangeFormat>();
            FormatProvider provider = format.Provider;
            CellPosition topLeft = format.TopLeft;
            CellPosition bottomRight = format.BottomRight;
            // Starts as the new provider; after each group it becomes the provider of that group's
            // last piece, which is the one used for the trailing piece added at the end.
            FormatProvider existingProvider = format.Provider;
            int i = firstIndex;
            // Stops at the end of the cache or at the first entry for which the original format,
            // not the carried remainder, reports IsUpper on that entry's top row.
            while (i < cache.Count && !format.IsUpper(cache[i].TopLeft.Row))
            {
                int itemCount = cache.FindNumberItemsWithEqualsTop(i);
                // The whole group is handed over at once so that entries sharing rows are cut
                // against the same band.
                List<RangeFormat> items = GetPartialReplacingItems(cache, topLeft, bottomRight, provider, updateProvider, i, itemCount);
                i += itemCount;
                // The last piece is always the lowest or rightmost part and may still meet later
                // entries, so it is held back, its bounds become the next pass's rectangle and it
                // is removed before the rest are committed.
                int itemsCount = items.Count - 1;
                RangeFormat lastItem = items[itemsCount];
                topLeft = lastItem.TopLeft;
                bottomRight = lastItem.BottomRight;
                existingProvider = items[itemsCount].Provider;
                items.RemoveAt(itemsCount);
                result.AddRange(items);                
            }
            // Commits the piece held back by the last pass, or the untouched new rectangle if the
            // loop never ran.
            AddRangeFormatting(result, topLeft, bottomRight, existingProvider);
            // Every index stepped over by the loop belongs to a consumed entry; for example
            // starting at 2 and stopping at 5 replaces three entries.
            count = i - firstIndex;
            return result;
        }     
        /// <summary>
        /// A single entry is either placed beside the rectangle or split against it; a group of
        /// several entries goes to GetRangesIntersection.
        /// </summary>
        List<RangeFormat> GetPartialReplacingItems(RangeFormatCache cache, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider, Action<FormatProvider, FormatProvider> updateProvider, int index, int count)
        {
            if (count == 1)
            {
                RangeFormat existingRange = cache[index];
                if (existingRange.IsNotIntersected(topLeft, bottomRight))
                    return Union(existingRange, topLeft, bottomRight, provider);
                else
                    return GetRangeIntersection(existingRange, topLeft, bottomRight, provider, updateProvider);
            }
            else
                return GetRangesIntersection(cache, topLeft, bottomRight, provider, updateProvider, index, count);
        }
        
        /// <summary>
        /// Peels bands off in order upper, left, centre, right, lower, so the final item is always
        /// the lowest remaining piece. Example with existing columns 1–3 rows 1–4 and new columns
        /// 2–5 rows 3–6: upper is existing 1–3×1–2, left is existing 1×3–4, centre is merged
        /// 2–3×3–4, right is new 4–5×3–4, lower is new 2–5×5–6.
        /// </summary>
        protected List<RangeFormat> GetRangeIntersection(RangeFormat existingFormat, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider, Action<FormatProvider, FormatProvider> updateProvider)
        {
            List<RangeFormat> result = new List<RangeFormat>();
            // btRange holds the top-left corner and tpRange the bottom-right corner; each is
            // narrowed as bands are removed.
            CellPosition btRange = topLeft;
            CellPosition tpRange = bottomRight;
            RangeFormat range = TryGetUpperRange(existingFormat, btRange, tpRange, provider);
            if (range != null)
            {
                result.Add(range);
                // Later bands begin on the row after the upper band.
                btRange = new CellPosition(btRange.Column, range.BottomRight.Row + 1);
            }
            RangeFormat lowerRange = TryGetLowerRange(existingFormat, btRange, tpRange, provider);
            if (lowerRange != null)
                tpRange = new CellPosition(tpRange.Column, lowerRange.TopLeft.Row - 1);
            
            RangeFormat leftRange = TryGetLeftRange(existingFormat, btRange, tpRange, provider);
            if (leftRange != null)
            {
                result.Add(leftRange);
                // The centre then starts one column right of the left piece.
                btRange = new CellPosition(leftRange.BottomRight.Column + 1, btRange.Row);
            }
            RangeFormat centreRange;
            RangeFormat right = TryGetRightRange(existingFormat, btRange, tpRange, provider, updateProvider, out centreRange);
            if (centreRange != null)
                result.Add(centreRange);
            if (right != null)
                result.Add(right);
            if (lowerRange != null)
                result.Add(lowerRange);
            return result;
        }  
        protected  RangeFormat TryGetUpperRange(RangeFormat existingFormat, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider)
        {
            // Equal top rows leave no upper band. Otherwise the band belongs to whichever
            // rectangle starts higher: the existing one across its own columns, or the new one
            // across the new columns.
            if (topLeft.Row == existingFormat.TopLeft.Row)
                return null;
            else if (topLeft.Row > existingFormat.TopLeft.Row)
                return new RangeFormat(existingFormat.TopLeft, new CellPosition(existingFormat.BottomRight.Column, topLeft.Row - 1), existingFormat.Provider);
            else
                return new RangeFormat(topLeft, new CellPosition(bottomRight.Column, existingFormat.TopLeft.Row - 1), provider);
        }
        /// <summary>
        /// Mirrors TryGetUpperRange for bottom rows: the band below the shared rows goes to
        /// whichever rectangle ends lower.
        /// </summary>
        protected RangeFormat TryGetLowerRange(RangeFormat existingFormat, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider)
        {
            if (bottomRight.Row == existingFormat.BottomRight.Row)
                return null;
            else if (bottomRight.Row < existingFormat.BottomRight.Row)
                return new RangeFormat(new CellPosition(existingFormat.TopLeft.Column, bottomRight.Row + 1), existingFormat.BottomRight, existingFormat.Provider);
            else
                return new RangeFormat(new CellPosition(topLeft.Column, existingFormat.BottomRight.Row + 1), bottomRight, provider);
        }
        /// <summary>
        /// Within the current rows, the strip left of the shared columns goes to whichever
        /// rectangle starts further left; equal left columns give null.
        /// </summary>
        protected RangeFormat TryGetLeftRange(RangeFormat existingFormat, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider)
        {
            if (topLeft.Column == existingFormat.TopLeft.Column)
                return null;
            else if (topLeft.Column > existingFormat.TopLeft.Column)
            {
                CellPosition topLeftPos = new CellPosition(existingFormat.TopLeft.Column, topLeft.Row);
                CellPosition bottomRightPos = new CellPosition(topLeft.Column - 1, bottomRight.Row);
                return new RangeFormat(topLeftPos, bottomRightPos, existingFormat.Provider);
            }
            else
                 return new RangeFormat(topLeft, new CellPosition(existingFormat.TopLeft.Column - 1, bottomRight.Row), provider);
        }
        /// <summary>
        /// The CODE_ANALYSIS define at the top of the file lets this attribute, which depends on
        /// that symbol, take effect; it silences the rule on out parameters for centerFormat.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021")]
        protected RangeFormat TryGetRightRange(RangeFormat existingFormat, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider, Action<FormatProvider, FormatProvider> updateProvider, out RangeFormat centerFormat)
        {            
            // The existing provider must be non-null, because it is cloned and the callback gets
            // the clone to change, with the new provider passed as the second argument.
            FormatProvider existingProvider = existingFormat.Provider;
            FormatProvider newProvider = existingProvider.Clone();
            updateProvider.Invoke(newProvider, provider);
            // When the new rectangle reaches past the existing right edge, the centre stops at
            // that edge and the overhang keeps the new provider.
            if (bottomRight.Column > existingFormat.BottomRight.Column)
            {
                CellPosition bottomRightPos = new CellPosition(existingFormat.BottomRight.Column, bottomRight.Row);
                centerFormat = new RangeFormat(topLeft, bottomRightPos, newProvider);
                CellPosition folowingTopLeft = new CellPosition(existingFormat.BottomRight.Column + 1, topLeft.Row);
                return new RangeFormat(folowingTopLeft, bottomRight, provider);
            }
            else
            {
                centerFormat = new RangeFormat(topLeft, bottomRight, newProvider);
                // The existing rectangle keeps its own tail when it reaches further right; equal
                // right edges leave no right piece. centerFormat is set on every path.
                if (bottomRight.Column != existingFormat.BottomRight.Column)
                {
                    CellPosition topLeftPos = new CellPosition(bottomRight.Column + 1, topLeft.Row);
                    CellPosition bottomRightPos = new CellPosition(existingFormat.BottomRight.Column, bottomRight.Row);
                    return new RangeFormat(topLeftPos, bottomRightPos, existingProvider);
                }
                return null;
            }
        }
        /// <summary>
        /// Used for rectangles reported as not intersecting. When one lies wholly above or below
        /// the other, the two are returned in row order.
        /// </summary>
        protected List<RangeFormat> Union(RangeFormat existingFormat, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider)
        {
            FormatProvider existingProvider = existingFormat.Provider;
            List<RangeFormat> result = new List<RangeFormat>();
            if (existingFormat.IsLower(bottomRight.Row))
            {
                AddRangeFormatting(result, topLeft, bottomRight, provider);
                result.Add(existingFormat);
                return result;
            }
            else if (existingFormat.IsUpper(topLeft.Row))
            {
                result.Add(existingFormat);                
                AddRangeFormatting(result, topLeft, bottomRight, provider);
                return result;
            }

            // Default bounds of the rows both rectangles share; they shrink when an upper or lower
            // band is split off.
            int topSideLeft = existingFormat.TopLeft.Row;
            int bottomSideTop = existingFormat.BottomRight.Row;

            RangeFormat upperRange = TryGetUpperRange(existingFormat, topLeft, bottomRight, provider);
            if (upperRange != null)
            {
                result.Add(upperRange);
                topSideLeft = upperRange.BottomRight.Row + 1;
            }
            RangeFormat lowerRange = TryGetLowerRange(existingFormat, topLeft, bottomRight, provider);
            if (lowerRange != null)
                bottomSideTop = lowerRange.TopLeft.Row - 1;

            // Across the shared rows the two rectangles sit side by side, so whichever starts in
            // the lower column is added first.
            if(existingFormat.TopLeft.Column < topLeft.Column)
            {
                AddRangeFormatting(result, new CellPosition(existingFormat.TopLeft.Column, topSideLeft), new CellPosition(existingFormat.BottomRight.Column, bottomSideTop), existingProvider);
                AddRangeFormatting(result, new CellPosition(topLeft.Column, topSideLeft), new CellPosition(bottomRight.Column, bottomSideTop), provider);
            }
            else
            {
                AddRangeFormatting(result, new CellPosition(topLeft.Column, topSideLeft), new CellPosition(bottomRight.Column, bottomSideTop), provider);
                AddRangeFormatting(result, new CellPosition(existingFormat.TopLeft.Column, topSideLeft), new CellPosition(existingFormat.BottomRight.Column, bottomSideTop), existingProvider);
            }
            if (lowerRange != null)
                result.Add(lowerRange);
            return result;
        }
        /// <summary>
        /// Wraps the corners and provider in a new RangeFormat and appends it.
        /// </summary>
        void AddRangeFormatting(List<RangeFormat> collection, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider)
        {
            collection.Add(new RangeFormat(topLeft, bottomRight, provider));
        }
        /// <summary>
        /// Cuts the new rectangle against a group of entries. The upper bands come first, the lower
        /// bands are computed before the centre so the centre rows exclude them, and the lower
        /// bands are appended last.
        /// </summary>
        protected List<RangeFormat> GetRangesIntersection(RangeFormatCache cache, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider, Action<FormatProvider, FormatProvider> updateProvider, int firstIndex, int count)
        {
            CellPosition topLeftCopy = topLeft;
            CellPosition bottomRightCopy = bottomRight;
            List<RangeFormat> result = GetUpperRanges(cache, topLeftCopy, bottomRightCopy, provider, firstIndex, count);
            // The first upper piece sets the row after the upper band; every piece from
            // GetUpperRanges ends on the same row.
            if (result.Count > 0)
                topLeftCopy = new CellPosition(topLeftCopy.Column, result[0].BottomRight.Row + 1);
            List<RangeFormat> resultLowerRanges = GetLowerRanges(cache, topLeftCopy, bottomRightCopy, provider, firstIndex, count);
            if (resultLowerRanges.Count > 0)
                bottomRightCopy = new CellPosition(bottomRightCopy.Column, resultLowerRanges[0].TopLeft.Row - 1);
            List<RangeFormat> resultCenterRanges = GetCenterRanges(cache, topLeftCopy, bottomRightCopy, provider, updateProvider, firstIndex, count);
            if (resultCenterRanges.Count > 0)
                result.AddRange(resultCenterRanges);
            if (resultLowerRanges.Count > 0)
                result.AddRange(resultLowerRanges);
            return result;
        }
        /// <summary>
        /// Every entry in the group is taken to start on the first entry's top row. If the new
        /// rectangle starts higher, one new-provider strip covers the rows above it; if it starts
        /// lower, each entry contributes its own part above the new top row.
        /// </summary>
        protected List<RangeFormat> GetUpperRanges(RangeFormatCache cache, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider, int firstIndex, int count)
        {
            List<RangeFormat> result = new List<RangeFormat>();
            int topRow = cache[firstIndex].TopLeft.Row;
            if (topLeft.Row < topRow)
                AddRangeFormatting(result, topLeft, new CellPosition(bottomRight.Column, topRow - 1), provider);
            if (topLeft.Row > topRow)
            {
                int last = firstIndex + count - 1;
                for (int i = firstIndex; i <= last; i++)
                {
                    RangeFormat temp = cache[i];
                    AddRangeFormatting(result, temp.TopLeft, new CellPosition(temp.BottomRight.Column, topLeft.Row - 1), temp.Provider);
                }
            }
            return result;
        }        
        /// <summary>
        /// Mirror of GetUpperRanges using the first entry's bottom row: the lower band goes to the
        /// new rectangle or is split per entry.
        /// </summary>
        protected List<RangeFormat> GetLowerRanges(RangeFormatCache cache, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider, int firstIndex, int count)
        {
            List<RangeFormat> result = new List<RangeFormat>();
            int bottomRow = cache[firstIndex].BottomRight.Row;
            if (bottomRight.Row > bottomRow)
                AddRangeFormatting(result, new CellPosition(topLeft.Column, bottomRow + 1), bottomRight, provider);
            if (bottomRight.Row < bottomRow)
            {
                int last = firstIndex + count - 1;
                for (int i = firstIndex; i <= last; i++)
                {
                    RangeFormat temp = cache[i];
                    AddRangeFormatting(result, new CellPosition(temp.TopLeft.Column, bottomRight.Row + 1), temp.BottomRight, temp.Provider);
                }
            }
            return result;
        }
        /// <summary>
        /// Walks the group's entries across the band rows. currentFormat is the part of the new
        /// rectangle not yet placed, or the right tail left over from the previous entry.
        /// </summary>
        protected List<RangeFormat> GetCenterRanges(RangeFormatCache cache, CellPosition topLeft, CellPosition bottomRight, FormatProvider provider, Action<FormatProvider, FormatProvider> updateProvider, int firstIndex, int count)
        {
            List<RangeFormat> result = new List<RangeFormat>();
            int last = firstIndex + count - 1;
            CellPosition currentTopLeft = topLeft;
            CellPosition currentBottomRight = bottomRight;
            // Covers the case where no entry overlaps the new columns; if nothing flushes it, it
            // is added after the loop.
            RangeFormat currentFormat = new RangeFormat(topLeft, bottomRight, provider);
            for (int i = firstIndex; i <= last; i++)
            {
                RangeFormat existingRange = cache[i];
                // Both column tests use the original band columns, not the narrowed current ones;
                // an entry entirely to the left is only trimmed to the band rows.
                if (existingRange.BottomRight.Column < topLeft.Column)
                    AddRangeFormatting(result, new CellPosition(existingRange.TopLeft.Column, currentTopLeft.Row), new CellPosition(existingRange.BottomRight.Column, currentBottomRight.Row), existingRange.Provider);
                else if (bottomRight.Column < existingRange.TopLeft.Column)
                {
                    if (currentFormat != null)
                    {
                        result.Add(currentFormat);
                        currentFormat = null;
                    }
                    AddRangeFormatting(result, new CellPosition(existingRange.TopLeft.Column, currentTopLeft.Row), new CellPosition(existingRange.BottomRight.Column, currentBottomRight.Row), existingRange.Provider);
                }
                else
                {
                    // After any left strip is emitted the current rectangle starts at the shared
                    // columns, which TryGetRightRange then splits into a merged centre and an
                    // optional right piece.
                    RangeFormat leftRange = TryGetLeftRange(existingRange, currentTopLeft, currentBottomRight, provider);
                    if (leftRange != null)
                    {
                        result.Add(leftRange);
                        currentTopLeft = new CellPosition(leftRange.BottomRight.Column + 1, currentTopLeft.Row);
                    }
                    RangeFormat centerRange;
                    currentFormat = TryGetRightRange(existingRange, currentTopLeft, currentBottomRight, provider, updateProvider, out centerRange);
                    // TryGetRightRange sets centerRange on both of its paths.
                    Guard.ArgumentNotNull(centerRange, "centerRange");
                    result.Add(centerRange);
                    if (currentFormat != null)
                    {
                        currentTopLeft = currentFormat.TopLeft;
                        currentBottomRight = currentFormat.BottomRight;
                    }
                }
            }
            // Adds the last pending remainder, for example the new rectangle's part right of every
            // entry in the group.
            if (currentFormat != null)
                result.Add(currentFormat);
            return result;
        }
    }
    /// <summary>
    /// Compares a range against a fixed column index: -1 when the range ends left of it, 1 when it
    /// starts right of it, 0 when it covers it. For a range over columns 3–5, index 7 gives -1,
    /// index 4 gives 0 and index 1 gives 1.
    /// </summary>
    class RangeFormatColumnComparable : IComparable<RangeFormat>
    {
        private readonly int index;
        public RangeFormatColumnComparable(int index)
        {
            this.index = index;
        }

        #region IComparableRangeFormat
        public int CompareTo(RangeFormat other)
        {
            if (other.BottomRight.Column < index)
                return -1;
            else if (other.TopLeft.Column > index)
                return 1;
            else
                return 0;
        }
        #endregion
    }
}
