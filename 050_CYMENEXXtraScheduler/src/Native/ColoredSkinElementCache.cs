/*
 * Caches recolored skin elements and SVG palettes so that each combination of color (or brush) and
 * element name is recolored once and then reused. The two color lookups use a
 * color-to-name-to-element table. Appointment elements go through PaintSkinElementCore, while
 * header and cell elements get a plain color paint. Brushed elements are drawn with a brush over
 * the element image. The exact window background color skips both recoloring and caching. Changing
 * ScaleDPI calls Reset, which empties the palette cache and both color-keyed tables.
 */
using System.Collections.Generic;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using System.Drawing;
using SkinElementColorer = CYMENEX.Skins.SkinElementColorer;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal.Drawing;
namespace CYMENEX.XtraScheduler.Native {
	internal class ColoredSkinElementCache {
		/// <summary>
		/// Outer key is the requested color and inner key is the element name, so one color can
		/// hold recolored copies of several elements.
		/// </summary>
		class ColorHashTable : Dictionary<Color, SkinElementNameHashTable> { }
		class SkinElementNameHashTable : Dictionary<string, SkinElement> { }
		class BrushHashTable : Dictionary<Brush, SkinElementNameHashTable> { }
		public bool ColorizeNoneLabel { get; set; } = false;
		ScaleHelper scaleDPI;
		public ScaleHelper ScaleDPI {
			get => scaleDPI; 
			// Assigning the same instance does nothing; a different one drops the color caches
			// because their elements were painted under the previous scale factor.
			set {
				if (scaleDPI == value)
					return;
				scaleDPI = value;
				Reset();
			}
		}
		public SvgPalette GetAppointmentImagePalette(Color color) {
			SvgPalette value;
			// The palette is built on the first request for a color; later calls with that color
			// return the same instance.
			if (!AppointmentImagePaletteColorCache.TryGetValue(color, out value)) {
				value = AppointmentContentImageContainer.CreateAppointmentImageSvgPalette(color);
				AppointmentImagePaletteColorCache.Add(color, value);
			}
			return value;
		}
		Dictionary<Color, SvgPalette> AppointmentImagePaletteColorCache { get; } = new Dictionary<Color, SvgPalette>();
		ColorHashTable AppointmentSkinElementNameCache { get; set; } = new ColorHashTable();
		ColorHashTable HeadersAndCellsSkinElementNameCache { get; set; } = new ColorHashTable();
		BrushHashTable SkinElementBrushCache { get; set; } = new BrushHashTable();
		/// <summary>
		/// A new info object is made on each call, but the element inside it comes from the cache
		/// below.
		/// </summary>
		public SkinElementInfo GetColoredSkinElementInfo(string skinElementName, Color color, UserLookAndFeel lookAndFeel, Rectangle bounds) {
			return new SkinElementInfo(GetAppointmentSkinElement(skinElementName, color, lookAndFeel), bounds);
		}
		public SkinElement GetAppointmentSkinElement(string skinElementName, Color color, UserLookAndFeel lookAndFeel) {
			// Only an exact match with SystemColors.Window takes this path; the skin element is
			// returned as it is and is not stored.
			if (IsDefaultBackColor(color)) {
				return SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, skinElementName, skin => skin[skinElementName]);
			}
			SkinElementNameHashTable colorTable;
			if (!AppointmentSkinElementNameCache.TryGetValue(color, out colorTable)) {
				colorTable = new SkinElementNameHashTable();
				AppointmentSkinElementNameCache.Add(color, colorTable);
			}
			SkinElement value;
			if (!colorTable.TryGetValue(skinElementName, out value)) {
				value = SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, skinElementName, skin => skin[skinElementName]);
				// For the duration of painting, the element's DPI is forced to ScaleDPI's
				// horizontal factor, or to the default scale's factor when ScaleDPI is null; the
				// cache entry is added inside that scope.
				using (SafeForcedSkinElementDpiChange.Create(value, ScaleDPI?.ScaleFactorHorz ?? ScaleHelper.DefaultDpiScale.ScaleFactorHorz)) {
					value = PaintSkinElementCore(value, color);
					colorTable.Add(skinElementName, value);
				}
			}
			return value;
		}
		public SkinElement GetSkinElement(string skinElementName, Color color, UserLookAndFeel lookAndFeel) {
			if (IsDefaultBackColor(color)) {
				return SkinPainterHelper.GetSkinElement(lookAndFeel, skinElementName);
			}
			SkinElementNameHashTable colorTable;
			if (!HeadersAndCellsSkinElementNameCache.TryGetValue(color, out colorTable)) {
				colorTable = new SkinElementNameHashTable();
				HeadersAndCellsSkinElementNameCache.Add(color, colorTable);
			}
			SkinElement value;
			if (!colorTable.TryGetValue(skinElementName, out value)) {
				value = SkinPainterHelper.GetSkinElement(lookAndFeel, skinElementName);
				using (SafeForcedSkinElementDpiChange.Create(value, ScaleDPI?.ScaleFactorHorz ?? ScaleHelper.DefaultDpiScale.ScaleFactorHorz)) {
					value = SkinElementColorer.PaintElementWithColor(value, color);
					colorTable.Add(skinElementName, value);
				}
			}
			return value;
		}
		public SkinElementInfo GetBrushedSkinElementInfo(string skinElementName, Brush brush, Color baseColor, UserLookAndFeel lookAndFeel, Rectangle bounds) {
			SkinElementNameHashTable brushTable;
			// The key is the Brush object itself, so two different brushes with equal settings get
			// separate entries.
			if (!SkinElementBrushCache.TryGetValue(brush, out brushTable)) {
				brushTable = new SkinElementNameHashTable();
				SkinElementBrushCache.Add(brush, brushTable);
			}
			SkinElement value;
			if (!brushTable.TryGetValue(skinElementName, out value)) {
				value = SchedulerSkinManager.GetOrLoadSkinValue(lookAndFeel, skinElementName, skin => skin[skinElementName]);
				// A new ColorMatrix is the identity matrix, so colors are left as they are here;
				// the element's image is replaced further down.
				value = SkinElementColorer.PaintElementWithColorMatrix(value, new System.Drawing.Imaging.ColorMatrix());
				Image backImage = value.Info.GetActualImage();
				// Bounds size the image only when the element has no image of its own. Afterwards
				// the cached element is reused with whatever bounds later calls pass. An existing
				// image is cloned so that drawing does not touch the original.
				Image resultImage = backImage == null ? new Bitmap(bounds.Width, bounds.Height) : (Image)backImage.Clone();
				using (Graphics gr = Graphics.FromImage(resultImage)) {
					Rectangle borderRect = new Rectangle(Point.Empty, resultImage.Size);
					// Without an image, baseColor is filled first so a partly transparent brush
					// shows over a solid base; with an image, the brush is drawn straight onto it.
					if (backImage == null) {
						using (Brush baseBrush = new SolidBrush(baseColor)) {
							gr.FillRectangle(baseBrush, borderRect);
							gr.FillRectangle(brush, borderRect);
						}
					} else
						gr.FillRectangle(brush, borderRect);
				}
				value.Info.SetActualImage(resultImage, true, true);
				brushTable.Add(skinElementName, value);
			}
			return new SkinElementInfo(value, bounds);
		}
		/// <summary>
		/// If UseReversedColorization is set, a matrix maps the element's base color to the
		/// requested color; otherwise the element is painted with the color. When color is
		/// Color.Empty it becomes the base color, so the reversed path maps the base color to
		/// itself.
		/// </summary>
		protected SkinElement PaintSkinElementCore(SkinElement coloredElement, Color color) {
			Color baseColor = coloredElement.Properties.GetColor(SchedulerSkins.PropBaseColor);
			if (color == Color.Empty)
				color = baseColor;
			if (coloredElement.Properties.GetBoolean("UseReversedColorization")) {
				System.Drawing.Imaging.ColorMatrix matrix = ImageColorizer.GetReplaceColorMatrix(baseColor, color);
				return SkinElementColorer.PaintElementWithColorMatrix(coloredElement, matrix);
			} else
				return SkinElementColorer.PaintElementWithColor(coloredElement, color);
		}
		protected internal bool IsDefaultBackColor(Color color) {
			// Color equality also compares known-color state, so a color built from the same ARGB
			// value as Window does not match here.
			return color == SystemColors.Window;
		}
		public void Reset() {
			// SkinElementBrushCache is not cleared here; brushed elements stay cached.
			AppointmentImagePaletteColorCache.Clear();
			AppointmentSkinElementNameCache.Clear();
			HeadersAndCellsSkinElementNameCache.Clear();
		}
	}
}
