/*
 * Loads PNG and SVG images from the CYMENEX.Images assembly, and returns null when that assembly
 * could not be loaded. The static constructor checks for the assembly once and stores the result
 * in imagesIsAvailable, which every load path reads first. A PNG request adds a size suffix to the
 * name and looks in a per-thread cache keyed by that file name before it reads the resource
 * stream. SVG requests skip that cache and ask ImageResourceCache for the file by name and
 * category.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using CYMENEX.Data.Internal;
using CYMENEX.Images;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Svg;

namespace CYMENEX.SyvoRia.Internal {
    public static class ExternalImageLoader {
        static readonly bool imagesIsAvailable;
        static readonly string SmallImageSuffix = "_16x16.png";
        static readonly string LargeImageSuffix = "_32x32.png";
        static readonly string ExtraLargeImageSuffix = "_48x48.png";
        static readonly string SvgImageSuffix = ".svg";

        /// <summary>
        /// Each thread gets its own dictionary, so TryGetValue and Add never touch one dictionary
        /// from two threads, though the same image may be decoded once per thread.
        /// </summary>
        static readonly ThreadLocal<Dictionary<string, Image>> imageCacheStorage = new ThreadLocal<Dictionary<string, Image>>(() => new Dictionary<string, Image>(Environment.ProcessorCount));
        static Dictionary<string, Image> ImageCache { get { return imageCacheStorage.Value; } }

        static ExternalImageLoader() {
            // Any exception while resolving the assembly counts as unavailable, so the loaders
            // return null instead of the type initializer failing.
            try {
                imagesIsAvailable = SafeTypeResolver.GetOrLoadAssembly("CYMENEX.Images", "CYMENEX.Images, Culture=neutral", false) != null;
            }
            catch {
                imagesIsAvailable = false;
            }
        }

        public static Image LoadSmallImage(string imageName) {
            return LoadImageCore(imageName, SmallImageSuffix);
        }

        public static Image LoadLargeImage(string imageName) {
            return LoadImageCore(imageName, LargeImageSuffix);
        }

        public static Image LoadExtraLargeImage(string imageName) {
            return LoadImageCore(imageName, ExtraLargeImageSuffix);
        }

        static Image LoadImageCore(string imageName, string suffix) {
            if(string.IsNullOrEmpty(imageName))
                return null;
            // The key includes the suffix, so each size of a name is cached separately: "Save"
            // with the small suffix becomes "Save_16x16.png".
            imageName += suffix;
            Image image;
            if(ImageCache.TryGetValue(imageName, out image))
                return image;
            image = GetResourceImage(imageName);
            // A null result is cached as well, so a missing resource is looked up only once per
            // thread.
            ImageCache.Add(imageName, image);
            return image;
        }

        static Image GetResourceImage(string name, ImageType imageType = ImageType.Png) {
            if(!imagesIsAvailable) return null;
            var resourceStream = ImageResourceCache.Default.GetResourceByFileName(name, imageType);
            if(resourceStream != null) {
                // Locking the stream serializes rewinding and decoding when threads share it, and
                // the rewind lets a stream that was read before decode from its start.
                lock(resourceStream) {
                    if(resourceStream.CanSeek)
                        resourceStream.Seek(0, SeekOrigin.Begin);
                    return Image.FromStream(resourceStream);
                }
            }
            return null;
        }
        public static SvgImage LoadSvgImage(string name) {
            return LoadSvgImage("Spreadsheet", name);
        }
        static SvgImage LoadSvgImage(string category, string name) {
            if(!imagesIsAvailable) return null;
            return ImageResourceCache.Default.GetSvgImageByFileNameAndCategory(name + SvgImageSuffix, category);
        }
    }
}
