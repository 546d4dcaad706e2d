/*
 * BIFF5 image format codes; the values are not contiguous, Bitmap being 9.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum BIFF5ImageFormat {
		Text = 0,
		Null = 1,
		Metafile = 2,
		Bitmap = 9
	}
}
