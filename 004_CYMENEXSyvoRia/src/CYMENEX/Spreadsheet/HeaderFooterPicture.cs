/*
 * A header or footer image whose original size is read-only, alongside a settable display size,
 * contrast, brightness, color type, four crop edges and an aspect-ratio lock.
 */
namespace CYMENEX.Spreadsheet {
	using CYMENEX.Office.Utils;

	public interface HeaderFooterPicture {
		OfficeImage Image { get; }
		float OriginalWidth { get; }
		float OriginalHeight { get; }
		float Width { get; set; }
		float Height { get; set; }
		float Contrast { get; set; }
		float Brightness { get; set; }
		PictureColorType ColorType { get; set; }
		float CropTop { get; set; }
		float CropBottom { get; set; }
		float CropLeft { get; set; }
		float CropRight { get; set; }
		bool LockAspectRatio { get; set; }
	}
}
