/*
 * Serializes an ImageCollection as one byte array of length-prefixed encoded images plus the image
 * size, and rebuilds a collection from that array. On write, each image marked for serialization
 * is encoded with the codec that ImageStreamerTools picks and is preceded by its length in four
 * little-endian bytes. On read, the records are split apart one by one and added to a new
 * collection. The byte-array constructor and the serialization constructor use the same parsing
 * loop.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils.Design;
using System.IO;
using System.Drawing.Imaging;

namespace CYMENEX.Utils {
	[TypeConverter(typeof(BinaryTypeConverter))]
	[Serializable]
	public class ImageCollectionStreamer : ISerializable {
		ImageCollection collection;
		static ImageCollectionStreamer() {
			DXAssemblyResolverEx.Init();
		}
		public ImageCollectionStreamer(ImageCollection collection) {
			this.collection = collection;
		}
		/// <summary>
		/// A null array leaves Collection null. Example record: the bytes 03 00 00 00 followed by
		/// three image bytes, so pos moves from 0 to 4 to 7.
		/// </summary>
		public ImageCollectionStreamer(byte[] data, Size size) {
			if(data == null) return;
			this.collection = new ImageCollection();
			collection.ImageSize = size;
			int pos = 0;
			while(pos < data.Length) {
				int dataSize = ImageStreamerTools.GetSize(data, pos);
				pos += 4;
				// A zero length ends parsing, so any bytes after it are ignored.
				if(dataSize == 0) break;
				byte[] imageData = new byte[dataSize];
				System.Array.Copy(data, pos, imageData, 0, dataSize);
				collection.Images.AddCore(imageData);
				pos += dataSize;
			}
		}
		public ImageCollection Collection { get { return collection; } }
		ImageCollectionStreamer(SerializationInfo si, StreamingContext context) {
			// GetObjectData adds no members when the collection is null or empty, so in that case
			// Collection stays null here.
			if(si.MemberCount == 0) return;
			byte[] data = si.GetValue("Data", typeof(object)) as byte[];
			if(data == null) return;
			Size deserializedImageSize = (Size)si.GetValue("ImageSize", typeof(Size));
			this.collection = new ImageCollection();
			collection.ImageSize = deserializedImageSize;
			int pos = 0;
			while(pos < data.Length) {
				int dataSize = ImageStreamerTools.GetSize(data, pos);
				pos += 4;
				if(dataSize == 0) break;
				byte[] imageData = new byte[dataSize];
				System.Array.Copy(data, pos, imageData, 0, dataSize);
				collection.Images.AddCore(imageData);
				pos += dataSize;
			}
		}
		[System.Security.SecurityCritical]
		void ISerializable.GetObjectData(SerializationInfo si, StreamingContext context) {
			if(collection == null || collection.Images.Count == 0) return;
			using(MemoryStream ms = GetSerializationStream()) {
				si.AddValue("ImageSize", collection.ImageSize);
				si.AddValue("Data", ms.ToArray());
			}
		}
		MemoryStream GetSerializationStream() {
			MemoryStream ms = new MemoryStream();
			for(int i = 0; i < collection.Images.Count; i++) {
				// Images whose ShouldSerialize is false are skipped, so after a reload the later
				// images shift to lower indices.
				if(collection.Images.InnerImages[i].ShouldSerialize) {
					Image image = collection.Images[i];
					MemoryStream imageStream = new MemoryStream();
					image.Save(imageStream, ImageStreamerTools.GetCodec(image), null);
					imageStream.Seek(0, SeekOrigin.Begin);
					byte[] size = ImageStreamerTools.GetSize((int)imageStream.Length);
					ms.Write(size, 0, size.Length);
					imageStream.WriteTo(ms);
					imageStream.Close();
				}
			}
			ms.Seek(0, SeekOrigin.Begin);
			return ms;
		}
	}
}
