/*
 * Moves picture editor images between the editor's value, the clipboard and byte arrays.
 * PictureEditCommandProvider's Cut, Copy and Paste use the clipboard and prefer an SVG image over
 * a raster one. Every paste goes through PasteImageCore, which writes the owner's EditValue either
 * as an image object or as bytes, depending on the store mode. The value that a paste replaces is
 * held in tempImage until it is disposed. SvgImageBinaryConverter turns SVG images into bytes and
 * back, recognizing either a binary serialization header or SVG markup in any of five text
 * encodings.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data.Linq;
using CYMENEX.Data;
using CYMENEX.Drawing.Extensions;
using CYMENEX.Drawing;
using CYMENEX.XtraEditors.Controls.Internal.CommandVisibilityObserver;
using CYMENEX.Utils;
using System;
using CYMENEX.Data.Utils;
using CYMENEX.Utils.Svg;
using CYMENEX.Portable.Input;
using CYMENEX.Utils.Design;

namespace CYMENEX.XtraEditors.Controls {
    public class PictureEditCommandProvider {
        private IPictureMenu owner;
        string imageLocation;
        protected internal virtual Image SourceControlImage { get { return Owner.Image; } }
        protected internal virtual CYMENEX.Utils.Svg.SvgImage SourceControlSvgImage { get { return Owner.SvgImage; } }
        /// <summary>
        /// Decides whether a paste stores the image object itself (true) or bytes (false). In Auto
        /// mode with a PictureEdit, a grid in-place editor always gets bytes, and otherwise bytes
        /// are chosen only when the edit value is bound to byte[]. Without a PictureEdit, Auto
        /// yields bytes, because only the Image mode returns true.
        /// </summary>
        protected bool IsImagePictureStoreMode {
            get {
                PictureEdit pictureEdit = OwnerControl;
                PictureStoreMode mode = Owner.PictureStoreMode;
                if(pictureEdit != null && mode == PictureStoreMode.Auto) {
                    if(pictureEdit.InplaceType == InplaceType.Grid)
                        return false;
                    else
                        return (pictureEdit.EditValueDataBindingType != typeof(System.Byte[]));
                }
                return mode == PictureStoreMode.Image;
            }
        }
        /// <summary>
        /// Instance mode makes pasted SVG images go through the binary converter rather than SVG
        /// XML.
        /// </summary>
        protected bool IsSvgImageInstanceBinaryStoreMode { get { return Owner.SvgImageBinaryStoreMode == SvgImageBinaryStoreMode.Instance;  } }
        /// <summary>
        /// Holds the value replaced by the last paste so that DisposeTempImage can release it
        /// later.
        /// </summary>
        object tempImage = null;
        public PictureEditCommandProvider(IPictureMenu owner) {
            this.owner = owner;
        }
        public string ImageLocation { get { return imageLocation; } set { imageLocation = value; } }
        IPictureMenu Owner { get { return owner; } }
        PictureEdit OwnerControl { get { return owner.OwnerControl as PictureEdit; } }
        /// <summary>
        /// Copies the current image, then pastes null, which clears the editor's value.
        /// </summary>
        public void Cut() {
            // An SVG value takes precedence, so the raster image is copied only when no SVG image
            // is set.
            if(SourceControlSvgImage != null) ClipboardSvgImage = SourceControlSvgImage;
            else ClipboardImage = SourceControlImage;
            PasteImage(null);
        }
        public void Copy() {
            if(SourceControlSvgImage != null) ClipboardSvgImage = SourceControlSvgImage;
            else ClipboardImage = SourceControlImage;
        }
        /// <summary>
        /// A clipboard SVG image wins; otherwise the clipboard bitmap is pasted, and when that is
        /// null the value is cleared.
        /// </summary>
        public void Paste() {
            if(ClipboardSvgImage != null) PasteSvgImage(ClipboardSvgImage);
            else PasteImage(ClipboardImage);
        }
        protected internal virtual void PasteImage(Image im) {
            PasteImage(im, null);
        }
        /// <summary>
        /// openFile becomes ImageLocation, so the overloads without it reset ImageLocation to null.
        /// </summary>
        protected internal virtual void PasteImage(Image im, string openFile) {
            PasteImageCore(im, openFile);
        }
        protected internal virtual void PasteSvgImage(SvgImage image) {
            PasteSvgImage(image, null);
        }
        protected internal virtual void PasteSvgImage(SvgImage image, string openFile) {
            PasteImageCore(image, openFile);
        }
        private void PasteImageCore(object imgObject, string openFile) {
            imageLocation = openFile;
            // Releases the image kept from the previous paste before capturing the current one, so
            // at most one replaced image is held at a time.
            DisposeTempImage();
            // The SVG value is preferred over Image as the value being replaced.
            tempImage = Owner.SvgImage ?? (object)Owner.Image;
            var pictureEditControl = OwnerControl;
            // ForceUpdateIsModified is raised only while EditValue is assigned, and the finally
            // block lowers it even if a conversion throws.
            if(pictureEditControl != null) pictureEditControl.ForceUpdateIsModified = true;
            try {
                // DXImage wrappers are unwrapped to their native image so that the type checks
                // below see Image or SvgImage.
                if (imgObject is DXImage) { imgObject = (imgObject as DXImage).GetNativeImage(); }
                // An existing byte[] value keeps byte storage even when the store mode is Image.
                if(!(Owner.EditValue is byte[]) && IsImagePictureStoreMode) {
                    Owner.EditValue = imgObject;
                } else if((imgObject is CYMENEX.Utils.Svg.SvgImage) || (imgObject is CYMENEX.Utils.Svg.SvgBitmap)) {
                    // An SvgBitmap contributes its inner SvgImage, while a plain SvgImage is used
                    // as is.
                    var svgImage = imgObject as CYMENEX.Utils.Svg.SvgImage; if(!(imgObject is CYMENEX.Utils.Svg.SvgImage)) svgImage = (imgObject as CYMENEX.Utils.Svg.SvgBitmap)?.SvgImage;
                    Owner.EditValue = SvgImageBinaryConverter.ConvertToByteArray(svgImage, useBinaryFormatter: IsSvgImageInstanceBinaryStoreMode);
                } else {
                    Image im = imgObject as Image;
                    // Anything that is not SVG is treated as an Image, and the byte format is
                    // picked from that image's pixel format.
                    Owner.EditValue = ByteImageConverter.ToByteArray(im, ByteImageConverter.GetImageFormatByPixelFormat(im));
                }
            }
            finally {
                if(pictureEditControl != null) pictureEditControl.ForceUpdateIsModified = false;
            }
            // When the control does not allow forced disposal, the replaced image stays in
            // tempImage until the next paste.
            if(pictureEditControl != null && pictureEditControl.AllowForceDisposeTempImage) 
                DisposeTempImage();
        }
        protected internal void DisposeTempImage() {
            // The object still shown as Owner.Image is not disposed, and tempImage is cleared only
            // when it differs from it.
            if(tempImage != null && tempImage != Owner.Image) {
                if(tempImage is IDisposable)
                    (tempImage as IDisposable).Dispose();
                tempImage = null;
            }
        }
        protected internal CYMENEX.Utils.Svg.SvgImage ClipboardSvgImage {
            get {
                try {
                    // A clipboard failure, missing data or data of another type yields null
                    // instead of an exception.
                    var dataObject = SafeClipboardWin.Instance.GetDataObject();
                    if(dataObject == null || !dataObject.GetDataPresent(typeof(CYMENEX.Utils.Svg.SvgImage))) return null;
                    return dataObject.GetData(typeof(CYMENEX.Utils.Svg.SvgImage)) as CYMENEX.Utils.Svg.SvgImage;
                }
                catch { }
                return null;
            }
            set {
                try {
                    // Puts the SVG image and the raster SourceControlImage into one data object,
                    // so that readers without SvgImage support still get a bitmap.
                    var dataObject = new DataObject();
                    dataObject.SetData(value);
                    dataObject.SetImage(SourceControlImage);
                    SafeClipboardWin.Instance.SetDataObject(dataObject.ToPortable(), true);
                }
                catch { }
            }
        }
        protected internal Image ClipboardImage {
            get {
                try {
                    if(!SafeClipboardWin.Instance.ContainsImage()) return null;
                    return SafeClipboardWin.Instance.GetImage() as Image;
                }
                catch {}
                return null;
            }
            set {
                bool success = false;
                try {
                    success = SafeClipboardWin.Instance.SetImage(value);
                } catch {
                    success = false;
                }
                // A false return and an exception both lead to the localized error message.
                if(!success) {
                    XtraMessageBox.Show(Localizer.Active.GetLocalizedString(StringId.PictureEditCopyImageError),
                        Localizer.Active.GetLocalizedString(StringId.CaptionError),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error); 
                }
            }
        }
    }
    public static class SvgImageBinaryConverter {
        /// <summary>
        /// Caches "&lt;svg" and "&lt;/svg" as encoded bytes, filled lazily and indexed by the key
        /// that CheckSvgDeclaration passes to SvgProbing (0 to 4, one per encoding).
        /// </summary>
        private static readonly Array[] svgStartBytes = new Array[5];
        private static readonly Array[] svgEndBytes = new Array[5];
        private enum BinaryHeaderEnum : byte {
            SerializedStreamHeader,
            ClassWithId,
            SystemClassWithMembers,
            ClassWithMembers,
            SystemClassWithMembersAndTypes,
            ClassWithMembersAndTypes,
            BinaryObjectString,
            BinaryArray,
            MemberPrimitiveTyped,
            MemberReference,
            ObjectNull,
            MessageEnd,
            BinaryLibrary,
            ObjectNullMultiple256,
            ObjectNullMultiple,
            ArraySinglePrimitive,
            ArraySingleObject,
            ArraySingleString,
            MethodCall,
            MethodReturn,
        }
        /// <summary>
        /// Reads a 17-byte header: the record type byte at offset 0, then four little-endian Int32
        /// values at offsets 1, 5, 9 and 13 for the top id, header id, major version and minor
        /// version.
        /// </summary>
        private struct MSNRBFHeaderRecord {
            public const int MSNRBFHeaderLenght = 17;
            public const int BinaryFormatterMinorVersion = 0;
            public const int BinaryFormatterMajorVersion = 1;
            public BinaryHeaderEnum binaryHeaderEnum;
            public int topId;
            public int headerId;
            public int majorVersion;
            public int minorVersion;
            public bool ReadFrom(byte[] bytes) {
                if(bytes.Length < MSNRBFHeaderLenght)
                    return false;
                majorVersion = GetInt32(bytes, 9);
                // A major version above 1 is rejected here, and a minor version above 0 is
                // rejected at the end; major 1 with minor 0 passes.
                if(majorVersion > BinaryFormatterMajorVersion)
                    return false;
                // Byte 0 must be a defined enum value before it is cast.
                if(!Enum.IsDefined(typeof(BinaryHeaderEnum), bytes[0]))
                    return false;
                binaryHeaderEnum = (BinaryHeaderEnum)bytes[0];
                topId = GetInt32(bytes, 1);
                headerId = GetInt32(bytes, 5);
                minorVersion = GetInt32(bytes, 13);
                return minorVersion <= BinaryFormatterMinorVersion;
            }
            static int GetInt32(byte[] bytes, int index) {
                // Assembles the value little-endian: bytes 01 00 00 00 give 1.
                return bytes[index] | (bytes[index + 1] << 8) | (bytes[index + 2] << 16) | (bytes[index + 3] << 24);
            }
        }
        /// <summary>
        /// Returns false for null input, input shorter than the header, a version that is too new,
        /// or a first record other than SerializedStreamHeader.
        /// </summary>
        internal static bool CheckMSNRBFHeader(byte[] bytes) {
            if(bytes == null)
                return false;
            MSNRBFHeaderRecord header = new MSNRBFHeaderRecord();
            if(!header.ReadFrom(bytes))
                return false;
            return header.binaryHeaderEnum == BinaryHeaderEnum.SerializedStreamHeader;
        }
        /// <summary>
        /// A null image gives null. Otherwise the result is either binary-converter bytes or SVG
        /// XML written to a memory stream.
        /// </summary>
        public static byte[] ConvertToByteArray(CYMENEX.Utils.Svg.SvgImage image, bool useBinaryFormatter = true) {
            if(image == null)
                return null;
            if(useBinaryFormatter)
                return new CYMENEX.Utils.Design.BinaryTypeConverter().ConvertTo(image, typeof(byte[])) as byte[];
            using(var mem = new System.IO.MemoryStream()) {
                CYMENEX.Utils.Svg.SvgSerializer.SaveSvgImageToXML(mem, image);
                return mem.ToArray();
            }
        }
        public static CYMENEX.Utils.Svg.SvgImage FromByteArray(byte[] bytes) {
            try {
                // The binary header is checked first. Bytes that pass neither check give null, and
                // so does any exception thrown during conversion or parsing.
                if (CheckMSNRBFHeader(bytes)) {
                    return new BinaryTypeConverter().ConvertFrom(bytes) as CYMENEX.Utils.Svg.SvgImage;
                }
                else if (CheckSvgDeclaration(bytes)) {
                    using (var mem = new System.IO.MemoryStream(bytes)) {
                        return FromStream(mem);
                    }
                }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Tries five encodings in order and stops at the first success. Data counts as SVG when
        /// "&lt;svg" occurs and "&lt;/svg" is found after it; no XML is parsed here.
        /// </summary>
        static bool CheckSvgDeclaration(byte[] bytes) {
            if((bytes == null) || (bytes.Length == 0))
                return false;
            if(SvgProbing(bytes, 0, System.Text.Encoding.UTF8)) return true;
            if(SvgProbing(bytes, 1, System.Text.Encoding.Unicode)) return true;
            if(SvgProbing(bytes, 2, System.Text.Encoding.BigEndianUnicode)) return true;
            if(SvgProbing(bytes, 3, System.Text.Encoding.UTF32)) return true;
            if(SvgProbing(bytes, 4, System.Text.Encoding.GetEncoding("utf-32BE"))) return true;
            return false;
        }
        static bool SvgProbing(byte[] bytes, int key, System.Text.Encoding encoding) {
            int index;
            // Fills the cache slot for this key on first use, then reuses the encoded bytes on
            // later calls.
            if(!MatchFromStart(bytes, (byte[])(svgStartBytes[key] = svgStartBytes[key] ?? encoding.GetBytes("<svg")), out index)) return false;
            if(!MatchFromEnd(bytes, (byte[])(svgEndBytes[key] = svgEndBytes[key] ?? encoding.GetBytes("</svg")), index)) return false;
            return true;
        }
        /// <summary>
        /// Scans forward for the candidate's first byte and checks the rest with Match. After a
        /// mismatch it resumes candidate.Length bytes past that hit. threshold caps start positions
        /// so that Match stays in range; for example, 100 bytes and the 4-byte UTF-8 "&lt;svg" give
        /// a threshold of 96.
        /// </summary>
        static bool MatchFromStart(byte[] bytes, byte[] candidate, out int start) {
            int index = 0;
            int threshold = bytes.Length - candidate.Length;
            while(index < threshold) {
                int next = Array.IndexOf(bytes, candidate[0], index);
                if(next < 0 || next > threshold) break;
                if(Match(bytes, next, candidate)) { start = next; return true; }
                else index = next + candidate.Length;
            }
            start = 0; return false;
        }
        /// <summary>
        /// Scans backward from the last position where the candidate fits, while the search
        /// position stays above start. After a mismatch it steps back candidate.Length bytes before
        /// that hit.
        /// </summary>
        static bool MatchFromEnd(byte[] bytes, byte[] candidate, int start) {
            int index = bytes.Length - candidate.Length;
            while(index > start) {
                int next = Array.LastIndexOf(bytes, candidate[0], index);
                if(next < 0) break;
                if(Match(bytes, next, candidate)) return true;
                else index = next - candidate.Length;
            }
            return false;
        }
        /// <summary>
        /// Starts at pointer 1 because callers have already matched the first byte. Callers must
        /// keep index + candidate.Length within the array.
        /// </summary>
        static bool Match(byte[] bytes, int index, byte[] candidate) {
            for(int pointer = 1; pointer < candidate.Length; ++pointer)
                if(bytes[index + pointer] != candidate[pointer]) return false;
            return true;
        }
        /// <summary>
        /// Parses through the SvgImage stream constructor, and the caller owns the stream.
        /// </summary>
        public static CYMENEX.Utils.Svg.SvgImage FromStream(System.IO.Stream stream) {
            return new CYMENEX.Utils.Svg.SvgImage(stream);
        }
    }
}
