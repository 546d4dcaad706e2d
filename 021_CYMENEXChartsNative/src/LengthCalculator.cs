/*
 * Splits a pixel length among a list of items and writes each item's SizeInPixels. Fixed items
 * keep their pixels when they fit, and non-fixed items share the rest by weight. When fixed items
 * overflow the length, or every item is fixed, the items flagged CanBeResized are instead scaled
 * in proportion to their sizes. Calculate builds a fixed list and a weight list, turns the weights
 * into rounded lengths and writes them back by index.
 */
namespace CYMENEX.Charts.Native
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class LengthCalculator
    {
        private readonly IList<LinearLayoutInfo> itemsInfo;
        private readonly int length;

        public static bool Calculate(IList<LinearLayoutInfo> itemsInfo, int length)
        {
            var calculator = new LengthCalculator(itemsInfo, length);
            return calculator.Calculate();
        }

        private LengthCalculator(IList<LinearLayoutInfo> itemsInfo, int length)
        {
            this.itemsInfo = itemsInfo;
            // A negative length is treated as zero, which Calculate then rejects.
            this.length = Math.Max(length, 0);
        }

        /// <summary>
        /// Adds fixed items flagged CanBeResized to the return value and other fixed items to
        /// noResizableLength; allItemsFixed stays true for an empty list.
        /// </summary>
        int CalculateFixedLength(out int noResizableLength, out bool allItemsFixed)
        {
            allItemsFixed = true;
            var pixelsLength = 0;
            noResizableLength = 0;

            foreach (var itemInfo in itemsInfo)
            {
                if (itemInfo.FixedSize)
                {
                    if (itemInfo.CanBeResized)
                        pixelsLength += itemInfo.SizeInPixels;
                    else
                        noResizableLength += itemInfo.SizeInPixels;

                }
                else
                    allItemsFixed = false;
            }

            return pixelsLength;
        }

        /// <summary>
        /// Every fixed item, resizable or not, goes to the fixed list with its pixels, and every
        /// non-fixed item goes to the weight list. Returns the total of all fixed pixels.
        /// </summary>
        int CalculateInitialItemsInfoListsWhenNormalCase(List<LengthInfo> fixedLengthList, List<WeightInfo> resizableWeightList)
        {
            var pixelsLength = 0;
            for (var i = 0; i < itemsInfo.Count; ++i)
            {
                var itemInfo = itemsInfo[i];
                if (itemInfo.FixedSize)
                {
                    pixelsLength += itemInfo.SizeInPixels;
                    fixedLengthList.Add(new LengthInfo(itemInfo.SizeInPixels, i));
                }
                else
                    resizableWeightList.Add(new WeightInfo(itemInfo.Weight, i));
            }
            return pixelsLength;
        }

        /// <summary>
        /// Returns the size and index of the first item with CanBeResized set, regardless of
        /// FixedSize, or 0 with an index equal to the count when there is none.
        /// </summary>
        int GetSizeInPixelsOfFirstFixedItem(out int index)
        {
            index = 0;
            for (; index < itemsInfo.Count; ++index)
            {
                var itemInfo = itemsInfo[index];
                if (itemInfo.CanBeResized)
                    return itemInfo.SizeInPixels;
            }
            return 0;
        }

        /// <summary>
        /// Weights are sizes relative to the first such item, so the length is shared in proportion
        /// to current sizes. Example: sizes 100 and 200 fitted into 150 pixels give weights 1 and
        /// 2, and then 50 and 100. A zero first size leaves the list empty, which also avoids a
        /// division by zero.
        /// </summary>
        void CalculateInitialItemInfoListsWhenOverflowCase(List<WeightInfo> resizableWeightList)
        {
            var firstFixedItemSize = GetSizeInPixelsOfFirstFixedItem(out var itemIndex);
            if (firstFixedItemSize == 0 || itemIndex >= itemsInfo.Count)
                return;

            resizableWeightList.Add(new WeightInfo(1, itemIndex));
            for (var i = itemIndex + 1; i < itemsInfo.Count; ++i)
            {
                var itemInfo = itemsInfo[i];
                if (itemInfo.CanBeResized)
                {
                    var itemWeight = (double)itemInfo.SizeInPixels / firstFixedItemSize;
                    resizableWeightList.Add(new WeightInfo(itemWeight, i));
                }
            }
        }

        /// <summary>
        /// Returns the length left for the weight list. Normal-case example: a length of 300, a
        /// fixed resizable item of 100 and non-fixed weights 1 and 3 leave 200, split as 50 and
        /// 150. Subtracting noResizableLength leaves only the resizable fixed pixels, because the
        /// normal-case sum includes both kinds. In the overflow case no fixed list is built, so
        /// items outside the weight list keep their current size.
        /// </summary>
        int CalculateInitialItemInfoLists(List<LengthInfo> fixedLengthList, List<WeightInfo> resizableWeightList)
        {
            // Calculate fixed elements length
            var fixedLength = CalculateFixedLength(out var noResizableLength, out var allItemsFixed);
            var pixelsLength = 0;
            if (fixedLength < length - noResizableLength)
            {
                if (allItemsFixed)
                    CalculateInitialItemInfoListsWhenOverflowCase(resizableWeightList);
                else
                    pixelsLength = CalculateInitialItemsInfoListsWhenNormalCase(fixedLengthList, resizableWeightList) - noResizableLength;
            }
            else
                CalculateInitialItemInfoListsWhenOverflowCase(resizableWeightList);

            return length - noResizableLength - pixelsLength;
        }

        double CalculateWeightSum(List<LengthCalculator.WeightInfo> resizableWeightList)
        {
            var weightSum = 0.0;
            foreach (var weightInfo in resizableWeightList)
                weightSum += weightInfo.Weight;
            return weightSum;
        }

        /// <summary>
        /// Rounds running cumulative offsets rather than each share, so rounding errors do not pile
        /// up. The last item takes whatever remains, which makes the lengths add up to
        /// resizableLength exactly. A zero weight sum is replaced by 1, which gives every item
        /// except the last a length of zero.
        /// </summary>
        List<LengthInfo> CalculateResizableLengthList(List<WeightInfo> resizableWeightList, int resizableLength)
        {
            var resizableLengthList = new List<LengthInfo>(resizableWeightList.Count);

            if (resizableWeightList.Count == 0)
                return resizableLengthList;

            var weightSum = CalculateWeightSum(resizableWeightList);
            weightSum = weightSum == 0 ? 1 : weightSum;

            var offset = 0.0;
            var beginOffset = 0.0;

            for (var i = 0; i < resizableWeightList.Count - 1; ++i)
            {
                offset += (double)resizableLength * resizableWeightList[i].Weight / weightSum;
                var beginInt = GeometricUtils.StrongRound(beginOffset);
                var endInt = GeometricUtils.StrongRound(offset);
                var length = endInt - beginInt;
                resizableLengthList.Add(new LengthInfo(length, resizableWeightList[i].Index));
                beginOffset = offset;
            }
            var lastLength = resizableLength - GeometricUtils.StrongRound(beginOffset);
            var lastIndex = resizableWeightList[resizableWeightList.Count - 1];
            resizableLengthList.Add(new LengthInfo(lastLength, lastIndex.Index));
            return resizableLengthList;
        }

        /// <summary>
        /// Negative sizes are clamped to zero first, so an item in neither list ends up with its
        /// old size or zero.
        /// </summary>
        void CalculateTotalLength(List<LengthInfo> fixedLengthList, List<LengthInfo> resizableLengthList)
        {
            foreach (var itemInfo in itemsInfo)
                itemInfo.SizeInPixels = Math.Max(itemInfo.SizeInPixels, 0);

            foreach (var lengthInfo in fixedLengthList)
            {
                var itemInfo = itemsInfo[lengthInfo.Index];
                itemInfo.SizeInPixels = lengthInfo.Length;
            }
            foreach (var lengthInfo in resizableLengthList)
            {
                var itemInfo = itemsInfo[lengthInfo.Index];
                itemInfo.SizeInPixels = lengthInfo.Length;
            }
        }

        /// <summary>
        /// Returns false and changes nothing for an empty list. It returns false and only clamps
        /// sizes when the length is zero or nothing is left for weighted items. CalculateCellsSizes
        /// treats false as failure.
        /// </summary>
        bool Calculate()
        {
            if (itemsInfo.Count == 0)
                return false;

            if (length == 0)
            {
                CalculateTotalLength(new List<LengthInfo>(), new List<LengthInfo>());
                return false;
            }

            var fixedLengthList = new List<LengthInfo>();
            var resizableLengthList = new List<WeightInfo>();
            var resizableLength = CalculateInitialItemInfoLists(fixedLengthList, resizableLengthList);

            if (resizableLength <= 0)
            {
                CalculateTotalLength(new List<LengthInfo>(), new List<LengthInfo>());
                return false;
            }

            var newResizableLengthList = CalculateResizableLengthList(resizableLengthList, resizableLength);
            CalculateTotalLength(fixedLengthList, newResizableLengthList);
            return true;
        }

        /// <summary>
        /// Pairs a computed length with the position of its item in itemsInfo.
        /// </summary>
        class LengthInfo
        {
            public readonly int Length;
            public readonly int Index;
            
            public LengthInfo(int length, int index)
            {
                Length = length;
                Index = index;
            }
        }

        /// <summary>
        /// Pairs a share weight with the position of its item in itemsInfo.
        /// </summary>
        class WeightInfo
        {
            public readonly double Weight;
            public readonly int Index;
           
            public WeightInfo(double weight, int index)
            {
                Weight = weight;
                Index = index;
            }
        }
    }
}
