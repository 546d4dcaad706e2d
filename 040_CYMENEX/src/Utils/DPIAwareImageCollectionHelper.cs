/*
 * Maps each DPI value that the wrapped collection supports to a pixel size, found by scaling the
 * collection's base ImageSize by DPI/96. It then answers whether a size is supported, whether it
 * is the base size, and whether an image still has room for a variant at that size. Both arrays
 * are built lazily on first access and then cached. The size array is projected from the DPI
 * array, so index i of one always pairs with index i of the other.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.Utils
{
    public class DPIAwareImageCollectionHelper
    {
        /// <summary>
        /// The collection is held by reference, so changes to ImageSize or to the supported DPIs
        /// after first access are not reflected in the cached lists.
        /// </summary>
        readonly DPIAwareImageCollection imageList;
        readonly Lazy<int[]> dpiListCore;
        readonly Lazy<Size[]> sizeListCore;

        public DPIAwareImageCollectionHelper(DPIAwareImageCollection imageList)
        {
            this.imageList = imageList;
            dpiListCore = new Lazy<int[]>(LoadDPIList);
            sizeListCore = new Lazy<Size[]>(LoadSizeList);
        }

        public bool SupportsSize(Size size)
        {
            return SizeList.Contains(size);
        }
        public bool IsDefaultSize(Size size)
        {
            return size == ImageList.ImageSize;
        }
        public bool IsEmptyImage(DefaultImage image)
        {
            return image.ImageList.IsEmpty;
        }
        public int GetDPIBySize(Size size)
        {
            // The lookup relies on the index pairing. For example, a base of 16x16 with DPIs {96,
            // 144} gives factors 1 and 1.5, so a 24x24 size resolves to 144. A size not in the
            // list throws.
            int index = Array.IndexOf(SizeList, size);
            if (index == -1)
                throw new Exception();
            return DPIList[index];
        }
        public bool HasSizeVacancy(DefaultImage image, Size size)
        {
            int dpiValue = GetDPIBySize(size);
            // Returns true only when none of the image's existing variants already uses the DPI
            // that this size stands for.
            return DPIList.Contains(dpiValue) && !image.ImageList.Any(x => x.DPI == dpiValue);
        }

        public int[] DPIList { get { return dpiListCore.Value; } }
        public Size[] SizeList { get { return sizeListCore.Value; } }

        int[] LoadDPIList()
        {
            // The cast throws InvalidCastException if the collection does not implement
            // ISupportsHighDPI.
            return ((ISupportsHighDPI)ImageList).GetSupportedDPIList();
        }
        Size[] LoadSizeList()
        {
            return DPIList.Select(x => ImageList.ImageSize.Scale((double)(x / 96f))).ToArray();
        }

        public DPIAwareImageCollection ImageList { get { return imageList; } }
    }
}
