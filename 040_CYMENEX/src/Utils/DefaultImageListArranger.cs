/*
 * Reorders a collection's DefaultImage entries and folds size-specific images into base-size
 * entries as DPI variants. The first pass moves entries that have no variants and an unsupported
 * size to the end. The second pass takes each entry that has no variants and a supported non-base
 * size, looks for a base-size entry whose key matches it by name, and moves it under that entry at
 * the DPI its size implies. All of this runs inside BeginUpdate/EndUpdate, and the helper supplies
 * the size and DPI rules.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace CYMENEX.Utils
{
    public class DefaultImageListArranger
    {
        readonly DPIAwareImageCollection imageList;
        readonly DPIAwareImageCollectionHelper dpiAwareHelper;

        public DefaultImageListArranger(DPIAwareImageCollection imageList)
        {
            this.imageList = imageList;
            dpiAwareHelper = new DPIAwareImageCollectionHelper(imageList);
        }

        public virtual void Arrange()
        {
            DefaultImageList images = ImageList.Images;
            // With zero or one entry there is nothing to move or pair.
            if (images.Count <= 1)
                return;
            images.BeginUpdate();
            try
            {
                DoArrange(images);
            }
            finally
            {
                // EndUpdate sits in finally, so the list leaves update mode even if arranging
                // throws.
                images.EndUpdate();
            }
        }

        protected virtual void DoArrange(DefaultImageList imageList)
        {
            int cnt = imageList.Count;
            // The loop runs exactly Count times. When an entry moves to the end, n is decremented
            // so that the entry shifted into slot n is examined next. For example, [A,B,C] with A
            // qualifying becomes [B,C,A] and B is checked at index 0, while the moved entries are
            // not revisited.
            for (int n = 0; cnt > 0; cnt--)
            {
                DefaultImage image = imageList[n];
                if (DPIAwareHelper.IsEmptyImage(image) && !DPIAwareHelper.SupportsSize(image.Size))
                    imageList.Move(n--, imageList.Count - 1);
                n++;
            }

            // These are deferred LINQ queries, so each enumeration sees the current list,
            // including removals and variants added in earlier iterations.
            IEnumerable<DefaultImage> arrangeCandidates = imageList.Where(x => DPIAwareHelper.SupportsSize(x.Size));

            IEnumerable<DefaultImage> emptyImages = arrangeCandidates.Where(x => DPIAwareHelper.IsEmptyImage(x) && !DPIAwareHelper.IsDefaultSize(x.Size));
            if (!emptyImages.Any())
                return;
            IEnumerable<DefaultImage> emptySlots = arrangeCandidates.Where(x => DPIAwareHelper.IsDefaultSize(x.Size));
            // The queue snapshots the candidates once. An image with no matching slot is dequeued
            // and dropped without a retry, and it stays in the list.
            Queue<DefaultImage> queue = new Queue<DefaultImage>(emptyImages);
            while (queue.Count != 0)
            {
                DefaultImage image = queue.Dequeue();
                ImagePattern pattern = BuildImagePattern(image);
                DefaultImage targetImage = emptySlots.Where(x => pattern.IsMatch(x) && DPIAwareHelper.HasSizeVacancy(x, image.Size)).FirstOrDefault();
                if (targetImage != null)
                {
                    imageList.Remove(image);
                    // The image becomes a variant of the slot, and its DPI is looked up from its
                    // own size, for example 32x32 over a 16x16 base gives 192.
                    targetImage.ImageList.Add(new DPIAwareImage(image.ImageLocator, DPIAwareHelper.GetDPIBySize(image.Size)));
                }
            }
        }

        ImagePattern BuildImagePattern(DefaultImage image)
        {
            // The pattern list is built on the first IsMatch call and reused for every slot tested
            // against this image.
            return new ImagePattern(() => BuildImagePatternCore(ImageList.ImageSize, ParseImageKey(image)));
        }
        protected virtual ImageKeyOptions ParseImageKey(DefaultImage image)
        {
            return RegexHelper.Parse(image.ImageKey);
        }
        protected virtual string[] BuildImagePatternCore(Size sz, ImageKeyOptions options)
        {
            // For the key "save_32x32.png" with a 16x16 base, BaseKey is "save" and Extension is
            // ".png", which gives "save.png", "save-16x16.png" and "save_16x16.png".
            return new string[] {
                        options.BaseKey + options.Extension,
                        options.BaseKey + "-" + sz.Width.ToString() + "x" + sz.Height.ToString() + options.Extension,
                        options.BaseKey + "_" + sz.Width.ToString() + "x" + sz.Height.ToString() + options.Extension
                    };
        }

        public DPIAwareImageCollectionHelper DPIAwareHelper { get { return dpiAwareHelper; } }
        public DPIAwareImageCollection ImageList { get { return imageList; } }

        [DebuggerDisplay("ImageKeyOptions(BaseKey: {BaseKey}, Extension: {Extension})")]
        public class ImageKeyOptions
        {
            readonly string baseKey;
            readonly string extension;

            public ImageKeyOptions(string baseKey, string extension)
            {
                this.baseKey = baseKey;
                this.extension = extension;
            }

            public string BaseKey { get { return baseKey; } }
            public string Extension { get { return extension; } }

        }

        [DebuggerDisplay("ImagePattern")]
        private class ImagePattern
        {
            readonly Lazy<string[]> patterns;

            public ImagePattern(Func<string[]> getPatterns)
            {
                this.patterns = new Lazy<string[]>(getPatterns);
            }

            public bool IsMatch(DefaultImage image)
            {
                // Keys are compared ordinally, ignoring case, so "Save.PNG" matches "save.png".
                return patterns.Value.Contains(image.ImageKey, StringComparer.OrdinalIgnoreCase);
            }
        }

        internal static class RegexHelper
        {
            /// <summary>
            /// BaseKey is lazy, so an optional size suffix (two-digit dimensions) or DPI suffix
            /// (three digits plus "DPI") is split off. The extension begins at the first dot after
            /// the base, so "a.b.png" gives BaseKey "a".
            /// </summary>
            static readonly Regex RegEx = new Regex(@"^(?<BaseKey>.+?)((?<Size>[-_]\d{2}x\d{2})|(?<DPI>[-_]\d{3}DPI))?(?<Extension>\..+)?$", RegexOptions.Compiled);

            public static ImageKeyOptions Parse(string imageKey)
            {
                var match = RegEx.Match(imageKey);
                // Throws, with the key as the message, when the pattern fails, for example on an
                // empty key, since BaseKey needs at least one character.
                if (!match.Success)
                    throw new Exception(imageKey);
                return new ImageKeyOptions(match.Groups["BaseKey"].Value, match.Groups["Extension"].Value);
            }
        }
    }
}
