/*
 * Holds loaded image bytes in a MemoryStream that callers read after one of the two apply methods
 * fills it.
 */
using System.IO;
using CYMENEX.Web.ASPxSpreadsheet.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class SpreadSheetImageLoadResult {
        public MemoryStream ImageStream { get; private set;} = new MemoryStream();
        
        public void ApplyLoadResult(byte[] loadResult) {
            // Replaces the stream outright, wrapping the given array instead of copying into the
            // existing stream.
            ImageStream = new MemoryStream(loadResult);
        }
        
        public void ApplyLoadResult(Stream loadResult) {
            loadResult.CopyTo(ImageStream);
            // Copying leaves the position at the end; rewinding lets the consumer read from the
            // first byte.
            ImageStream.Position = 0;
        }
    }
}
