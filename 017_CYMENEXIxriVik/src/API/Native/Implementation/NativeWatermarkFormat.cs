/*
 * Holds the watermark options for one watermark, fixed as text or image by whichever constructor
 * ran, while the other options field stays null. The interface members are implemented explicitly,
 * so they are only reachable through WatermarkFormat. The image setters act only in image mode and
 * SetText only in text mode; other calls do nothing.
 */
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Drawing.GdiPlus.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeWatermarkFormat
	class NativeWatermarkFormat : WatermarkFormat {
		#region Fields
		readonly WatermarkType type = WatermarkType.None;
		ImageWatermarkOptions imageWatermarkOptions = null;
		readonly TextWatermarkOptions textWatermarkOptions = null;
		#endregion

		#region Ctor
		public NativeWatermarkFormat(ModelWatermark textWatermark) {
			this.type = WatermarkType.Text;
			this.textWatermarkOptions = new TextWatermarkOptions(textWatermark);
		}

		public NativeWatermarkFormat(ModelPicture picture) {
			this.type = WatermarkType.Image;
			this.imageWatermarkOptions = new ImageWatermarkOptions(picture);
		}
		#endregion
		#region Properties
		WatermarkType WatermarkFormat.Type { get { return type; } }
		ImageWatermarkOptions WatermarkFormat.ImageOptions { get { return imageWatermarkOptions; } }
		TextWatermarkOptions WatermarkFormat.TextOptions { get { return textWatermarkOptions; } }
		#endregion
		#region Methods
		void WatermarkFormat.SetImage(Image image) {
			if (type == WatermarkType.Image && imageWatermarkOptions != null)
				SetPictureCore(OfficeImage.CreateImage(GdiPlusImage.Wrap(image)));
		}
		void WatermarkFormat.SetImage(DocumentImageSource imageSource) {
			if (type == WatermarkType.Image && imageWatermarkOptions != null)
				SetPictureCore(imageSource.CreateImage(imageWatermarkOptions.ModelWatermark.PieceTable.DocumentModel));
		}

		/// <summary>
		/// Reads the document model through the image options; within this class only
		/// SetPictureCore calls it.
		/// </summary>
		protected void DoTransactedAction(System.Action action) {
			this.imageWatermarkOptions.ModelWatermark.PieceTable.DocumentModel.BeginUpdate();
			try {
				action.Invoke();
			} finally {
				this.imageWatermarkOptions.ModelWatermark.PieceTable.DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// Sets the image and stretch in one update, then rebuilds the options from the same model
		/// watermark so ImageOptions returns an object created after the change.
		/// </summary>
		void SetPictureCore(OfficeImage image) {
			DoTransactedAction(() => {
					this.imageWatermarkOptions.ModelWatermark.BlipFill.Blip.Image = image;
					this.imageWatermarkOptions.ModelWatermark.BlipFill.Stretch = true;
					this.imageWatermarkOptions = new ImageWatermarkOptions(imageWatermarkOptions.ModelWatermark);
			});
		}

		/// <summary>
		/// The text goes into the model watermark first, so SetTextProperties then runs on the
		/// updated model.
		/// </summary>
		void WatermarkFormat.SetText(string text) {
			if (type == WatermarkType.Text && textWatermarkOptions != null) {
				textWatermarkOptions.ModelWatermark.TextProperties.Text = text;
				textWatermarkOptions.SetTextProperties();
			}
		}
		#endregion
	}
	#endregion
}
