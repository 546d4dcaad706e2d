/*
 * Extension methods that check whether a skin has SVG palettes and turn a skin element's image
 * into a new image of a requested size. The SVG is rendered at that size when the element has one;
 * otherwise the raster image is rescaled.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Design;

namespace CYMENEX.Utils.Svg.Extensions {
	public static class SvgSkinExtensions {
		public static bool IsSvgSkin(this ISkinProvider skinProvider) {
			Guard.ArgumentNotNull(skinProvider, "skinProvider");
			var skin = CommonSkins.GetSkin(skinProvider);
			if(skin == null)
				return false;
			return skin.SvgPalettes[Skin.DefaultSkinPaletteName] != null;
		}
		public static Image RenderToBitmap(this SkinElement @this, Size size) {
			Guard.ArgumentNotNull(@this, "this");
			if(@this.Image.HasSvgImage)
				return RenderSvgToBitmap(@this, size);
			return ResizeImage(@this.Image.Image, size);
		}
		public static Bitmap RenderSvgToBitmap(this SkinElement @this, Size size) {
			return RenderSvgToBitmap(@this, size, 0);
		}
		public static Bitmap RenderSvgToBitmap(this SkinElement @this, Size size, int frameIndex) {
			Guard.ArgumentNotNull(@this, "this");
			// frameIndex must lie between 0 and ImageCount - 1, and the SVG images are loaded
			// before GetBitmapCore is asked for that frame.
			Guard.ArgumentIsInRange(0, @this.Image.ImageCount - 1, frameIndex, "frameIndex");
			@this.Image.LoadSvgImages();
			Bitmap result = new Bitmap(size.Width, size.Height);
			using(Graphics g = Graphics.FromImage(result)) {
				Image img = @this.Image.GetBitmapCore(size, frameIndex);
				g.DrawImageUnscaled(img, Point.Empty);
			}
			return result;
		}
		static Image ResizeImage(Image sourceImage, Size newSize) {
			// A matching size still returns a clone, so the caller gets a copy rather than the
			// element's own image.
			if(sourceImage.Size == newSize)
				return (Image)sourceImage.Clone();
			return CYMENEX.Utils.DPIAwareImageUtils.ScaleImage(sourceImage, newSize);
		}
	}
}
