/*
 * Declares a service that returns an image of a picture within given bounds.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public interface IPictureImageService {
		DXImage GetImage(Picture picture, Rectangle bounds);
	}
}
