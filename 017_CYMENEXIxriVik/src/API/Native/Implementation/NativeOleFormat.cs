/*
 * Exposes OLE objects and ActiveX controls through the public API. Each is a picture format over
 * an EmbeddedObject whose Content is cast to OleObject or to ActiveX. A linked OLE object only
 * reports a source file name, while an embedded one exposes its raw bytes and package. SaveAs
 * writes the embedded payload and unwraps structured storage where it can. Representation changes
 * run inside a document update from the base class, and ActiveX objects map their ProgId to a
 * control type.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;
using CYMENEX.Drawing.GdiPlus.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeOleFormat
	internal class NativeOleFormat : NativePictureFormat, OleFormat {
		public NativeOleFormat(EmbeddedObject modelObject)
			: base(modelObject) {
		}
		#region Properties
		EmbeddedObject ModelObject { get { return (EmbeddedObject)base.ModelObject; } }
		/// <summary>
		/// Throws InvalidCastException if the embedded content is not an OleObject.
		/// </summary>
		OleObject OleObject { get { return (OleObject)ModelObject.Content; } }
		public string ProgId { get { return OleObject.Type; } }
		/// <summary>
		/// The cast converts by numeric value, so the public insert types match the model
		/// connection types only through their numbers; the same holds for the draw aspect below.
		/// </summary>
		public OleInsertType InsertType { get { return (OleInsertType)OleObject.ConnectionType; } }
		public OleObjectRepresentationType ObjectRepresentation { get { return (OleObjectRepresentationType)OleObject.DrawAspect; } }
		public OlePackage OlePackage { 
			get {
				// Linked objects return null; any other insert type casts the content to
				// EmbeddedOleObjectContent.
				return InsertType == OleInsertType.Linked ? null : ((EmbeddedOleObjectContent)OleObject.Content).OlePackage;
			}
		}
		public bool AutoUpdate {
			// True only for OleUpdateMode.Always. Setting false stores OnCall, so any other stored
			// mode reads as false and is replaced on the next set.
			get { return OleObject.UpdateMode == OleUpdateMode.Always; }
			set { OleObject.UpdateMode = value ? OleUpdateMode.Always : OleUpdateMode.OnCall; }
		}
		public bool IsLocked {
			get { return OleObject.UpdateLocked; }
			set { OleObject.UpdateLocked = value; }
		}
		public string SourceFileName {
			// Embedded objects have no source file and return an empty string; any other insert
			// type reads the content's FileName.
			get { return InsertType == OleInsertType.Embedded ? String.Empty : OleObject.Content.FileName; }
		}
		#endregion
		#region public methods
		public void ChangeRepresentation(OleObjectRepresentationType drawAspect, Image presentation) {
			// The draw aspect and the picture change in one update; SetPicture opens its own
			// nested update inside it.
			DoTransactedAction(
				delegate {
					OleObject.DrawAspect = (OleObjectDrawAspect)drawAspect;
					SetPicture(presentation);
				});
		}
		public void ChangeRepresentation(OleObjectRepresentationType drawAspect, DocumentImageSource presentation) {
			DoTransactedAction(
				delegate {
					OleObject.DrawAspect = (OleObjectDrawAspect)drawAspect;
					SetPicture(presentation);
				});
		}
		public byte[] GetRawData() {
			// Returns null for linked objects in the same way as OlePackage.
			return InsertType == OleInsertType.Linked ? null : ((EmbeddedOleObjectContent)OleObject.Content).RawData;
		}
		public void SaveAs(string fileName) {
			// FileMode.Create truncates an existing file, so a null payload leaves an empty file.
			// The stream is disposed when the overload returns or throws.
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
				SaveAs(stream);
		}
		public void SaveAs(Stream stream) {
			// Linked objects cannot be saved and throw before anything is written.
			if (InsertType == OleInsertType.Linked)
				throw new InvalidOperationException(IxriVikLocalizer.GetString(IxriVikStringId.Msg_IncorrectOleObjectInsertType));
			byte[] nativeContent = ExtractNativeContent();
			// If there is no embedded data, nothing is written and no error is raised.
			if (nativeContent == null)
				return;
			stream.Write(nativeContent, 0, nativeContent.Length);
		}
		/// <summary>
		/// Returns the raw data unchanged unless it is structured storage. In that case it prefers
		/// the CONTENTS stream, then tries to parse the Ole10Native stream as a package for this
		/// ProgId. If neither yields content, it falls back to the whole raw data.
		/// </summary>
		byte[] ExtractNativeContent() {
			byte[] rawData = GetRawData();
			if (rawData == null || !BinaryObjectHelper.IsStructuredStorage(rawData))
				return rawData;
			using (MemoryStream ms = new MemoryStream(rawData)) {
				PackageFileReader reader = new PackageFileReader(ms);
				byte[] nativeContent;
				if (BinaryObjectHelper.TryGetDataFromStorage(reader, "CONTENTS", out nativeContent)) {
					return nativeContent;
				}
				if (BinaryObjectHelper.TryGetDataFromStorage(reader, "\u0001Ole10Native", out nativeContent)) {
					OlePackageContent content;
					if (OlePackageContent.TryParse(ProgId, nativeContent, out content)) {
						return content.Data;
					}
				}
			}
			return rawData;
		}
		#endregion
		/// <summary>
		/// Sets content, connection type and ProgId directly on the model object, without an update
		/// block.
		/// </summary>
		internal void SetContent(OleObjectContent content, OleInsertType connectionType, string progId, string referenceShapeName) {
			OleObject.Content = content;
			OleObject.ConnectionType = (OleConnectionType)connectionType;
			OleObject.Type = progId;
		}
	}
	#endregion
	#region NativeOlePackage
	internal class NativeOlePackage : OlePackage {
		public string DisplayName { get; set; }
		public string FileName { get; set; }
	}
	#endregion
	#region NativeActiveXFormat
	internal class NativeActiveXFormat : NativePictureFormat, ActiveXFormat {
		public NativeActiveXFormat(EmbeddedObject modelObject)
			: base(modelObject) {
		}
		#region Properties
		EmbeddedObject ModelObject { get { return (EmbeddedObject)base.ModelObject; } }
		ActiveX ActiveX { get { return (ActiveX)ModelObject.Content; } }
		public string ProgId { get { return ActiveX.Type; } }
		public ActiveXControlType ControlType { get { return GetControlType(); } }
		public string Name { get { return ActiveX.Name; } }
		#endregion
		/// <summary>
		/// Only the exact ProgIds listed map to a named control; the comparison is case-sensitive.
		/// Anything else, including null, returns Custom.
		/// </summary>
		ActiveXControlType GetControlType() {
			switch (ProgId) {
				case "Forms.CheckBox.1":
					return ActiveXControlType.CheckBox;
				case "Forms.ComboBox.1":
					return ActiveXControlType.ComboBox;
				case "Forms.CommandButton.1":
					return ActiveXControlType.CommandButton;
				case "Forms.Frame.1":
					return ActiveXControlType.Frame;
				case "Forms.Image.1":
					return ActiveXControlType.Image;
				case "Forms.Label.1":
					return ActiveXControlType.Label;
				case "Forms.ListBox.1":
					return ActiveXControlType.ListBox;
				case "Forms.MultiPage.1":
					return ActiveXControlType.MultiPage;
				case "Forms.OptionButton.1":
					return ActiveXControlType.OptionButton;
				case "Forms.ScrollBar.1":
					return ActiveXControlType.ScrollBar;
				case "Forms.SpinButton.1":
					return ActiveXControlType.SpinButton;
				case "Forms.TabStrip.1":
					return ActiveXControlType.TabStrip;
				case "Forms.TextBox.1":
					return ActiveXControlType.TextBox;
				case "Forms.ToggleButton.1":
					return ActiveXControlType.ToggleButton;
				default:
					return ActiveXControlType.Custom;
			}
		}
	}
	#endregion
}
