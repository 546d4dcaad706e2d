/*
 * Serializes an image collection as its base ImageSize plus one byte blob, and builds a new
 * collection from that form when deserializing. In the blob, each image is a 4-byte length prefix
 * followed by the encoded image bytes, and GetObjectData and the deserialization constructor must
 * agree on this framing. Images restored this way become DefaultImage entries with local locators
 * and empty keys. The same instance also acts as an IImageSource, exposing the collection's images
 * as a read-only list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using CYMENEX.Data.Utils;
using CYMENEX.Utils.Design;

namespace CYMENEX.Utils
{
    [Serializable]
    [TypeConverter(typeof(BinaryTypeConverter))]
    public class DPIAwareImageCollectionStreamer : IImageSource, ISerializable
    {
        readonly DPIAwareImageCollection imageList;
        static readonly List<Image> EmptyList = new List<Image>();

        /// <summary>
        /// Runs once, before the first use of the type, so that DXAssemblyResolverEx.Init happens
        /// before any instance is built or deserialized.
        /// </summary>
        static DPIAwareImageCollectionStreamer()
        {
            DXAssemblyResolverEx.Init();
        }

        public DPIAwareImageCollectionStreamer(DPIAwareImageCollection collection)
        {
            this.imageList = collection;
        }

        ReadOnlyCollection<Image> IImageSource.GetImageList()
        {
            return new ReadOnlyCollection<Image>(GetImageListCore());
        }
        protected virtual IList<Image> GetImageListCore()
        {
            // A streamer with no collection, such as one deserialized from empty data, returns the
            // shared empty list instead of null.
            if (imageList == null)
                return EmptyList;
            return imageList.Images.Select(x => x.Image).ToList();
        }

        internal DPIAwareImageCollectionStreamer(SerializationInfo si, StreamingContext context)
        {
            // GetObjectData writes no members for an empty collection. In that case imageList
            // stays null here, and the streamer behaves as empty.
            if (si.MemberCount == 0)
                return;
            byte[] data = si.GetValue("Data", typeof(object)) as byte[];
            if (data == null)
                return;
            Size defImgSize = (Size)si.GetValue("ImageSize", typeof(Size));
            imageList = new DPIAwareImageCollection();
            imageList.ImageSize = defImgSize;

            // Each pass reads a length at offset n, skips the 4 prefix bytes, and then consumes
            // that many bytes. For example, a prefix of 120 means bytes 4..123 form the image and
            // the next prefix starts at 124. A zero length ends parsing early.
            for (int n = 0; n < data.Length; )
            {
                int length = ImageStreamerTools.GetSize(data, n);
                n += 4;
                if (length == 0)
                    break;
                byte[] newData = new byte[length];

                // The stream wraps newData itself, so copying into the array after the stream is
                // created still fills what the decoder reads.
                using (MemoryStream ms = new MemoryStream(newData))
                {
                    Array.Copy(data, n, newData, 0, length);
                    Image image = ImageTool.ImageFromStream(ms);
                    imageList.Images.Add(new DefaultImage(new LocalImageLocator(string.Empty, image)));
                }

                n += length;
            }
        }

        [System.Security.SecurityCritical]
        void ISerializable.GetObjectData(SerializationInfo si, StreamingContext context)
        {
            // Writing nothing for an empty collection gives MemberCount 0, which the constructor
            // maps back to a null collection.
            if (imageList == null || imageList.Images.Count == 0)
                return;
            using (MemoryStream ms = CreateSerializationStream())
            {
                si.AddValue("ImageSize", imageList.ImageSize);
                si.AddValue("Data", ms.ToArray());
            }
        }

        private MemoryStream CreateSerializationStream()
        {
            MemoryStream ms = new MemoryStream();
            // Only local images from the flattened collection are written. Entries whose locators
            // report non-local are left out of the blob.
            foreach (DPIAwareImageBase image in imageList.Images.Flatten().Where(x => x.IsLocal))
            {
                Image img = image.Image;
                using (MemoryStream ms1 = new MemoryStream())
                {
                    img.Save(ms1, ImageStreamerTools.GetCodec(img), null);
                    ms1.Seek(0, SeekOrigin.Begin);
                    // Each image is encoded into its own stream first, so its exact byte length is
                    // known before the prefix is written.
                    byte[] rawLength = ImageStreamerTools.GetSize((int)ms1.Length);
                    ms.Write(rawLength, 0, rawLength.Length);
                    ms1.WriteTo(ms);
                }
            }
            // Rewinds the stream for callers that read from it; ToArray returns the whole buffer
            // regardless of position.
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }
    }
}
