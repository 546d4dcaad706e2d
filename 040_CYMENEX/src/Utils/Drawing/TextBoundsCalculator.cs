/*
 * Provides the base layer for measuring and painting elements. An ObjectPainter works on an
 * ObjectInfoArgs that carries a cache, bounds and a state. Its static helpers temporarily swap the
 * args' cache or Graphics, so any painter can run against another drawing surface and then get its
 * own back. StyleObjectInfoArgs adds a lazily created appearance and a back appearance that falls
 * back to it; StyleObjectPainter reads these when measuring text. DrawElementInfoBitmap measures
 * an element when it has no bounds and renders it into a transparent bitmap. OpacityProvider
 * builds GDI+ image attributes that scale alpha, and the glass helpers map a StringFormat onto
 * native text flags.
 */
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.Drawing {
	public class StyleObjectInfoArgs : ObjectInfoArgs {
		/// <summary>
		/// Each shorter constructor chains to the full one, defaulting to a null cache, empty
		/// bounds, Normal state and no appearances.
		/// </summary>
		public StyleObjectInfoArgs()
			: this(null) {
		}

		public StyleObjectInfoArgs(GraphicsCache cache)
			: this(cache, Rectangle.Empty, null, ObjectState.Normal) {
		}

		public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
			: this(cache, bounds, appearance, null, ObjectState.Normal) {
		}

		public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectState state)
			: this(cache, bounds, appearance, null, state) {
		}

		public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, AppearanceObject backAppearance, ObjectState state)
			: base(cache, bounds, state) {
			this.backAppearance = backAppearance;
			this.appearance = appearance;
		}

		AppearanceObject backAppearance;
		AppearanceObject appearance;
		bool isDrawOnGlass;

		public bool RightToLeft { get; set; }

		public void SetAppearance(AppearanceObject appearance) { this.appearance = appearance; }

		/// <summary>
		/// Copies the raw fields rather than the lazily filled properties, so a null source
		/// appearance stays null here until first read. When the source is not a
		/// StyleObjectInfoArgs, only the base fields are taken.
		/// </summary>
		public override void Assign(ObjectInfoArgs info) {
			base.Assign(info);
			StyleObjectInfoArgs styleInfo = info as StyleObjectInfoArgs;
			if(styleInfo == null) return;
			this.appearance = styleInfo.appearance;
			this.backAppearance = styleInfo.backAppearance;
			this.isDrawOnGlass = styleInfo.isDrawOnGlass;
		}

		public virtual AppearanceObject Appearance {
			get {
				// Created on first read as a clone of the shared empty appearance, so changes to
				// it never reach that shared instance.
				if(this.appearance == null) appearance = CreateEmptyAppearance();
				return appearance;
			}
		}
		protected virtual AppearanceObject CreateEmptyAppearance() {
			return (AppearanceObject)AppearanceObject.EmptyAppearance.Clone();
		}
		public virtual AppearanceObject BackAppearance {
			get {
				// The fallback is stored, not recomputed. After the first read, a later
				// SetAppearance call does not change BackAppearance unless the setter is used.
				if(backAppearance == null) backAppearance = Appearance;
				return backAppearance;
			}
			set { backAppearance = value; }
		}
		public bool IsDrawOnGlass {
			get { return isDrawOnGlass; }
			set {
				isDrawOnGlass = value;
			}
		}
	}

	/// <summary>
	/// All state is static and shared by every caller. The default attributes use an opacity of 1,
	/// and one extra instance is kept for the most recently requested opacity.
	/// </summary>
	public class OpacityProvider {
		static float fOpacity;
		static System.Drawing.Imaging.ImageAttributes imageAttributes;
		static System.Drawing.Imaging.ImageAttributes defaultImageAttributes;
		static OpacityProvider() {
			defaultImageAttributes = GetImageAttributes(1);
		}
		static System.Drawing.Imaging.ImageAttributes GetImageAttributes(float opacity) {
			new System.Drawing.Imaging.ImageAttributes();
			fOpacity = opacity;
			// This is an identity color matrix except for the alpha row: alpha is multiplied by
			// the opacity while RGB passes through unchanged. For example, 0.5 halves each pixel's
			// alpha.
			float[][] matrixItems = {new float[]{1F,  0,  0,  0, 0},
										new float[]{0,  1,  0,  0, 0},
										new float[]{0,  0,  1,  0, 0},
										new float[]{0,  0,  0, fOpacity, 0},
										new float[]{0,  0,  0,  0, 1}};
			System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrixItems);
			System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
			imageAttributes.ClearColorKey();
			imageAttributes.SetColorMatrix(colorMatrix);
			return imageAttributes;
		}
		public static System.Drawing.Imaging.ImageAttributes GetAttributes(float opacity) {
			// Only the last value is cached. GetAttributes(0.5) twice returns the same object,
			// while a following GetAttributes(0.3) builds and keeps a new one. The null check
			// forces a build on first use, because the static constructor already set fOpacity to
			// 1.
			if(opacity != fOpacity || imageAttributes == null) {
				imageAttributes = GetImageAttributes(opacity);
			}
			return imageAttributes;
		}
		public static System.Drawing.Imaging.ImageAttributes DefaultAttributes { get { return defaultImageAttributes; } }
	}
	public class ObjectPainter {
		public static readonly ObjectPainter Empty = new EmptyObjectPainter();
		static AppearanceDefault objectDefAppearance =
								new AppearanceDefault(System.Drawing.SystemColors.ControlText,
														System.Drawing.SystemColors.Control,
														System.Drawing.SystemColors.Control);
		public virtual AppearanceDefault DefaultAppearance { get { return objectDefAppearance; } }
		/// <summary>
		/// Borrows the shared default graphics at the args' DPI just long enough to measure. The
		/// finally block releases it even when measuring throws.
		/// </summary>
		Rectangle CalcDefaultMinBounds(ObjectInfoArgs info) {
			GraphicsInfo.Default.AddGraphics(null, info.Cache?.ScaleDPI);
			try {
				return CalcObjectMinBounds(GraphicsInfo.Default.Cache, this, info);
			} finally {
				GraphicsInfo.Default.ReleaseGraphics();
			}
		}
		/// <summary>
		/// Renders with a temporary state; the finally block restores the caller's state even if
		/// drawing fails.
		/// </summary>
		public Bitmap DrawElementIntoBitmap(ObjectInfoArgs info, ObjectState state) {
			ObjectState currentState = info.State;
			try {
				info.State = state;
				return DrawElementInfoBitmap(info);
			} finally {
				info.State = currentState;
			}
		}
		public Bitmap DrawElementInfoBitmap(ObjectInfoArgs info) {
			// When Bounds is empty the element is measured at its minimum size first; a zero or
			// negative width or height yields null instead of a bitmap.
			Rectangle bounds = info.Bounds == Rectangle.Empty ? CalcDefaultMinBounds(info) : info.Bounds;
			if(bounds.Width <= 0 || bounds.Height <= 0) return null;
			// The measured bounds are written back to info, so after this call info.Bounds is no
			// longer empty.
			info.Bounds = bounds;
			Bitmap bmp = new Bitmap(bounds.Width, bounds.Height);
			using(Graphics bg = Graphics.FromImage(bmp)) {
				bg.Clear(Color.Transparent);
				using(GraphicsCache bgCache = new GraphicsCache(bg, info.Cache?.ScaleDPI)) {
					CalcObjectBoundsCache(bgCache, this, info);
					// Shifts drawing so the element's top-left lands at the bitmap origin. For
					// example, bounds (10,20,30,16) give a 30x16 bitmap, and drawing is translated
					// by (-10,-20).
					bg.TranslateTransform(-bounds.X, -bounds.Y);
					DrawObject(bgCache, this, info);
				}
				bg.Dispose();
			}
			return bmp;
		}
		public static void DrawTextOnGlass(Graphics g, AppearanceObject obj, string text, Rectangle bounds) {
			DrawTextOnGlass(g, obj, text, bounds, null);
		}

		/// <summary>
		/// A null format yields no flags at all, not even SingleLine. Otherwise SingleLine is
		/// combined with mapped alignments: Far maps to Right or Bottom, and HotkeyPrefix.Show adds
		/// nothing. For example, Center, Center and Hide give SingleLine, HorizontalCenter,
		/// VerticalCenter and HidePrefix.
		/// </summary>
		static System.Windows.Forms.TextFormatFlags GetTextFormatFlags(System.Drawing.StringFormat sf) {
			System.Windows.Forms.TextFormatFlags formatFlags = System.Windows.Forms.TextFormatFlags.SingleLine;
			if(sf == null) {
				formatFlags = 0;
				return formatFlags;
			}
			if(sf.Alignment == System.Drawing.StringAlignment.Center) formatFlags |= System.Windows.Forms.TextFormatFlags.HorizontalCenter;
			else
				if(sf.Alignment == System.Drawing.StringAlignment.Near) formatFlags |= System.Windows.Forms.TextFormatFlags.Left;
			else formatFlags |= System.Windows.Forms.TextFormatFlags.Right;
			if(sf.LineAlignment == System.Drawing.StringAlignment.Near) formatFlags |= System.Windows.Forms.TextFormatFlags.Top;
			else
				if(sf.LineAlignment == System.Drawing.StringAlignment.Center) formatFlags |= System.Windows.Forms.TextFormatFlags.VerticalCenter;
			else formatFlags |= System.Windows.Forms.TextFormatFlags.Bottom;
			if(sf.HotkeyPrefix == System.Drawing.Text.HotkeyPrefix.Hide) formatFlags |= System.Windows.Forms.TextFormatFlags.HidePrefix;
			else
				if(sf.HotkeyPrefix == System.Drawing.Text.HotkeyPrefix.None) formatFlags |= System.Windows.Forms.TextFormatFlags.NoPrefix;
			return formatFlags;
		}

		public static Size CalcTextSizeOnGlass(Graphics g, Font font, string text, Rectangle bounds, System.Drawing.StringFormat sf) {
			return Helpers.NativeVista.CalcTextSizeOnGlass(g, text, font, bounds, GetTextFormatFlags(sf));
		}
		public static void DrawTextOnGlass(Graphics g, Font font, string text, Rectangle bounds, System.Drawing.StringFormat sf, Color foreColor) {
			Helpers.NativeVista.DrawTextOnGlass(g, text, font, bounds, foreColor, GetTextFormatFlags(sf));
		}
		/// <summary>
		/// Takes font and fore color from the appearance, so obj must not be null.
		/// </summary>
		public static void DrawTextOnGlass(Graphics g, AppearanceObject obj, string text, Rectangle bounds, System.Drawing.StringFormat sf) {
			DrawTextOnGlass(g, obj.Font, text, bounds, sf, obj.ForeColor);
		}
		/// <summary>
		/// Points the args at the given cache only for the duration of the painter call. The
		/// original cache is restored in finally, so the args keep their own cache afterwards.
		/// </summary>
		public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) {
			if(painter == null || e == null) return;
			GraphicsCache saveCache = e.Cache;
			e.Cache = cache;
			try {
				painter.DrawObject(e);
			} finally {
				e.Cache = saveCache;
			}
		}
		/// <summary>
		/// Like the overloads below, swaps e.Cache or e.Graphics around a single painter call and
		/// puts the previous value back once the painter returns.
		/// </summary>
		public static System.Drawing.Rectangle CalcObjectMinBounds(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) {
			GraphicsCache saveCache = e.Cache;
			e.Cache = cache;
			System.Drawing.Rectangle r = painter.CalcObjectMinBounds(e);
			e.Cache = saveCache;
			return r;
		}
		public static System.Drawing.Rectangle GetObjectClientRectangle(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) {
			GraphicsCache saveCache = e.Cache;
			e.Cache = cache;
			System.Drawing.Rectangle r = painter.GetObjectClientRectangle(e);
			e.Cache = saveCache;
			return r;
		}


		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Drawing.Rectangle GetObjectClientRectangle(System.Drawing.Graphics graphics, ObjectPainter painter, ObjectInfoArgs e) {
			System.Drawing.Graphics saveCache = e.Graphics;
			e.Graphics = graphics;
			System.Drawing.Rectangle r = painter.GetObjectClientRectangle(e);
			e.Graphics = saveCache;
			return r;
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Drawing.Rectangle CalcBoundsByClientRectangle(System.Drawing.Graphics graphics, ObjectPainter painter, ObjectInfoArgs e, System.Drawing.Rectangle client) {
			System.Drawing.Graphics saveCache = e.Graphics;
			e.Graphics = graphics;
			System.Drawing.Rectangle r = painter.CalcBoundsByClientRectangle(e, client);
			e.Graphics = saveCache;
			return r;
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Drawing.Rectangle CalcObjectBounds(System.Drawing.Graphics graphics, ObjectPainter painter, ObjectInfoArgs e) {
			System.Drawing.Graphics saveCache = e.Graphics;
			e.Graphics = graphics;
			System.Drawing.Rectangle r = painter.CalcObjectBounds(e);
			e.Graphics = saveCache;
			return r;
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Drawing.Rectangle CalcObjectMinBounds(System.Drawing.Graphics graphics, ObjectPainter painter, ObjectInfoArgs e) {
			System.Drawing.Graphics saveCache = e.Graphics;
			e.Graphics = graphics;
			System.Drawing.Rectangle r = painter.CalcObjectMinBounds(e);
			e.Graphics = saveCache;
			return r;
		}
		public static System.Drawing.Rectangle CalcBoundsByClientRectangle(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e, System.Drawing.Rectangle client) {
			GraphicsCache saveCache = e.Cache;
			e.Cache = cache;
			System.Drawing.Rectangle r = painter.CalcBoundsByClientRectangle(e, client);
			e.Cache = saveCache;
			return r;
		}
		public static System.Drawing.Rectangle CalcObjectBoundsCache(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) {
			GraphicsCache saveCache = e.Cache;
			e.Cache = cache;
			System.Drawing.Rectangle r = painter.CalcObjectBounds(e);
			e.Cache = saveCache;
			return r;
		}
		public virtual void DrawCaption(ObjectInfoArgs e, string caption, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle bounds, System.Drawing.StringFormat format) {
			e.Cache.DrawString(caption, font, brush, bounds, format);
		}
		/// <summary>
		/// These base implementations return the args' bounds for the client area and empty
		/// rectangles for the calculations. Derived painters override whichever ones they support.
		/// </summary>
		public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return e.Bounds; }
		public virtual Rectangle GetFocusRectangle(ObjectInfoArgs e) { return this.GetObjectClientRectangle(e); }
		public virtual Rectangle CalcObjectBounds(ObjectInfoArgs e) { return Rectangle.Empty; }
		/// <summary>
		/// Treats the args' current bounds as the client rectangle.
		/// </summary>
		public Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e) { return this.CalcBoundsByClientRectangle(e, e.Bounds); }
		public virtual Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) { return Rectangle.Empty; }
		public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e) { return Rectangle.Empty; }
		public virtual void DrawObject(ObjectInfoArgs e) { }
		protected virtual void StyleFillRectangle(GraphicsCache cache, AppearanceObject style, Rectangle bounds) {
			cache.Paint.FillRectangle(cache.Graphics, style.GetBackBrush(cache, bounds), bounds);
		}
		/// <summary>
		/// Fills with the given brush; the style argument is not used by this overload.
		/// </summary>
		protected virtual void StyleFillRectangle(GraphicsCache cache, AppearanceObject style, Brush brush, Rectangle bounds) {
			cache.Paint.FillRectangle(cache.Graphics, brush, bounds);
		}
		protected virtual void StyleFillRectangle(GraphicsCache cache, AppearanceObject style, Color brushColor, Rectangle bounds) {
			// Obtains the solid brush from the cache rather than creating one.
			cache.Paint.FillRectangle(cache.Graphics, cache.GetSolidBrush(brushColor), bounds);
		}
	}
	public class StyleObjectPainter : ObjectPainter {
		/// <summary>
		/// Requires e to implement IStateAppearanceProvider, which then picks the appearance for
		/// the state, or else to be a StyleObjectInfoArgs. Args that are neither fail on the null
		/// cast result.
		/// </summary>
		public virtual AppearanceObject GetStyle(ObjectInfoArgs e) {
			IStateAppearanceProvider stateApearance = e as IStateAppearanceProvider;
			if(stateApearance != null) return stateApearance.GetAppearance(e.State);
			StyleObjectInfoArgs styleArgs = e as StyleObjectInfoArgs;
			return styleArgs.Appearance;
		}
		protected System.Drawing.Size CalcTextSize(ObjectInfoArgs e, string text, int width) {
			System.Drawing.Size size = GetStyle(e).CalcTextSize(e.Cache, text, width).ToSize();
			// Adds a pixel in each direction to the measured size after it is converted to
			// integers by ToSize. For example, 40x13 becomes 41x14.
			size.Height++;
			size.Width++;
			return size;
		}
	}
	/// <summary>
	/// Echoes bounds back unchanged for every calculation, including the minimum bounds, and draws
	/// nothing.
	/// </summary>
	public class EmptyObjectPainter : ObjectPainter {
		public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return e.Bounds; }
		public override Rectangle CalcObjectBounds(ObjectInfoArgs e) { return e.Bounds; }
		public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) { return client; }
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) { return e.Bounds; }
	}
}
