/*
 * Lets controls that implement ISupportImageDragDrop accept an image or SVG file dragged onto
 * them. Register hooks the four drag events. DragOver asks the shared DragDropHandler whether a
 * drop is allowed and checks the first dropped file's type. DragDrop loads that file into a new
 * ImageOptions and passes it to OnImageDrop, while DragLeave or a failed load reports
 * OnImageDrag(null). A static cache remembers the file type of the current drag data, so repeated
 * DragOver events do not inspect the file system again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Utils.Design.ImagePickerAddon;
using CYMENEX.Utils.Images;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Controls;
using Image = System.Drawing.Image;

namespace CYMENEX.Utils.Design.ImagePickerAddon {
	
	public class XtraImageDropHandler {
		enum FileType {
			Undefined,
			Image,
			Svg
		}
		DragDropHandler dragDropHandler;
		XtraImageDropHandler() {
			this.dragDropHandler = new DragDropHandler();
		}
		static XtraImageDropHandler instance;
		/// <summary>
		/// Created on first access and shared by every registered control, so all of them report to
		/// the same DragDropHandler.
		/// </summary>
		public static XtraImageDropHandler Default {
			get {
				if(instance == null) {
					instance = new XtraImageDropHandler();
				}
				return instance;
			}
		}
		/// <summary>
		/// Holds at most one entry, keyed by the drag data object's hash code, because
		/// CheckDragFileIsImage clears it before each insert.
		/// </summary>
		static Dictionary<int, FileType> dragDataCache = new Dictionary<int, FileType>();

		/// <summary>
		/// Controls that do not implement ISupportImageDragDrop are ignored.
		/// </summary>
		public void Register(Control ctrl) {
			if((ctrl as ISupportImageDragDrop)!= null) {
				ctrl.DragOver += Ctrl_DragOver;
				ctrl.DragEnter += Ctrl_DragEnter;
				ctrl.DragDrop += Ctrl_DragDrop;
				ctrl.DragLeave += Ctrl_DragLeave;
			}
		}

		public void Unregister(Control ctrl) {
			if((ctrl as ISupportImageDragDrop) != null) {
				ctrl.DragOver -= Ctrl_DragOver;
				ctrl.DragEnter -= Ctrl_DragEnter;
				ctrl.DragDrop -= Ctrl_DragDrop;
				ctrl.DragLeave -= Ctrl_DragLeave;
			}
		}

		void Ctrl_DragEnter(object sender, DragEventArgs e) {
			e.Effect = DragDropEffects.Copy;
		}

		void Ctrl_DragLeave(object sender, EventArgs e) {
			this.dragDropHandler.OnImageDrag(null);
		}

		void Ctrl_DragOver(object sender, DragEventArgs e) {
			// Starts from None so the drop is refused unless both the handler and the file check
			// allow the copy.
			e.Effect = DragDropEffects.None;
			var ctrl = sender as Control;
			var supportImageDragDrop = sender as ISupportImageDragDrop;// Check supportImage
			if(ctrl != null && supportImageDragDrop != null) {
				dragDropHandler.OnImageDrag(ctrl);
				if(dragDropHandler.AllowDrop && CheckDragFileIsImage(e.Data)) {
					e.Effect = DragDropEffects.Copy;
				}
			}
		}

		void Ctrl_DragDrop(object sender, DragEventArgs e) {
			FileType fileType = GetFileType(e.Data);
			if(fileType != FileType.Undefined) {
				CYMENEX.Utils.ImageOptions image = new CYMENEX.Utils.ImageOptions();
				// On a failed load the drag state is reset with OnImageDrag(null) instead of
				// reporting a drop.
				if(LoadDragImage(e.Data, fileType, image)) {
					this.dragDropHandler.OnImageDrop(image);
				}
				else {
					this.dragDropHandler.OnImageDrag(null);
				}
			}
		}

		static bool LoadDragImage(IDataObject dragData, FileType fileType, CYMENEX.Utils.ImageOptions destImage) {
			bool result = false;
			// Only the first dropped file is used; dropping a.png together with b.svg loads a.png
			// as a raster Image.
			string[] fileNames = (string[])dragData.GetData(DataFormats.FileDrop, false);
			if(fileNames.Length > 0) {
				try {
					string fileName = fileNames[0];
					switch(fileType) {
						case FileType.Image:
							destImage.Image = Image.FromFile(fileName);
							break;
						case FileType.Svg:
							destImage.SvgImage = CYMENEX.Utils.Svg.SvgImage.FromFile(fileName);
							break;
					}
					result = true;
				}
				catch {
					result = false;
				}
			}
			return result;
		}

		static bool CheckDragFileIsImage(IDataObject dragData) {
			FileType fileType;
			int key = dragData.GetHashCode();
			if(!dragDataCache.TryGetValue(key, out fileType)) {
				fileType = GetFileType(dragData);
				// A new drag object produces a new key and evicts the previous entry.
				dragDataCache.Clear(); // keep only one drag item
				dragDataCache.Add(key, fileType);
			}
			return fileType == FileType.Image || fileType == FileType.Svg;
		}

		static FileType GetFileType(IDataObject dragData) {
			FileType result = FileType.Undefined;
			if(dragData != null) {
				int key = dragData.GetHashCode();
				// A cache hit returns the type stored by CheckDragFileIsImage; a miss inspects the
				// file but does not fill the cache.
				if(!dragDataCache.TryGetValue(key, out result)) {
					string[] fileNames = (string[])dragData.GetData(DataFormats.FileDrop, false);
					if(fileNames != null && fileNames.Length > 0) {
						string fileName = fileNames[0];
						if(File.Exists(fileName)) {
							// Lower-casing makes "Logo.SVG" yield ".svg"; files that do not exist
							// stay Undefined.
							string extension = Path.GetExtension(fileName).ToLowerInvariant();
							if(string.Equals(extension, ".svg"))
								return FileType.Svg;
							else if(CYMENEX.Utils.ImageCollectionUtils.ImageFileExtensions.Contains(extension))
								return FileType.Image;
						}
					}
				}
			}
			return result;
		}
	}
}
