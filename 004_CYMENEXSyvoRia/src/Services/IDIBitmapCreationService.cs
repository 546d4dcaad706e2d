/*
 * Declares a service that converts a Bitmap into a DIB held in a MemoryStream.
 */
namespace CYMENEX.SyvoRia.Services {
	using System.Drawing;
	using System.IO;

	public interface IDIBitmapCreationService {
		MemoryStream CreateDIB(Bitmap bitmap);
	}
}
