/*
 * Supplies appointment icons as raster or SVG images. It turns an image type into an index with
 * GetAppointmentImageIndex and reads that index from the default collections given to the
 * constructor, returning null for an index outside a collection's range.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	using System;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraScheduler.Native;
	using CYMENEX.XtraScheduler.Internal;
	using System.Drawing;
	using CYMENEX.Utils.Svg;
	public class AppointmentImageProvider : AppointmentImageProviderCore {
		/// <summary>
		/// Hides the base property with a typed view; the cast throws if the base holds another
		/// collection type.
		/// </summary>
		protected internal new ImageCollection DefaultAppointmentImages {
			get { return (ImageCollection)base.DefaultAppointmentImages; }
		}
		protected internal SvgImageCollection DefaultAppointmentSvgImages { get; private set; }
		public AppointmentImageProvider(ImageCollection defaultImages, SvgImageCollection defaultSvgImages) : base(defaultImages) {
			DefaultAppointmentSvgImages = defaultSvgImages;
		}
		public virtual Image GetAppointmentImage(AppointmentImageType type) {
			if(DefaultAppointmentImages == null)
				return null;
			int imageIndex = GetAppointmentImageIndex(type);
			if(imageIndex < 0 || imageIndex >= DefaultAppointmentImages.Images.Count)
				return null;
			return DefaultAppointmentImages.Images[imageIndex];
		}
		public virtual SvgImage GetAppointmentSvgImage(AppointmentImageType type) {
			int imageIndex = GetAppointmentImageIndex(type);
			if(imageIndex < 0 || imageIndex >= DefaultAppointmentSvgImages.Count)
				return null;
			return DefaultAppointmentSvgImages[imageIndex];
		}
		/// <summary>
		/// Does nothing here; derived providers can override it to paint a shadow.
		/// </summary>
		protected internal virtual void DrawShadow(GraphicsCache cache, AppointmentViewInfo aptViewInfo) { }
	}
}
