/*
 * Image options that fall back to a second options object. Each getter returns this object's own
 * image, SVG image, image URI or SVG size, and asks the default options only when that value is
 * unset. Because the default is the same type, the lookup can chain further.
 */
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Svg;
namespace CYMENEX.XtraEditors.Repository
{
	public class PictureEditImageOptions : ImageOptions
	{
		protected PictureEditImageOptions defaultOptions;
		public PictureEditImageOptions(PictureEditImageOptions defaultOptions = null)
		{
			this.defaultOptions = defaultOptions;
		}
		protected override void OnDisposing()
		{
			base.OnDisposing();
			// Drops the fallback reference so getters stop deferring to it after disposal.
			defaultOptions = null;
		}
		public override Image Image
		{
			get
			{
				Image imageCore = base.ImageCore;
				if (imageCore == null && defaultOptions != null)
				{
					return defaultOptions.Image;
				}
				return imageCore;
			}
			set
			{
				base.Image = value;
			}
		}
		public override SvgImage SvgImage
		{
			get
			{
				SvgImage svgImageCore = base.SvgImageCore;
				if (svgImageCore == null && defaultOptions != null)
				{
					return defaultOptions.SvgImage;
				}
				return svgImageCore;
			}
			set
			{
				base.SvgImage = value;
			}
		}
		public override DxImageUri ImageUri
		{
			get
			{
				if (!base.HasImageUriCore && defaultOptions != null)
				{
					return defaultOptions.ImageUri;
				}
				return base.ImageUri;
			}
			set
			{
				base.ImageUriCore = value;
			}
		}
		public override Size SvgImageSize
		{
			get
			{
				Size svgImageSizeCore = base.SvgImageSizeCore;
				// An empty size counts as unset, so a zero-by-zero size cannot override the
				// default's size.
				if (svgImageSizeCore.IsEmpty && defaultOptions != null)
				{
					return defaultOptions.SvgImageSize;
				}
				return svgImageSizeCore;
			}
			set
			{
				base.SvgImageSize = value;
			}
		}
	}
}
