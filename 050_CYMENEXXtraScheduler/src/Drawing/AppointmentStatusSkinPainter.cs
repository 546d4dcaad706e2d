/*
 * Paints appointment status strips from skin elements. It renders the status once into an
 * offscreen bitmap, masks it with the skin's status mask, and caches the result on the status
 * item. Draw uses that cache when CacheStatusImage has filled it, and falls back to the base
 * painter otherwise. At draw time, busy, tentative and working-elsewhere statuses on colored
 * appointments are recolored through a color matrix, on either the DirectX or the GDI+ path. The
 * constructor picks the mask engine and paddings from the skin and decides whether the skin counts
 * as flat.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security;
using System.Runtime.InteropServices;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.TouchSupport;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors;
using CYMENEX.Utils;
#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	public class AppointmentStatusSkinPainter : AppointmentStatusPainter {
		readonly AppointmentStatusImageCalculatorFactory statusImageCalculatorFactory;
		readonly SkinPaddingEdges padding;
		readonly SkinPaddingEdges selectedPadding;
		bool isFlatSkin;
		
		/// <summary>
		/// True only when the skin has neither a left nor a top status mask element.
		/// </summary>
		static bool IsStatusMaskEmpty(UserLookAndFeel lookAndFeel) {
			return SkinPainterHelper.GetSkinElement(lookAndFeel, SchedulerSkins.SkinAppointmentStatusLeftMask) == null && SkinPainterHelper.GetSkinElement(lookAndFeel, SchedulerSkins.SkinAppointmentStatusTopMask) == null;
		}

		public AppointmentStatusSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft) {
			this.statusImageCalculatorFactory = new AppointmentStatusImageCalculatorFactory(lookAndFeel, isRightToLeft);
			// When the alpha mask engine is on, both paddings are left as new empty edges and the
			// skin is never treated as flat.
			NewMaskEngine = SchedulerSkins.GetSkin(lookAndFeel).Properties.Get<bool>("AlphaStatusMask", false);
			if(!NewMaskEngine) {
				this.selectedPadding = SkinPainterHelper.GetSkinRoundScaledPaddingsProperty(lookAndFeel, SchedulerSkins.OptSelectedStatusPadding, SkinPaddingEdges.Empty, ScaleDPI);
				this.padding = SkinPainterHelper.GetSkinRoundScaledPaddingsProperty(lookAndFeel, SchedulerSkins.OptStatusPadding, SkinPaddingEdges.Empty, ScaleDPI);
			} else {
				this.selectedPadding = padding = new SkinPaddingEdges();
			}
			// A skin counts as flat under the old mask engine when it defines a status padding or
			// has no mask element at all; CacheStatusImage skips masking for flat skins.
			this.isFlatSkin = !NewMaskEngine && (!padding.IsEmpty || IsStatusMaskEmpty(lookAndFeel));
		}
		protected internal override SkinPaddingEdges Padding { get { return padding; } }
		protected internal override SkinPaddingEdges SelectedPadding { get { return selectedPadding; } }
		/// <summary>
		/// Each cached slice is drawn into the rectangle it is keyed by, so a status split into
		/// bands reassembles at its original position. A null color matrix means the image is drawn
		/// unchanged.
		/// </summary>
		protected internal override void Draw(GraphicsCache cache, AppointmentViewInfoStatusItem item) {
			Dictionary<Rectangle, Image> cachedImages = item.CachedImages;
			if(cachedImages != null && cachedImages.Count > 0)
				foreach (var cachedImagePair in cachedImages) {
					Image image = cachedImagePair.Value;
					ColorMatrix colorMatrix = GetStatusColorMatrix(item);
					if(cache.UseDirectXPaint) {
						DirectXPaint paint = cache.Paint as DirectXPaint;
						// On the DirectX path a Direct2D bitmap is created from the image on every
						// draw and released right after it is drawn.
						ID2D1Bitmap d2dBitmap = paint.CreateBitmapInternal(image);
						Size bitmapSize = image.Size;
						paint.DrawBitmapInternal(d2dBitmap, bitmapSize, cachedImagePair.Key, new Rectangle(Point.Empty, bitmapSize), colorMatrix, InterpolationMode.Default);
						ReleaseDirectXBitmap(d2dBitmap);
					}
					else if(colorMatrix == null) cache.DrawImage(image, cachedImagePair.Key, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
					else cache.DrawImage(image, cachedImagePair.Key, 0f, 0f, (float)image.Width, (float)image.Height, colorMatrix);
				}
			else
				base.Draw(cache, item);
		}
		protected internal override void CacheStatusImage(AppointmentViewInfoStatusItem statusItem) {
			// Solid brushes on a flat skin need no cached image, so CachedImages is left as it was
			// and Draw can use the base painter.
			if(statusItem.ForegroundViewInfo.Brush is SolidBrush && isFlatSkin)
				return;
			Dictionary<Rectangle, Image> cachedImages = CreateUnclippedStatusBitmap(statusItem);
			AppointmentStatusImageCalculator calculator = statusImageCalculatorFactory.GetStatusImageCalculator(statusItem.SkinElementName);
			// Masking and assigning CachedImages both happen under the shared skin lock, so the
			// item receives its images only after they are masked.
			lock(SchedulerSkinManager.GlobalLock) {
				if(!isFlatSkin)
					foreach (Bitmap map in cachedImages.Values)
						calculator.MaskStatusBitmap(map, statusItem, NewMaskEngine);
				statusItem.CachedImages = cachedImages;
			}
		}
		[SecuritySafeCritical]
		void ReleaseDirectXBitmap(ID2D1Bitmap directXBitmap) {
			if(directXBitmap == null)
				return;
			Marshal.ReleaseComObject(directXBitmap);
		}

		/// <summary>
		/// Renders the status at the item's size, at least 1x1 so empty bounds still yield a
		/// bitmap. Images taller than 16384 px are cut into horizontal bands. For example, height
		/// 40000 at Y=100 gives bands at y=100 (16384), y=16484 (16384) and y=32868 (7232).
		/// </summary>
		Dictionary<Rectangle, Image> CreateUnclippedStatusBitmap(AppointmentViewInfoStatusItem statusItem) {
			Dictionary<Rectangle, Image> cachedBitmaps = new Dictionary<Rectangle, Image>();
			Rectangle bounds = statusItem.Bounds;
			Size imageSize = new Size(Math.Max(1, bounds.Width), Math.Max(1, bounds.Height));
			Bitmap cachedBitmap = ViewPainterBase.DrawToBitmap(imageSize, bounds, ScaleDPI,
				cache => { DrawUnclippedStatus(cache, statusItem); });
			if (imageSize.Height > 16384) {
				for(int y = bounds.Y; y < bounds.Bottom; ) {
					Rectangle imageBounds = new Rectangle(bounds.X, y, imageSize.Width, Math.Min(bounds.Bottom - y, 16384));
					cachedBitmaps.Add(imageBounds, cachedBitmap.Clone(new Rectangle(0, y - bounds.Y, imageBounds.Width, imageBounds.Height), cachedBitmap.PixelFormat));
					y += imageBounds.Height;
				}
				// Once the bands are cloned the full bitmap is disposed; in the single-band case
				// the bitmap itself becomes the cached image.
				cachedBitmap.Dispose();
			}
			else
				cachedBitmaps.Add(bounds, cachedBitmap);
			return cachedBitmaps;
		}
		/// <summary>
		/// Shifting by the item's offset puts its top-left at the bitmap origin; the reverse shift
		/// restores the cache's transform for later drawing.
		/// </summary>
		void DrawUnclippedStatus(GraphicsCache cache, AppointmentViewInfoStatusItem item) {
			Rectangle bounds = item.Bounds;
			ViewPainterBase.TranslateTransform(cache, -bounds.X, -bounds.Y);
			base.Draw(cache, item);
			ViewPainterBase.TranslateTransform(cache, bounds.X, bounds.Y);
		}
		/// <summary>
		/// Recoloring applies only when the appointment color is neither empty nor white, compared
		/// by ARGB so any white matches. The status must also be an AppointmentStatus of type
		/// Tentative, Busy or WorkingElsewhere.
		/// </summary>
		bool ShouldDrawSkinningStatus(AppointmentViewInfoStatusItem item) {
			if(item.AppointmentColor == Color.Empty || item.AppointmentColor.ToArgb() == Color.White.ToArgb()) return false;
			AppointmentStatus appStatus = item.ForegroundViewInfo.Status as AppointmentStatus;
			if(appStatus == null) return false;
			return appStatus.Type == AppointmentStatusType.Tentative || appStatus.Type == AppointmentStatusType.Busy || appStatus.Type == AppointmentStatusType.WorkingElsewhere;
		}
		ColorMatrix GetStatusColorMatrix(AppointmentViewInfoStatusItem item) {
			if(ShouldDrawSkinningStatus(item)) {
				AppointmentStatusType statusType = ((AppointmentStatus)item.ForegroundViewInfo.Status).Type;
				float[][] grayscale = ImageColorizer.GetGrayscaleMatrix();
				Color itemColor = item.AppointmentColor;
				Color statusColor = AppointmentStatusCollection.GetDefaultStatusColor(statusType);
				// Luminance of the default status color with weights 0.3/0.59/0.11, scaled to
				// 0..1. White gives (76.5+150.45+28.05)/255 = 1.0.
				float averageStatusColor = ((float)statusColor.R * 0.3f + (float)statusColor.G * 0.59f + (float)statusColor.B * 0.11f) / 255f;
				// Busy and Tentative are dimmed to 0.85, while WorkingElsewhere keeps full
				// brightness.
				float statusBrightness = statusType == AppointmentStatusType.Busy || statusType == AppointmentStatusType.Tentative ? 0.85f : 1f;
				float[][] replaceColor = ImageColorizer.GetReplaceColorMatrix(itemColor, averageStatusColor, statusBrightness);
				// Multiplying the grayscale matrix by the replacement matrix lets both steps
				// happen in a single draw call.
				return new ColorMatrix(ImageColorizer.MultiplyMatrices(grayscale, replaceColor));
			}
			return null;
		}
	}
}
