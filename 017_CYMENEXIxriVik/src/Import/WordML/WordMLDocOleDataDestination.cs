/*
 * Pulls embedded OLE objects out of WordML binary data and adds them to the importer's OleObjects.
 * DocOleDataDestination sends each binData child to an OleBinDataDestination. That destination
 * gets the decoded bytes from its picture-data base class and opens them as a package. Each
 * package file is read as a 4-byte uncompressed length, then 2 skipped bytes, then deflate data.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.WordML {
    #region DocOleDataDestination
    public class DocOleDataDestination : ElementDestination {
        #region Fields
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        #endregion
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable result = new ElementHandlerTable();
            result.Add("binData", OnOleBinData);
            return result;
        }
        static Destination OnOleBinData(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new OleBinDataDestination(importer);
        }
        public DocOleDataDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
    }
    #endregion
    #region OleBinDataDestination
    public class OleBinDataDestination : WordMLPictureDataDestination {
        public OleBinDataDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        public override bool ProcessText(System.Xml.XmlReader reader) {
            MemoryStream ms = GetStream(reader);
            // If no stream comes back, the text is not handled and nothing is added.
            if (ms == null)
                return false;
            PackageFileReader packageFileReader = new PackageFileReader(ms, false);
            foreach (PackageFile file in packageFileReader.PackageFiles) {
                Stream stream = file.Stream;
                int uncompressedLength = GetUncompressedLength(stream);
                // The 6-byte minimum covers the length field and the two skipped bytes. A negative
                // length skips the file.
                if (uncompressedLength < 0 || file.StreamLength < 6)
                    continue;
                stream.ReadByte(); stream.ReadByte();
                // For example, a StreamLength of 106 gives 100 compressed bytes.
                byte[] zippedBytes = new byte[file.StreamLength - 6];
                stream.Read(zippedBytes, 0, zippedBytes.Length);
                using (MemoryStream zippedStream = new MemoryStream(zippedBytes)) {
                    using (Stream ds = new DeflateStream(zippedStream, CompressionMode.Decompress)) {
                        zippedBytes = ReadDecompressed(ds, uncompressedLength);
                        // Leading backslashes are trimmed from the package path, and the result is
                        // used as both name arguments.
                        string name = file.FileName.TrimStart('\\');
                        Importer.OleObjects.Add(new EmbeddedOleObjectContent(name, name, zippedBytes));
                    }
                }
            }
            // This returns false even after objects have been added.
            return false;
        }
        /// <summary>
        /// Reads at most length bytes in chunks of up to 4096 and stops early if the stream ends.
        /// For example, a length of 10000 is read as 4096, 4096 and 1808 bytes.
        /// </summary>
        static byte[] ReadDecompressed(Stream source, int length) {
            using (MemoryStream output = new MemoryStream()) {
                byte[] chunk = new byte[4096];
                int remaining = length;
                while (remaining > 0) {
                    int read = source.Read(chunk, 0, Math.Min(chunk.Length, remaining));
                    if (read <= 0)
                        break;
                    output.Write(chunk, 0, read);
                    remaining -= read;
                }
                return output.ToArray();
            }
        }
        /// <summary>
        /// This reads four bytes and converts them with BitConverter, which uses the machine's byte
        /// order. The stream is then left just past the length field.
        /// </summary>
        int GetUncompressedLength(Stream fileStream) {
            byte[] buffer = new byte[4];
            fileStream.Read(buffer, 0, 4);
            return BitConverter.ToInt32(buffer, 0);
        }
    }
    #endregion
}
