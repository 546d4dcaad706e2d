/*
 * Extension methods on CellRange that export a range to an image, returned as an OfficeImage or
 * written to a file or a stream, with or without RangeImageOptions. Each overload tests the
 * range's runtime type in the same order: NativeRange, then NativeRowColumnBase, and otherwise
 * NativeCell. It forwards its arguments unchanged to the matching ExportToImage on that type.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.API.Native.Implementation;
using System.IO;

namespace CYMENEX.Spreadsheet {
    public static class CellRangeExtensions {
        /// <summary>
        /// The range must be a NativeRange, NativeRowColumnBase or NativeCell at runtime. Any other
        /// CellRange makes the final cast throw InvalidCastException, and a null range throws
        /// NullReferenceException.
        /// </summary>
        public static OfficeImage ExportToImage(this CellRange range) {
            if(range is NativeRange)
                return ((NativeRange)range).ExportToImage();
            else if(range is NativeRowColumnBase)
                return ((NativeRowColumnBase)range).ExportToImage();
            else
                return ((NativeCell)range).ExportToImage();
        }

        /// <summary>
        /// Same dispatch as the parameterless overload, with the options passed through to the
        /// concrete type.
        /// </summary>
        public static OfficeImage ExportToImage(this CellRange range, RangeImageOptions options) {
            if(range is NativeRange)
                return ((NativeRange)range).ExportToImage(options);
            else if(range is NativeRowColumnBase)
                return ((NativeRowColumnBase)range).ExportToImage(options);
            else
                return ((NativeCell)range).ExportToImage(options);
        }

        /// <summary>
        /// Writes the image to fileName in the given format and returns nothing.
        /// </summary>
        public static void ExportToImage(this CellRange range, string fileName, ImageFileFormat format) {
            if(range is NativeRange)
                ((NativeRange)range).ExportToImage(fileName, format);
            else if(range is NativeRowColumnBase)
                ((NativeRowColumnBase)range).ExportToImage(fileName, format);
            else
                ((NativeCell)range).ExportToImage(fileName, format);
        }

        /// <summary>
        /// File variant that also passes the options through.
        /// </summary>
        public static void ExportToImage(this CellRange range, string fileName, ImageFileFormat format, RangeImageOptions options) {
            if(range is NativeRange)
                ((NativeRange)range).ExportToImage(fileName, format, options);
            else if(range is NativeRowColumnBase)
                ((NativeRowColumnBase)range).ExportToImage(fileName, format, options);
            else
                ((NativeCell)range).ExportToImage(fileName, format, options);
        }

        /// <summary>
        /// Writes the image to the caller's stream in the given format.
        /// </summary>
        public static void ExportToImage(this CellRange range, Stream stream, ImageFileFormat format) {
            if(range is NativeRange)
                ((NativeRange)range).ExportToImage(stream, format);
            else if(range is NativeRowColumnBase)
                ((NativeRowColumnBase)range).ExportToImage(stream, format);
            else
                ((NativeCell)range).ExportToImage(stream, format);
        }

        /// <summary>
        /// Stream variant that also passes the options through, with the same type preconditions as
        /// the other overloads.
        /// </summary>
        public static void ExportToImage(this CellRange range, Stream stream, ImageFileFormat format, RangeImageOptions options) {
            if(range is NativeRange)
                ((NativeRange)range).ExportToImage(stream, format, options);
            else if(range is NativeRowColumnBase)
                ((NativeRowColumnBase)range).ExportToImage(stream, format, options);
            else
                ((NativeCell)range).ExportToImage(stream, format, options);
        }
    }
}
