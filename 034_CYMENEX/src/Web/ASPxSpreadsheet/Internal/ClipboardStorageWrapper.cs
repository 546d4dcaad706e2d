/*
 * Bridges stream-based clipboard data to the string storage. Set reads the whole stream from
 * position 0 and stores it as Base64 text, and Get decodes that text into a new stream rewound to
 * position 0. Guid.Empty means no buffer is assigned, so Set stores nothing and Get returns null.
 */
using CYMENEX.Office.Utils;
using System;
using System.IO;
using CYMENEX.Web.Fonts.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    // <summary>
    // A helper class used internally by web spreadsheet processing algorithms.
    // Represents a wrapper for Storage that uses streams.
    // </summary>

    public static class ClipboardStorageWrapper {
        public static void Set(Guid bufferId, Stream contentStream) {
            if (bufferId == Guid.Empty)
                return;

            string content = null;
            byte[] sourceBytes = new byte[contentStream.Length];
            contentStream.Position = 0;
            contentStream.Read(sourceBytes, 0, (int)contentStream.Length);
            content = Convert.ToBase64String(sourceBytes, Base64FormattingOptions.None);

            ClipboardStorage.Set(bufferId.ToString(), content);
        }

        public static Stream Get(Guid bufferId) {
            if (bufferId == Guid.Empty)
                return null;
            string content = ClipboardStorage.Get(bufferId.ToString());
            ChunkedMemoryStream resultStream = null;
            // A missing or expired buffer yields null rather than an empty stream.
            if (content != null) {
                var resultBytes = System.Convert.FromBase64String(content);
                resultStream = new ChunkedMemoryStream();
                resultStream.Write(resultBytes, 0, resultBytes.Length);
                resultStream.Position = 0;
            }

            return resultStream;
        }
    }
}
