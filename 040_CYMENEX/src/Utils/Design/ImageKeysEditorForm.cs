/*
 * Lists the image names of an image source in a list box and selects the one equal to the current
 * string edit value. The source can be one of three collection types. A blank first row stands for
 * no key, so item indexes used for text and drawing are shifted by one.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.Design {
	public class ImageKeysEditorForm : ImageIndexesEditorForm {
		public ImageKeysEditorForm(ImageKeysEditor editor, object imageList, object editValue)
			: base(editor, imageList, editValue) {} 

		protected override void PopulateListBox() {
			// Rows are two pixels taller than the images; for example, 16-pixel images give
			// 18-pixel rows.
			listBox.ItemHeight = GetImageListSize().Height + 2;
			string editValueCore = (string)EditValue;
			IImageCollection imageCollection = ImageCollection.TryGetImageCollection(imageListCore);
			IImageCollection<object, IImageInfo<object>> typedImageCollection = imageListCore as IImageCollection<object, IImageInfo<object>>;
			ImageList winformsImageCollection = imageListCore as ImageList;
			// The blank row takes index 0, so the name at position i sits at list index i + 1.
			listBox.Items.Add("");
			// The source types are tried in order and only the first match is listed; if none
			// matches, only the blank row appears.
			if(imageCollection != null) {
				ReadOnlyCollection<ImageInfo> imageInfos = imageCollection.GetImageList();
				for(int i = 0; i < imageInfos.Count; i++) {
					listBox.Items.Add(imageInfos[i].Name);
					// If several names equal the edit value, the last match stays selected.
					if(editValueCore == imageInfos[i].Name) {
						listBox.SelectedIndex = i + 1;
					}
				}
			}
			else if(typedImageCollection != null) {
				int i = 0;
				foreach(IImageInfo<object> imageInfo in typedImageCollection.ImageInfos) {
					listBox.Items.Add(imageInfo.Name);
					if(editValueCore == imageInfo.Name) {
						listBox.SelectedIndex = i + 1;
					}
					i++;
				}
			}
			else if(winformsImageCollection != null) {
				int i = 0;
				foreach(string key in winformsImageCollection.Images.Keys) {
					listBox.Items.Add(key);
					if(editValueCore == key) {
						listBox.SelectedIndex = i + 1;
					}
					i++;
				}
			}
		}
		protected override string GetItemText(int itemIndex) {
			// itemIndex counts names only; adding one skips the blank row.
			return (string)listBox.Items[itemIndex + 1];
		}
		protected override void CustomDrawItem(System.Windows.Forms.DrawItemEventArgs e) {
			// The blank row at e.Index 0 is passed on as -1, and names map back to their
			// zero-based positions.
			int itemIndex = e.Index - 1;
			CustomDrawItemBase(e, itemIndex);
		}
	}
}
