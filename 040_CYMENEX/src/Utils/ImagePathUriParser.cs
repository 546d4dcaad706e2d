/*
 * Turns a URI into image data. For file URIs it reads from disk; for other URIs it treats the host
 * and path as a manifest resource name in the assembly of resourceType. FillFromString first loads
 * the name, size and format query parameters into the shared parameters table, and GetStream,
 * IsSvgImage and GetImageSize read that table afterwards, so it has to run first. SVG content is
 * rendered at the requested size and at 32 and 16 pixels, each scaled by the DPI factor. Other
 * content is loaded as a single bitmap.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Text;
using CYMENEX.Skins;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Design;

namespace CYMENEX.Utils {
    public class ImagePathUriParser {
        const string NameKey = "name";
        const string SizeKey = "size";
        const string FormatKey = "format";
        const string SvgExt = "svg";

        private Hashtable parameters = new Hashtable();

        /// <summary>
        /// Returns an empty DxImageUriData when no stream can be found.
        /// </summary>
        public DxImageUriData ParseUri(Uri sourceUri, Type resourceType, ISvgPaletteProvider paletteProvider = null) {
            DxImageUriData images = new DxImageUriData();
            string path = sourceUri.Host;
            string query = sourceUri.Query;
            string localPathValue = sourceUri.LocalPath;
            if(sourceUri.IsFile) {
                // For file URIs, the query is cut out of LocalPath when a '?' appears there.
                // Otherwise sourceUri.Query is used.
                var queryPosition = localPathValue.IndexOf('?');
                if(queryPosition < 0)
                    path = Path.GetFullPath(localPathValue);
                else {
                    path = localPathValue.Substring(0, queryPosition);
                    query = localPathValue.Substring(queryPosition);
                }
            } else if(localPathValue.Contains('/') && localPathValue.Length > 1)
                path += localPathValue;
            FillFromString(query);
            // Spaces are replaced only after the query has been parsed, so only the lookup path
            // changes.
            if(!sourceUri.IsFile)
                path = path.Replace(" ", "%20");
            Stream stream = GetStream(path, sourceUri.IsFile, resourceType);
            if(stream == null)
                return images;
            if(IsSvgImage(path)) {
                var svgBitmap = SvgBitmap.FromStream(stream);
                var sizeValue = parameters[SizeKey] as string;
                bool isSizeSpecified;
                var size = GetImageSize(sizeValue, svgBitmap.SvgImage, out isSizeSpecified);
                images.IsSvgImageSizeSpecified = isSizeSpecified;
                // A 24x24 size at a factor of 1.5 gives a 36x36 default image, a 48x48 large image
                // and a 24x24 small image.
                float dpiFactor = DpiProvider.Default.DpiScaleFactor;
                images.DefaultImage = svgBitmap.Render(new Size((int)(size.Width * dpiFactor), (int)(size.Height * dpiFactor)), paletteProvider);
                images.LargeImage = svgBitmap.Render(new Size((int)(32 * dpiFactor), (int)(32 * dpiFactor)), paletteProvider);
                images.Image = svgBitmap.Render(new Size((int)(16 * dpiFactor), (int)(16 * dpiFactor)), paletteProvider);
                if(size.Height == 16 && size.Height == 16)
                    images.ImageSize = ImageSize.Size16x16;
                images.SvgBitmap = svgBitmap;
                images.SvgImageSize = size;
                images.HasSvgImage = true;
            } else {
                // The data is copied into memory because Image.FromStream needs its stream to stay
                // open for the image's lifetime, while the source stream is closed below.
                var memoryStream = new MemoryStream();
                stream.CopyTo(memoryStream);
                memoryStream.Position = 0;
                images.DefaultImage = Image.FromStream(memoryStream);
            }
            if(stream != null) {
                stream.Close();
            }
            return images;
        }
        /// <summary>
        /// The format match is exact and case-sensitive, while name and path are only checked for
        /// ending in "svg".
        /// </summary>
        protected bool IsSvgImage(string path) {
            var name = parameters[NameKey] as string ?? string.Empty;
            return string.Equals((parameters[FormatKey] as string ?? string.Empty), SvgExt) ||
                name.EndsWith(SvgExt) || path.EndsWith(SvgExt);
        }
        /// <summary>
        /// A file path "C:\img" with name "add" and format "png" gives "C:\img\add.png". A resource
        /// path "Asm.Images" gives "Asm.Images.add.png".
        /// </summary>
        protected virtual string GetLocalPath(string path, bool isFile) {
            string name = parameters[NameKey] as String;
            string format = parameters[FormatKey] as String;
            string localPath = path;
            string separator = isFile ? "\\" : ".";
            if(!String.IsNullOrEmpty(name))
                localPath += separator + name;
            if(!String.IsNullOrEmpty(format))
                localPath += "." + format;
            return localPath;
        }
        /// <summary>
        /// Resource lookup tries, in order, a case-insensitive exact name match,
        /// AssemblyHelper.GetResourceStream, and then the first manifest name that appears inside
        /// the local path.
        /// </summary>
        Stream GetStream(string path, bool isFile, Type resourceType) {
            string local = GetLocalPath(path, isFile);
            Stream stream = null;
            if(isFile) {
                // A missing file gives null, so ParseUri returns empty data.
                if(!File.Exists(local)) return null;
                stream = File.Open(local, FileMode.Open, FileAccess.Read);
            } else {
                // Without a type there is no assembly to search, so no stream is returned.
                if(resourceType == null) {
                    return stream;
                }
                Assembly assembly = Assembly.GetAssembly(resourceType);
                string[] resources = assembly.GetManifestResourceNames();
                string resourceName = resources.FirstOrDefault(x => String.Equals(x, local, StringComparison.InvariantCultureIgnoreCase));
                if(resourceName != null)
                    stream = assembly.GetManifestResourceStream(resourceName);
                if(stream == null) {
                    stream = AssemblyHelper.GetResourceStream(assembly, local, true);
                }
                if(stream == null) {
                    resourceName = resources.FirstOrDefault(x => local.IndexOf(x, StringComparison.InvariantCultureIgnoreCase) >= 0);
                }
                if(resourceName != null)
                    stream = assembly.GetManifestResourceStream(resourceName);
            }
            return stream;
        }
        /// <summary>
        /// "24x16" gives 24 by 16 and marks the size as specified. Only a lowercase 'x' splits the
        /// value. Any other form falls back to the SVG's own size, truncated to whole numbers, and
        /// non-numeric parts make Int32.Parse throw.
        /// </summary>
        Size GetImageSize(string sizeString, SvgImage svgImage, out bool sizeIsSpecified) {
            sizeIsSpecified = false;
            if(!String.IsNullOrEmpty(sizeString)) {
                string[] sizeComponents = sizeString.Split(new char[] { 'x' });
                if(sizeComponents.Length == 2) {
                    int width = Int32.Parse(sizeComponents[0]);
                    int height = Int32.Parse(sizeComponents[1]);
                    sizeIsSpecified = true;
                    return new Size(width, height);
                }
            }
            return new Size((int)svgImage.Width, (int)svgImage.Height);
        }
        /// <summary>
        /// "?name=add&amp;size=16x16" gives name=add and size=16x16. Keys are lowercased and
        /// trimmed, and values are trimmed. A repeated key makes Hashtable.Add throw.
        /// </summary>
        private void FillFromString(string query) {
            parameters.Clear();
            if(query.Length > 0 && query[0] == '?')
                query = query.Substring(1);
            // The inner loop stops on '&', and the outer i++ then steps past it to the next pair.
            for(int num = (query != null ? query.Length : 0), i = 0; i < num; i++) {
                int pos1 = i;
                int indexOfAssignment = -1;
                while(i < num) {
                    char ch = query[i];
                    if(ch == '=') {
                        // Only the first '=' splits the pair, so "a=b=c" gives key "a" and value
                        // "b=c".
                        if(indexOfAssignment < 0) {
                            indexOfAssignment = i;
                        }
                    } else if(ch == '&') {
                        break;
                    }
                    i = i + 1;
                }
                string key = null;
                string value = null;
                if(indexOfAssignment >= 0) {
                    key = UrlDecode(query.Substring(pos1, indexOfAssignment - pos1));
                    value = UrlDecode(query.Substring(indexOfAssignment + 1, i - indexOfAssignment - 1));
                }
                else {
                    value = UrlDecode(query.Substring(pos1, i - pos1));
                }
                // A piece with no '=' has no key, so it is dropped.
                if(key == null)
                    continue;
                key = key.ToLower().Trim();
                value = value.Trim();
                parameters.Add(key, value);
            }
        }
        /// <summary>
        /// Decodes '+' as a space and %XX as a raw byte. Runs of bytes are then turned into text
        /// with Encoding.Default, so "a%20b" becomes "a b".
        /// </summary>
        string UrlDecode(string value) {
            Encoding encoding = Encoding.Default;
            if(value == null) {
                return null;
            }
            int length = value.Length;
            UrlDecoder helper = new UrlDecoder(length, encoding);
            for(int i = 0; i < length; i++) {
                char ch = value[i];
                if(ch == '+') {
                    ch = ' ';
                } else if(ch == '%' && i < length - 2) {
                    int num3 = HexToInt(value[i + 1]);
                    int num4 = HexToInt(value[i + 2]);
                    if(num3 >= 0 && num4 >= 0) {
                        byte b = (byte)((num3 << 4) | num4);
                        i += 2;

                        helper.AddByte(b);
                        continue;
                    }
                }
                // ASCII characters go into the byte buffer so they are decoded together with
                // neighbouring escaped bytes, keeping multi-byte sequences whole.
                if((ch & 0xff80) == 0)
                    helper.AddByte((byte)ch);
                else
                    helper.AddChar(ch);
            }
            return helper.GetString();
        }
        /// <summary>
        /// Returns -1 for any character that is not a hex digit in either case, which tells
        /// UrlDecode to treat the '%' literally.
        /// </summary>
        private int HexToInt(char h) {
            if(h >= '0' && h <= '9') {
                return h - '0';
            }
            if(h >= 'a' && h <= 'f') {
                return (h - 'a') + 10;
            }
            if(h >= 'A' && h <= 'F') {
                return (h - 'A') + 10;
            }
            return -1;
        }

        /// <summary>
        /// Both buffers are sized to the input length, since each input character adds at most one
        /// byte or one char.
        /// </summary>
        private class UrlDecoder {
            private int bufferSize;
            private int numChars;
            private char[] charBuffer;
            private int numBytes;
            private byte[] byteBuffer;
            private Encoding encoding;

            /// <summary>
            /// Decodes the pending bytes and appends the result at numChars, then empties the byte
            /// buffer.
            /// </summary>
            private void FlushBytes() {
                if(this.numBytes > 0) {
                    this.numChars += this.encoding.GetChars(this.byteBuffer, 0, this.numBytes, this.charBuffer, this.numChars);
                    this.numBytes = 0;
                }
            }

            internal UrlDecoder(int bufferSize, Encoding encoding) {
                this.bufferSize = bufferSize;
                this.encoding = encoding;
                this.charBuffer = new char[bufferSize];
            }

            /// <summary>
            /// Pending bytes are flushed first so the output keeps the input's order.
            /// </summary>
            internal void AddChar(char ch) {
                if(this.numBytes > 0) {
                    this.FlushBytes();
                }
                this.charBuffer[this.numChars++] = ch;
            }

            /// <summary>
            /// The byte buffer is created only on first use.
            /// </summary>
            internal void AddByte(byte b) {
                if(byteBuffer == null) {
                    this.byteBuffer = new byte[bufferSize];
                }
                this.byteBuffer[this.numBytes++] = b;
            }

            /// <summary>
            /// Flushes any bytes still pending, so a value that ends in escapes is still decoded.
            /// </summary>
            internal String GetString() {
                if(this.numBytes > 0) {
                    this.FlushBytes();
                }
                if(numChars > 0)
                    return new String(charBuffer, 0, numChars);
                return String.Empty;
            }
        }
    }
}
