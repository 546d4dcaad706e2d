/*
 * Declares a service that loads images by name in small, large and extra-large sizes, and also as
 * an SVG image.
 */
namespace CYMENEX.SyvoRia.Services {
	using System.Drawing;
	using CYMENEX.Utils.Svg;

	public interface IExternalImageLoadingService {
		Image LoadSmallImage(string name);
		Image LoadLargeImage(string name);
		Image LoadExtraLargeImage(string name);
		SvgImage LoadSvgImage(string name);
	}
}
