/*
 * Adapts a GraphicsCache to the HTML rendering interface. Each clip, draw and text-measure request
 * goes either to the DirectX paint engine or to GDI with Uniscribe, depending on UseDirectXPaint.
 * On the GDI path, the constructor copies a scaling or rotating Graphics transform into the device
 * context's world transform, and dispose puts it back. Each GDI clip push saves state on a stack
 * that PopClip unwinds. Measuring returns per-character positions built from Uniscribe caret
 * offsets or DirectWrite hit-test metrics. DxHtmlShadow keeps one ShadowBitmap that is rebuilt on
 * every update.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.Internal;
using CYMENEX.Utils.Paint;
using CYMENEX.Utils.Svg;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.Drawing {
	using CYMENEX.Utils.DirectXPaint;
	public class GraphicsCacheDxHtmlWrapper : GraphicsCacheDxHtmlWrapperBase {
		/// <summary>
		/// Snapshot of the clip and PixelOffsetMode taken before a GDI clip push, so PopClip can
		/// undo exactly that push.
		/// </summary>
		class GdiClipState {
			IGraphicsClipState savedClipState;
			PixelOffsetMode savedPixelOffsetMode;
			GdiClipState() {
			}
			public static GdiClipState Get(GraphicsCacheDxHtmlWrapper cache) {
				return new GdiClipState() { savedClipState = cache.SaveClip(), savedPixelOffsetMode = cache.PixelOffsetMode };
			}
			/// <summary>
			/// The clip is rebuilt under the pixel offset mode it was saved with. The caller's
			/// current mode is then put back, so popping never changes PixelOffsetMode as seen from
			/// outside.
			/// </summary>
			public void Restore(GraphicsCacheDxHtmlWrapper cache) {
				PixelOffsetMode oldPixelOffsetMode = cache.PixelOffsetMode;
				cache.PixelOffsetMode = savedPixelOffsetMode;
				cache.RestoreClip(savedClipState);
				cache.PixelOffsetMode = oldPixelOffsetMode;
				savedClipState = null;
			}
		}
		UserLookAndFeel lookAndFeelCore;
		Stack<GdiClipState> gdiClipStates = new Stack<GdiClipState>();
		/// <summary>
		/// Keyed by color name only; opacity is applied afresh on every GetColor call.
		/// </summary>
		Dictionary<string, Color> colorCache = new Dictionary<string, Color>(30);
		/// <summary>
		/// These three fields hold device-context state captured by EnsureGdiTransform.
		/// RestoreGdiTransform writes them back only when worldTransformApplied is true.
		/// </summary>
		int savedGdiGraphicsMode;
		Point savedOffset;
		NativeMethods.XFORM savedGdiTransform;
		bool worldTransformApplied;
		public GraphicsCacheDxHtmlWrapper(GraphicsCache cache, ILookAndFeelProvider provider) : this(cache, provider.LookAndFeel) { }
		public GraphicsCacheDxHtmlWrapper(GraphicsCache cache, UserLookAndFeel lookAndFeel) : base(cache) {
			lookAndFeelCore = lookAndFeel;
			OnCreate();
		}
		/// <summary>
		/// The world transform is only needed on the GDI path, because Uniscribe draws straight
		/// onto the HDC.
		/// </summary>
		void OnCreate() {
			if(!UseDirectXPaint)
				EnsureGdiTransform();
		}
		protected override void OnDispose() {
			if(!UseDirectXPaint)
				RestoreGdiTransform();
			lookAndFeelCore = null;
		}
		public override SmoothingMode SmoothingMode { 
			get { return GraphicsCache.SmoothingMode; }
			set { GraphicsCache.SmoothingMode = value;  } 
		}
		public override PixelOffsetMode PixelOffsetMode { 
			get { return GraphicsCache.PixelOffsetMode; }
			set { GraphicsCache.PixelOffsetMode = value;  }
		}
		public GraphicsCache GraphicsCache { get { return base.GraphicsCache as GraphicsCache; } }
		internal XPaint Paint { get { return GraphicsCache.Paint; } }
		/// <summary>
		/// If the paint is not a DirectXPaint, the GDI branch runs even in DirectX mode. Every GDI
		/// push adds one stack entry that PopClip removes, so pushes and pops must be paired.
		/// </summary>
		public override void PushClip(IDxGraphicsPath path, RectangleF bounds) {
			if(UseDirectXPaint) {
				DirectXPaint directXPaint = Paint as DirectXPaint;
				if(directXPaint != null) {
					directXPaint.PushPathClip(path as DirectXPath, bounds, true);
					return;
				}
			}
			gdiClipStates.Push(GdiClipState.Get(this));
			// The path is intersected with the managed clip, then copied into the native DC so
			// text drawn through the HDC by the Uniscribe methods is limited to the same area.
			Paint.SetPathClip(GraphicsCache.Graphics, path.Path, CombineMode.Intersect);
			SetNativeClip();
		}
		public override void PushClip(RectangleF rect) {
			// The temporary path only lives for the push; the clip keeps its own state afterwards.
			using(IDxGraphicsPath path = CreateDxPath()) {
				path.AddRectangle(rect);
				PushClip(path, rect);
			}
		}
		public override void PopClip() {
			if(UseDirectXPaint) {
				DirectXPaint directXPaint = Paint as DirectXPaint;
				if(directXPaint != null) {
					directXPaint.PopPathClip();
					return;
				}
			}
			// A pop with nothing saved is ignored rather than throwing.
			if(gdiClipStates.Count > 0)
				gdiClipStates.Pop().Restore(this);
		}
		/// <summary>
		/// Converts the current managed clip to an HRGN and selects it into the HDC. A zero handle
		/// selects nothing. The HDC, the region handle and the Region copy are all released in the
		/// finally block.
		/// </summary>
		void SetNativeClip() {
			Region clip = null; ;
			IntPtr hrgn = IntPtr.Zero;
			if(Graphics != null) {
				clip = Graphics.Clip;
			}
			if(clip != null) {
				hrgn = clip.GetHrgn(Graphics);
			}
			IntPtr hdc = Graphics.GetHdc();
			try {
				if(hrgn != IntPtr.Zero) {
					NativeMethods.SelectClipRgn(hdc, hrgn);
				}
			}
			finally {
				Graphics.ReleaseHdc(hdc);
				if(clip != null) {
					if(hrgn != IntPtr.Zero) {
						clip.ReleaseHrgn(hrgn);
					}
					clip.Dispose();
				}
			}
		}
		/// <summary>
		/// All GetFont overloads resolve through the shared font cache. A size of 0 means keep the
		/// source font's size, so GetFont(f, 0, FontStyle.Bold) on a 9pt font yields bold 9pt.
		/// </summary>
		public override Font GetFont(Font font, float size, FontStyle style) {
			return GetFont(font, font.FontFamily.Name, size, style, font.Unit);
		}
		public override Font GetFont(Font font, float size, FontStyle style, GraphicsUnit unit) {
			return GetFont(font, font.FontFamily.Name, size, style, unit);
		}
		public override Font GetFont(Font font, string fontName, float size, FontStyle style, GraphicsUnit unit) {
			if(size == 0)
				size = font.Size;
			return GraphicsCache.Cache.GetFont(font, fontName, size, style, unit);
		}
		public override Font GetFont(Font font, string fontName, float size, FontStyle style) {
			if(size == 0)
				size = font.Size;
			return GraphicsCache.Cache.GetFont(font, fontName, size, style);
		}
		public override IDxGraphicsPath CreateDxPath() {
			return Paint.CreateDxPath();
		}
		public override IDxGraphicsPath CreateDxPath(PointF[] points, byte[] types, FillMode fillMode = FillMode.Alternate) {
			return Paint.CreateDxPath(points, types, fillMode);
		}
		public override IDxMatrix CreateDxMatrix() {
			return Paint.CreateDxMatrix();
		}
		public override IDxHtmlShadow CreateShadow() {
			return new DxHtmlShadow();
		}
		public override void FillPath(Brush brush, IDxGraphicsPath path) {
			GraphicsCache.FillPath(brush, path);
		}
		public override void DrawPath(Pen pen, IDxGraphicsPath path) {
			GraphicsCache.DrawPath(pen, path);
		}
		/// <summary>
		/// The name is prefixed with "@" and resolved against the look and feel's skin once, then
		/// cached. Opacity replaces the alpha channel: 0.5 gives (int)127.5 = 127. Values outside
		/// 0..1 make an alpha outside 0–255, which Color.FromArgb rejects.
		/// </summary>
		public override Color GetColor(string colorName, float opacity) {
			Color color;
			if(!colorCache.TryGetValue(colorName, out color)) {
				color = DXSkinColorHelper.GetDXSkinColor(ColorCreator.Create("@" + colorName), lookAndFeelCore);
				colorCache.Add(colorName, color);
			}
			if(opacity == 1)
				return color;
			return Color.FromArgb((int)(opacity * 255), color);
		}
		public override ISvgPaletteProvider GetSvgPalette() {
			return SvgPaletteHelper.GetSvgPalette(lookAndFeelCore, ObjectState.Normal);
		}
		public override Image GetImage(object image, Size size) {
			return GetImage(image, size, null);
		}
		/// <summary>
		/// SVG images are rendered to a bitmap at the requested size. When no palette is given, the
		/// look and feel's normal-state palette is used. Any other non-null object is cast to
		/// Image.
		/// </summary>
		public override Image GetImage(object image, Size size, ISvgPaletteProvider svgPalette) {
			if(image == null)
				return null;
			if(image is SvgImage) {
				if (svgPalette == null)
					svgPalette = GetSvgPalette();
				return SvgBitmap.Create((SvgImage)image).Render(size, svgPalette, DefaultBoolean.True, DefaultBoolean.Default);
			}
			return (Image)image;
		}
		/// <summary>
		/// Any object that is not an Image is treated as SvgImage. Its size is rounded half up
		/// (15.6 x 16.4 becomes 16 x 16) and then DPI-scaled.
		/// </summary>
		public override Size GetImageSize(object image) {
			if(image is Image)
				return ((Image)image).Size;
			SvgImage svgImage = (SvgImage)image;
			Size svgSize = new Size((int)(svgImage.Width + 0.5), (int)(svgImage.Height + 0.5));
			return GraphicsCache.ScaleDPI.ScaleSize(svgSize);
		}
		public override void DrawImage(Image image, Rectangle bounds, ColorMatrix matrix) {
			// The source rectangle is always the whole image.
			GraphicsCache.DrawImage(image, bounds, new Rectangle(Point.Empty, image.Size), matrix);
		}
		/// <summary>
		/// Fills the path area with the image, masked by the path, through DirectXPaint or the GDI
		/// image helper.
		/// </summary>
		public override void FillPath(IDxGraphicsPath path, Image image, Rectangle imageTargetBounds, ColorMatrix colorMatrix) {
			if(UseDirectXPaint) {
				DirectXPaint directXPaint = Paint as DirectXPaint;
				if(directXPaint != null) {
					directXPaint.FillPath(image, path, imageTargetBounds, colorMatrix);
					return;
				}
			}
			DxHtmlImageHelper.DrawMaskedImage(Graphics, path.Path, image, imageTargetBounds, colorMatrix);
		}
		public override DxHtmlMeasuredString MeasureString(string text, Font font, bool isRtl) {
			// Empty or null text gives an empty measurement without touching any device context.
			if(string.IsNullOrEmpty(text))
				return new DxHtmlMeasuredString();
			if(UseDirectXPaint)
				return MeasureStringDirectX(text, font, isRtl, null);
			else
				return MeasureStringUniscribe(text, font, isRtl, null);
		}
		public override DxHtmlMeasuredString MeasureString<T>(string text, Font font, bool isRtl, out T textMetadata) {
			if(string.IsNullOrEmpty(text)) {
				textMetadata = default(T);
				return new DxHtmlMeasuredString();
			}
			DxHtmlMeasuredString measuredString;
			// A fresh metadata instance is filled by the analyzer during measuring and returned
			// through the out parameter.
			T metadata = Activator.CreateInstance<T>();
			if(UseDirectXPaint)
				measuredString = MeasureStringDirectX(text, font, isRtl, metadata);
			else
				measuredString = MeasureStringUniscribe(text, font, isRtl, metadata);
			textMetadata = metadata;
			return measuredString;
		}
		[SecuritySafeCritical]
		public override void DrawString(string text, Font font, Color foreColor, Rectangle bounds, bool isRtl, int tabWidth = -1) {
			// tabWidth is only applied on the DirectX branch, where it is set on the paint for
			// this call and restored afterwards.
			if(UseDirectXPaint) {
				DirectXPaint paint = Paint as DirectXPaint;
				int oldTabStop = 0;
				if(paint != null) {
					oldTabStop = paint.TabWidth;
					paint.TabWidth = tabWidth;
				}
				// NoWrap keeps the text on one line. MeasureTrailingSpaces keeps trailing spaces
				// in the layout, matching how MeasureString counts them.
				StringFormatFlags sfFlags = StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
				if(isRtl) {
					sfFlags |= StringFormatFlags.DirectionRightToLeft;
				}
				StringFormatInfo sf = new StringFormatInfo(sfFlags);
				GraphicsCache.DrawString(text, font, foreColor, bounds, sf);
				if(paint != null)
					paint.TabWidth = oldTabStop;
			}
			else {
				// On the GDI branch the text is analysed and drawn on the same HDC. The descriptor
				// is freed before the HDC is released, even if analysis or drawing throws.
				bounds.Offset(Offset);
				IntPtr hdc = Graphics.GetHdc();
				IntPtr descriptor = IntPtr.Zero;
				try {
					descriptor = AnalyseStringByUniscribe(hdc, text, font, isRtl);
					DrawUniscribeString(hdc, descriptor, font, foreColor, bounds);
				}
				finally {
					ReleaseUniscribeString(descriptor);
					Graphics.ReleaseHdc(hdc);
				}
			}
		}
		public override SizeF ScaleFactor {
			get { return GraphicsCache.ScaleDPI.ScaleFactor; }
		}
		#region Uniscribe
		/// <summary>
		/// The font is selected into the DC only for the analysis, and the previous object is put
		/// back in finally. The caller owns the returned descriptor and must free it with
		/// ReleaseUniscribeString.
		/// </summary>
		[SecuritySafeCritical]
		protected internal IntPtr AnalyseStringByUniscribe(IntPtr hDC, string text, Font font, bool isRtl) {
			IntPtr previousGdiObj = IntPtr.Zero;
			try {
				IntPtr hFont = GetGdiFontHandle(font);
				previousGdiObj = NativeMethods.SelectObject(hDC, hFont);
				return AnalyseStringByUniscribe(hDC, text, isRtl);
			}
			finally {
				NativeMethods.SelectObject(hDC, previousGdiObj);
			}
		}
		/// <summary>
		/// Assumes the right font is already selected into hDC; every analysis path funnels through
		/// here.
		/// </summary>
		IntPtr AnalyseStringByUniscribe(IntPtr hDC, string text, bool isRtl) {
			return UniscribeString.ScriptStringAnalyse(hDC, text, isRtl, -1, 4);
		}
		/// <summary>
		/// Gets and releases its own HDC around the font-selecting overload.
		/// </summary>
		[SecuritySafeCritical]
		protected internal IntPtr AnalyseStringByUniscribe(string text, Font font, bool isRtl) {
			IntPtr hdc = Graphics.GetHdc();
			try {
				return AnalyseStringByUniscribe(hdc, text, font, isRtl);
			}
			finally {
				Graphics.ReleaseHdc(hdc);
			}
		}
		[SecuritySafeCritical]
		protected internal void DrawUniscribeString(IntPtr uniscribeStrDescriptor, Font font, Color foreColor, Rectangle bounds) {
			IntPtr hdc = Graphics.GetHdc();
			try {
				DrawUniscribeString(hdc, uniscribeStrDescriptor, font, foreColor, bounds);
			}
			finally {
				Graphics.ReleaseHdc(hdc);
			}
		}
		/// <summary>
		/// Draws with a transparent background in the given color. The descriptor's first character
		/// goes at the bounds origin, and bounds also serve as the clip rectangle. The previous GDI
		/// object is reselected in finally.
		/// </summary>
		[SecuritySafeCritical]
		protected internal void DrawUniscribeString(IntPtr hDC, IntPtr uniscribeStrDescriptor, Font font, Color foreColor, Rectangle bounds) {
			IntPtr oldGdiObj = IntPtr.Zero;
			try {
				int skipFirstChars = 0;
				int TRANSPARENT = 1;
				NativeMethods.SetBkMode(hDC, TRANSPARENT);
				IntPtr hFont = GetGdiFontHandle(font);
				oldGdiObj = NativeMethods.SelectObject(hDC, hFont);
				UniscribeString.SetTextColor(hDC, ColorTranslator.ToWin32(foreColor));
				NativeMethods.RECT rect = new NativeMethods.RECT(bounds);
				UniscribeString.ScriptStringOut(uniscribeStrDescriptor, bounds.X, bounds.Y, skipFirstChars, ref rect, 0, 0, false);
			}
			finally {
				NativeMethods.SelectObject(hDC, oldGdiObj);
			}
		}
		/// <summary>
		/// Returns Size.Empty when Uniscribe provides no size pointer; otherwise the Size is copied
		/// out of native memory.
		/// </summary>
		[SecuritySafeCritical]
		protected internal Size GetUniscribeStringSize(IntPtr uniscribeStrDescriptor, Font font) {
			IntPtr hdc = Graphics.GetHdc();
			IntPtr previousGdiObj = IntPtr.Zero;
			try {
				IntPtr hFont = GetGdiFontHandle(font);
				previousGdiObj = NativeMethods.SelectObject(hdc, hFont);
				IntPtr pSize = UniscribeString.ScriptString_pSize(uniscribeStrDescriptor);
				if(IntPtr.Zero == pSize) {
					return Size.Empty;
				}
				return Marshal.PtrToStructure<Size>(pSize);
			}
			finally {
				NativeMethods.SelectObject(hdc, previousGdiObj);
				Graphics.ReleaseHdc(hdc);
			}
		}
		/// <summary>
		/// Returns the x offset of the leading or trailing edge of character cp within the analysed
		/// string.
		/// </summary>
		[SecuritySafeCritical]
		protected internal int UniscribeStringCPtoX(IntPtr uniscribeStrDescriptor, Font font, int cp, bool trailingEdge) {
			IntPtr hdc = Graphics.GetHdc();
			IntPtr previousGdiObj = IntPtr.Zero;
			try {
				IntPtr hFont = GetGdiFontHandle(font);
				previousGdiObj = NativeMethods.SelectObject(hdc, hFont);
				int piX; UniscribeString.ScriptStringCPtoX(uniscribeStrDescriptor, cp, trailingEdge, out piX);
				return piX;
			}
			finally {
				NativeMethods.SelectObject(hdc, previousGdiObj);
				Graphics.ReleaseHdc(hdc);
			}
		}
		[SecuritySafeCritical]
		protected internal void ReleaseUniscribeString(IntPtr uniscribeStrDescriptor) {
			if(uniscribeStrDescriptor != IntPtr.Zero) {
				UniscribeString.ScriptStringFree(ref uniscribeStrDescriptor);
			}
		}
		/// <summary>
		/// Fonts XPaint cannot scale use the default DPI provider's factor instead of DeviceDpi, so
		/// a factor of 1.5 gives 144. The handle comes from the shared UniscribeFontCache and is
		/// not freed here.
		/// </summary>
		internal IntPtr GetGdiFontHandle(Font font) {
			int dpi = DeviceDpi;
			if(!XPaint.CanScaleFont(font))
				dpi = (int)(CYMENEX.Skins.DpiProvider.Default.DpiScaleFactor * 96);
			return UniscribeFontCache.Default.GetGdiFontHandle(font, dpi, false);
		}
		[SecuritySafeCritical]
		DxHtmlMeasuredString MeasureStringUniscribe(string text, Font font, bool isRtl, IDxHtmlTextMetadata textMetadata) {
			const int _maxSequenceLength = 43679;
			IntPtr graphicsHDC = Graphics.GetHdc();
			IntPtr previousGdiObj = IntPtr.Zero;
			try {
				IntPtr hFont = GetGdiFontHandle(font);
				previousGdiObj = NativeMethods.SelectObject(graphicsHDC, hFont);
				int sequenceCount = text.Length / _maxSequenceLength;
				if(text.Length % _maxSequenceLength > 0)
					sequenceCount++;
				int restTextLength = text.Length, sequenceStartIndex = 0, textCharIndex = 0;
				DxHtmlStringInfo[] sequenceStringInfos = new DxHtmlStringInfo[sequenceCount];
				int sequenceCX = 0, resultCX = 0, resultCY = 0;
				// Measured once, with the font selected, and shared by every chunk.
				int tabStop = GetTabStopWidthCore(graphicsHDC, isRtl);
				IDxHtmlTextAnalyzer analyzer = textMetadata != null ? textMetadata.BeginAnalyze(text) : null;
				for(int sequenceIndex = 0; sequenceIndex < sequenceCount; sequenceIndex++) {
					string sequenceText = text;
					int sequenceLength = text.Length;
					if(sequenceCount > 1) {
						sequenceLength = sequenceIndex == sequenceCount - 1 ? restTextLength : _maxSequenceLength;
						sequenceText = text.Substring(sequenceStartIndex, sequenceLength);
					}
					DxHtmlCharInfo[] charInfos = new DxHtmlCharInfo[sequenceLength];
					IntPtr uniscribeStrDescriptor = AnalyseStringByUniscribe(graphicsHDC, sequenceText, isRtl);
					for(int i = 0; i < sequenceLength; i++) {
						// A character's width is its trailing edge minus its leading edge,
						// relative to the chunk. textCharIndex keeps counting across chunks so
						// surrogate checks and the analyzer see positions in the whole text.
						int charStart; UniscribeString.ScriptStringCPtoX(uniscribeStrDescriptor, i, false, out charStart);
						int charEnd; UniscribeString.ScriptStringCPtoX(uniscribeStrDescriptor, i, true, out charEnd);
						bool isSurrogate = UtfHelper.GetIsSurrogate(text, textCharIndex, out bool isHighSurrogate);
						bool continueSequence = false;
						bool endSequence = false;
						DxHtmlCharInfo charInfo;
						// Both halves of a surrogate pair get sequence length 2. The one flagged
						// high gets zero width and index 1 and ends the analyzer's sequence; the
						// other keeps the measured width.
						if(isSurrogate) {
							charInfo = new DxHtmlCharInfo(isHighSurrogate ? 0 : charEnd - charStart, charStart);
							charInfo.SetSequenceLength(2);
							charInfo.SetIndexInSequence(isHighSurrogate ? 1 : 0);
							continueSequence = !isHighSurrogate;
							endSequence = isHighSurrogate;
						}
						else {
							charInfo = new DxHtmlCharInfo(charEnd - charStart, charStart);
						}
						charInfos[i] = charInfo;
						// Ends up as the trailing edge of the chunk's last character, which is the
						// chunk width.
						sequenceCX = charEnd;
						analyzer?.Analyze(text[textCharIndex], textCharIndex, continueSequence, endSequence);
						textCharIndex++;
					}
					IntPtr pSize = UniscribeString.ScriptString_pSize(uniscribeStrDescriptor);
					int sequenceCY = System.IntPtr.Zero == pSize ? 0 : Marshal.PtrToStructure<Size>(pSize).Height;
					DxHtmlStringInfo sequenceStringInfo = new DxHtmlStringInfo(sequenceText, new Size(sequenceCX, sequenceCY), charInfos, tabStop, true);
					ReleaseUniscribeString(uniscribeStrDescriptor);
					sequenceStringInfos[sequenceIndex] = sequenceStringInfo;
					// Chunk widths add up along the line, while the height is the tallest chunk.
					resultCX += sequenceStringInfo.Size.Width;
					resultCY = Math.Max(sequenceStringInfo.Size.Height, resultCY);
					restTextLength -= _maxSequenceLength;
					sequenceStartIndex += _maxSequenceLength;
				}
				analyzer?.Dispose();
				return new DxHtmlMeasuredString(text, new Size(resultCX, resultCY), sequenceStringInfos);
			}
			finally {
				NativeMethods.SelectObject(graphicsHDC, previousGdiObj);
				Graphics.ReleaseHdc(graphicsHDC);
			}
		}
		/// <summary>
		/// Only reached in DirectX mode. The paint's tab width is set to the GDI-measured tab stop
		/// while metrics are taken and restored in finally. The text is non-empty because both
		/// MeasureString overloads return early on empty input.
		/// </summary>
		DxHtmlMeasuredString MeasureStringDirectX(string text, Font font, bool isRtl, IDxHtmlTextMetadata textMetadata) {
			StringFormat sFormat = new StringFormat();
			sFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			StringFormatInfo sf = new StringFormatInfo(sFormat);
			DirectXPaint directXPaint = GraphicsCache.Paint as DirectXPaint;
			int oldTabStop = directXPaint.TabWidth;
			int tabStop = GetTabStopWidth(font, isRtl);
			DWRITE_HIT_TEST_METRICS[] chMetrics;
			try {
				directXPaint.TabWidth = tabStop;
				// The metrics are taken inside a SafeForcedXPaintDpiChange scope created from the
				// GraphicsCache.
				using(SafeForcedXPaintDpiChange.Create(GraphicsCache))
					chMetrics = directXPaint.GetCharsMetrics(text, directXPaint.ScaleFont(font), sf);
				DxHtmlStringInfo[] stringInfos = new DxHtmlStringInfo[1];
				DxHtmlCharInfo[] charInfos = new DxHtmlCharInfo[chMetrics.Length];
				// Height starts at the font's default text height and only grows for taller
				// multi-character clusters.
				int cy = GraphicsCache.CalcDefaultTextSize(font).Height;
				IDxHtmlTextAnalyzer analyzer = textMetadata != null ? textMetadata.BeginAnalyze(text) : null;
				try {
					UtfElementType currentElementType = UtfElementType.Other;
					int sequenceStartIndex = -1;
					for(int index = 0; index < chMetrics.Length; index++) {
						DWRITE_HIT_TEST_METRICS metric = chMetrics[index];
						int charCX = (int)(metric.width + 0.5f);
						int charX = (int)(metric.left + 0.5f);
						// An open sequence is closed when the next metric arrives, unless the last
						// element was a zero-width joiner. Joined clusters therefore build up into
						// one sequence whose lengths are set together.
						if(sequenceStartIndex >= 0 && currentElementType != UtfElementType.ZeroWidthJoiner) {
							UtfHelper.SetSequenceLengths(charInfos, sequenceStartIndex, index - sequenceStartIndex);
							sequenceStartIndex = -1;
						}
						// A metric covering several characters is handed to
						// MeasureUnicodeSequence, which fills those slots. The index then skips
						// the rest of the cluster.
						if(metric.length > 1) {
							if(sequenceStartIndex < 0)
								sequenceStartIndex = index;
							cy = Math.Max(cy, (int)(metric.height + 0.5f));
							int sequenceLength = (int)metric.length;
							UtfHelper.MeasureUnicodeSequence(text, index, sequenceLength, sequenceStartIndex, charX, charCX, ref currentElementType, analyzer, charInfos);
							index += (sequenceLength - 1);
						}
						else {
							charInfos[index] = new DxHtmlCharInfo(charCX, charX);
							analyzer?.Analyze(text[index], index, false, false);
							currentElementType = UtfElementType.Other;
						}
					}
					// Closes a sequence still open at the end of the text.
					if(sequenceStartIndex >= 0)
						UtfHelper.SetSequenceLengths(charInfos, sequenceStartIndex, charInfos.Length - sequenceStartIndex);
				}
				finally {
					analyzer?.Dispose();
				}
				// The width runs from the first character's left edge to the last one's right
				// edge, rounded. For left 0.3 and a last character at 50.2 wide 6.1, the width is
				// 56.3 - 0.3 + 0.5, truncated to 56.
				float firstCharX = chMetrics[0].left;
				DWRITE_HIT_TEST_METRICS lastCharMetric = chMetrics[chMetrics.Length - 1];
				float lastCharRight = lastCharMetric.left + lastCharMetric.width;
				var stringSize = new Size((int)(lastCharRight - firstCharX + 0.5f), cy);
				stringInfos[0] = new DxHtmlStringInfo(text, stringSize, charInfos, directXPaint.TabWidth, false);
				sf = null;
				chMetrics = null;
				if(sFormat != null) {
					sFormat.Dispose();
					sFormat = null;
				}
				return new DxHtmlMeasuredString(text, stringSize, stringInfos);
			}
			finally {
				directXPaint.TabWidth = oldTabStop;
			}
		}
		/// <summary>
		/// Uses the Graphics HDC, or else the owner window's DC when no Graphics exists. If neither
		/// is available it returns 10. In finally the DC is given back through whichever of the two
		/// calls matches how it was obtained.
		/// </summary>
		int GetTabStopWidth(Font font, bool isRtl) {
			IntPtr hdc = IntPtr.Zero;
			IntPtr previousGdiObj = IntPtr.Zero;
			IntPtr wnd = IntPtr.Zero;
			if(Graphics != null) {
				hdc = Graphics.GetHdc();
			}
			else {
				DirectXPaint paint = GraphicsCache.Paint as DirectXPaint;
				if(paint?.Owner != null && paint.Owner.IsHandleCreated) {
					wnd = paint.Owner.Handle;
					hdc = NativeMethods.GetDC(wnd);
				}
			}
			if(hdc == IntPtr.Zero)
				return 10;
			try {
				IntPtr hFont = GetGdiFontHandle(font);
				previousGdiObj = NativeMethods.SelectObject(hdc, hFont);
				return GetTabStopWidthCore(hdc, isRtl);
			}
			finally {
				NativeMethods.SelectObject(hdc, previousGdiObj);
				if(Graphics != null) {
					Graphics.ReleaseHdc(hdc);
				}
				else {
					NativeMethods.ReleaseDC(wnd, hdc);
				}
			}
		}
		[SecuritySafeCritical]
		int GetTabStopWidthCore(IntPtr hDC, bool isRtl) {
			IntPtr uniscribeString = AnalyseStringByUniscribe(hDC, "\t", isRtl);
			int piX; UniscribeString.ScriptStringCPtoX(uniscribeString, 0, true, out piX);
			ReleaseUniscribeString(uniscribeString);
			return piX;
		}
		#endregion
		#region Transform
		/// <summary>
		/// Only a transform that scales, rotates or shears is moved into the DC; a pure translation
		/// is left to the cache offset. The Matrix copy is disposed on both paths.
		/// </summary>
		void EnsureGdiTransform() {
			worldTransformApplied = false;
			if(Graphics == null)
				return;
			Matrix transform = Graphics.Transform;
			if(!IsComplex(transform)) {
				transform.Dispose();
				return;
			}
			IntPtr hdc = Graphics.GetHdc();
			try {
				savedOffset = new Point((int)transform.OffsetX, (int)transform.OffsetY);
				savedGdiGraphicsMode = NativeMethods.GetGraphicsMode(hdc);
				NativeMethods.GetWorldTransform(hdc, out savedGdiTransform);
				// Advanced graphics mode is required before the DC accepts a world transform. The
				// cache offset is then cleared, because the transform already carries the
				// translation.
				NativeMethods.SetGraphicsMode(hdc, NativeMethods.GM_ADVANCED);
				NativeMethods.XFORM xf = NativeMethods.XFORM.From(transform);
				NativeMethods.SetWorldTransform(hdc, ref xf);
				GraphicsCache.SetOffset(Point.Empty);
				worldTransformApplied = true;
			}
			finally {
				transform.Dispose();
				Graphics.ReleaseHdc(hdc);
			}
		}
		/// <summary>
		/// Elements 0–3 are the 2x2 linear part. A 1.25 scale gives element 0 = 1.25, which is
		/// complex; a move by (10, 20) alone is not.
		/// </summary>
		bool IsComplex(Matrix transform) {
			return transform.Elements[0] != 1 || transform.Elements[1] != 0
				|| transform.Elements[2] != 0 || transform.Elements[3] != 1;
		}
		/// <summary>
		/// Puts back the transform, then the graphics mode, then the cache offset, in reverse of
		/// how they were applied. The flag is cleared even when nothing was applied.
		/// </summary>
		void RestoreGdiTransform() {
			if(Graphics != null && worldTransformApplied) {
				IntPtr hdc = Graphics.GetHdc();
				try {
					NativeMethods.SetWorldTransform(hdc, ref savedGdiTransform);
					NativeMethods.SetGraphicsMode(hdc, savedGdiGraphicsMode);
					GraphicsCache.SetOffset(savedOffset);
				}
				finally {
					Graphics.ReleaseHdc(hdc);
				}
			}
			worldTransformApplied = false;
		}
		#endregion
	}
	/// <summary>
	/// Holds at most one shadow bitmap.
	/// </summary>
	class DxHtmlShadow : DxHtmlShadowBase {
		ShadowBitmap shadowBitmap;
		public override void Dispose() {
			CleanUp();
		}
		/// <summary>
		/// The previous bitmap is disposed before the new one is built. Offsets, blur and spread
		/// are truncated to whole pixels, so a blur of 4.7 becomes 4.
		/// </summary>
		protected override void Update(IDxGraphicsPath path, Color shadowColor, PointF shadowOffset, float blurRadius, float spreadDistance, bool inset, Size size, DxHtmlElementCornerRadiuses radius) {
			CleanUp();
			shadowBitmap = new ShadowBitmap(path.Path, shadowColor, new Point((int)shadowOffset.X, (int)shadowOffset.Y), (int)blurRadius, (int)spreadDistance, inset, size, radius);
		}
		protected void CleanUp() {
			if(shadowBitmap == null)
				return;
			shadowBitmap.Dispose();
			shadowBitmap = null;
		}
		/// <summary>
		/// Draws through the wrapper's underlying GraphicsCache; a cache of another type yields
		/// null here.
		/// </summary>
		protected override void DrawCore(IDxHtmlGraphicsCache cache, Point location) {
			GraphicsCache gc = (cache as GraphicsCacheDxHtmlWrapper)?.GraphicsCache;
			shadowBitmap.Draw(gc, location);
		}
	}
}
