/*
 * Holds the bytes of an embedded OLE object, together with a package file name and display name,
 * and turns them into compound-file bytes for export. The constructors take bytes from a stream
 * through EmbeddedDataExtractor or from an array, and seed both names from the stream's file name
 * or the given source. The factory methods then try to read an Ole10Native stream inside the data
 * through OlePackageContent to replace those names. On export, data that is already structured
 * storage passes through unchanged. Otherwise GetStructuredStorageData builds a new compound file
 * whose class id and streams depend on the object's Type, with "AcroExch.Document.DC" and
 * "Package" handled specially.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Utils.PropertiesStorage.Reader;
using CYMENEX.Utils.StructuredStorage.Internal.Writer;
using CYMENEX.Utils.StructuredStorage.Reader;
using CYMENEX.Utils.StructuredStorage.Writer;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Internal;
using System.IO;

namespace CYMENEX.IxriVik.Model {
	public class EmbeddedOleObjectContent : OleObjectContent {
		/// <summary>
		/// The stream is fully read in the constructor before parsing, so leaveOpen only decides
		/// whether it is closed afterward; if parsing fails, the names stay as the constructor set
		/// them.
		/// </summary>
		public static EmbeddedOleObjectContent FromStream(string fileName, string progId, Stream stream, bool leaveOpen) {
			var oleObjectContent = new EmbeddedOleObjectContent(fileName, stream, leaveOpen);
			oleObjectContent.TryParseRawData(progId);
			return oleObjectContent;
		}
		public static EmbeddedOleObjectContent FromByteArray(string fileName, string source, string progId, byte[] rawData) {
			var oleObjectContent = new EmbeddedOleObjectContent(fileName, source, rawData);
			oleObjectContent.TryParseRawData(progId);
			return oleObjectContent;
		}
		public EmbeddedOleObjectContent(string fileName, Stream stream, bool leaveOpen) : base(fileName) {
			RawData = EmbeddedDataExtractor.GetRawData(stream, leaveOpen);
			// Only a FileStream exposes a name here; a memory or network stream leaves both names
			// as empty strings.
			string streamName = (stream as FileStream)?.Name ?? string.Empty;
			OlePackage = new NativeOlePackage();
			OlePackage.DisplayName = streamName;
			OlePackage.FileName = streamName;
		}
		public EmbeddedOleObjectContent(string fileName, string source, byte[] rawData) : base(fileName) {
			Guard.ArgumentNotNull(rawData, "rawData");
			RawData = rawData;
			OlePackage = new NativeOlePackage();
			OlePackage.DisplayName = source;
			OlePackage.FileName = source;
		}
		public NativeOlePackage OlePackage { get; private set; }
		public byte[] RawData { get; }
		/// <summary>
		/// Each early return leaves the constructor's names in place; only a successful package
		/// parse overwrites FileName and DisplayName, and the parsed payload itself is discarded.
		/// </summary>
		void TryParseRawData(string progId) {
			if(!BinaryObjectHelper.IsStructuredStorage(RawData))
				return;
			using(MemoryStream stream = new MemoryStream(RawData)) {
				PackageFileReader reader = new PackageFileReader(stream);
				byte[] rawData;
				// Data without an Ole10Native stream, or with an empty one, keeps the
				// constructor's names.
				if (!BinaryObjectHelper.TryGetDataFromStorage(reader, "\x0001Ole10Native", out rawData))
					return;
				if (rawData.Length <= 0)
					return;
				OlePackageContent oleContent;
				if(OlePackageContent.TryParse(progId, rawData, out oleContent)) {
					OlePackage.FileName = oleContent.DataPath;
					OlePackage.DisplayName = oleContent.DisplayName;
				}
			}
		}
		/// <summary>
		/// Raw bytes are wrapped only for the two types IsNativeFormat rejects; for example,
		/// non-storage data of any other Type is returned exactly as stored.
		/// </summary>
		public byte[] PrepareDataForExport(IOleObject oleObject) {
			if (BinaryObjectHelper.IsStructuredStorage(RawData))
				return RawData;
			else if (IsNativeFormat(oleObject.Type))
				return RawData;
			else
				return GetStructuredStorageData(oleObject);
		}
		/// <summary>
		/// Unlike PrepareDataForExport, non-storage data is always wrapped, whatever the Type.
		/// </summary>
		public byte[] PrepareDataForRtfExport(IOleObject oleObject) {
			if (BinaryObjectHelper.IsStructuredStorage(RawData))
				return RawData;
			else
				return GetStructuredStorageData(oleObject);
		}
		/// <summary>
		/// The root entry takes the class id mapped from Type, receives the streams, and the whole
		/// compound file is serialized into a new byte array.
		/// </summary>
		internal byte[] GetStructuredStorageData(IOleObject oleObject) {
			StructuredStorageWriter storageWriter = new StructuredStorageWriter();
			StorageDirectoryEntry storage = storageWriter.RootDirectoryEntry;
			storage.setClsId(BinaryObjectImportHelper.GetClsId(oleObject.Type));
			PackContentToStrucuredStorage(storage, oleObject);
			using (MemoryStream stream = new MemoryStream()) {
				storageWriter.Write(stream);
				return stream.ToArray();
			}
		}
		/// <summary>
		/// A "Package" object gets ObjInfo, CompObj and Ole10Native streams but no Ole stream; any
		/// type other than the two named ones gets only a raw "Package" stream.
		/// </summary>
		internal void PackContentToStrucuredStorage(StorageDirectoryEntry storage, IOleObject oleObject) {
			AddOleStream(storage, oleObject);
			AddObjInfoStream(storage, oleObject);
			AddCompObjStream(storage, oleObject);
			AddNativeData(storage, oleObject);
		}
		void AddOleStream(StorageDirectoryEntry storage, IOleObject oleObject) {
			const string oleStreamName = "\x0001Ole";
			string objectType = oleObject.Type;
			switch (objectType) {
				case "AcroExch.Document.DC":
					storage.AddStreamDirectoryEntry(oleStreamName, BinaryObjectHelper.GetCompoundOleStream(oleObject.Content.FileName, objectType));
					break;
			}
		}
		void AddCompObjStream(StorageDirectoryEntry storage, IOleObject oleObject) {
			const string compObjStreamName = "\x0001CompObj";
			string objectType = oleObject.Type;
			switch (objectType) {
				case "AcroExch.Document.DC":
				case "Package":
					storage.AddStreamDirectoryEntry(compObjStreamName, BinaryObjectHelper.CreateCompObjStream(objectType));
					break;
			}
		}
		void AddObjInfoStream(StorageDirectoryEntry storage, IOleObject oleObject) {
			const string objInfoStreamName = "\x0003ObjInfo";
			string objectType = oleObject.Type;
			switch (objectType) {
				case "AcroExch.Document.DC":
				case "Package":
					storage.AddStreamDirectoryEntry(objInfoStreamName, BinaryObjectHelper.CreateObjectInfoStream(oleObject));
					break;
			}
		}
		void AddNativeData(StorageDirectoryEntry storage, IOleObject oleObject) { 
			string objectType = oleObject.Type;
			switch (objectType) {
				case "AcroExch.Document.DC":
					storage.AddStreamDirectoryEntry("CONTENTS", new MemoryStream(RawData));
					break;
				case "Package":
					storage.AddStreamDirectoryEntry("\x0001Ole10Native", WritePackage(oleObject));
					break;
				default:
					storage.AddStreamDirectoryEntry("Package", new MemoryStream(RawData));
					break;
			}
		}
		/// <summary>
		/// The names come from the object's Content, not from this instance, and become empty
		/// strings when that content is not an EmbeddedOleObjectContent; the payload is always this
		/// instance's RawData.
		/// </summary>
		Stream WritePackage(IOleObject oleObject) {
			OlePackage package = (oleObject.Content as EmbeddedOleObjectContent)?.OlePackage;
			string fileName = package?.FileName ?? string.Empty;
			string displayName = package?.DisplayName ?? string.Empty;
			return OlePackageContent.Pack(fileName, displayName, RawData);
		}
		/// <summary>
		/// Returns true for every Type except "AcroExch.Document.DC" and "Package", including an
		/// empty Type.
		/// </summary>
		bool IsNativeFormat(string objectType) {
			switch(objectType) {
				case "AcroExch.Document.DC":
				case "Package":
					return false;
				default:
					return true;
			}
		}
	}
	/// <summary>
	/// Carries only the file name passed to the base class, with no data of its own.
	/// </summary>
	public class ExternalOleObjectContent : OleObjectContent {
		public ExternalOleObjectContent(string fileName) : base(fileName) {	}
	}
}
