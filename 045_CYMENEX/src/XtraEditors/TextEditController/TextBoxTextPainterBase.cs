/*
 * Lays out and draws plain text for a text box through a swappable text provider. A
 * DirectXTextProvider is used when the cache paints with DirectX, and a UniscribeTextProvider
 * otherwise. SetText splits the text into DocumentLine objects and records where each line starts,
 * and it must run before CalcTextBounds or Draw. CalcTextBounds picks the provider, measures the
 * lines and stores the text area, font and paint object. The provider is built with this object,
 * so it reads those values back through ITextEditPropertiesProvider. Draw then paints the
 * background and lines at the computed position.
 */
namespace CYMENEX.XtraEditors.TextEditController {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using CYMENEX.LookAndFeel;
	using CYMENEX.Utils;
	using CYMENEX.Utils.DirectXPaint;
	using CYMENEX.Utils.DPI;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Paint;
	using CYMENEX.XtraEditors.SyntaxEditor;
	using CYMENEX.XtraEditors.TextEditController.InputHandler;
	using CYMENEX.XtraEditors.TextEditController.Rendering.DirectX;
	using CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe;
	public abstract class TextBoxTextPainterBase : ITextEditPropertiesProvider, IDisposable {
		static readonly string[] LineBreaks = new string[] { Environment.NewLine };
		Rectangle textAreaBounds;
		Rectangle textBounds;
		Font font;
		DirectXPaint dxPaint;
		List<DocumentLine> Lines;
		int[] Offsets;
		UniscribeTextProvider Provider;
		public void Dispose() {
			DisposeHelper.Dispose(ref Provider);
		}
		/// <summary>
		/// Line breaks are normalised to CRLF before splitting on Environment.NewLine. With a
		/// two-character newline, "ab\r\ncde" gives Offsets [0, 4]. A single-line box keeps only
		/// the first segment. Split always returns at least one element, so Lines is never empty
		/// afterwards.
		/// </summary>
		public void SetText(string text) {
			if(LineBreakConverter.Default.ShouldConvertToCRLF(text)) {
				text = LineBreakConverter.Default.ConvertToCRLF(text);
			}
			var split = text.Split(LineBreaks, StringSplitOptions.None);
			if(Lines == null) Lines = new List<DocumentLine>(); else Lines.Clear();
			int linesCount = split.Length;
			if(!Multiline && linesCount > 1)
				linesCount = 1;
			Offsets = new int[linesCount];
			int offset = 0;
			for(int k = 0; k < linesCount; k++) {
				Offsets[k] = offset;
				string item = split[k];
				Lines.Add(new DocumentLine(item));
				offset += item.Length + Environment.NewLine.Length;
			}
		}
		/// <summary>
		/// CalcTextBounds runs first because it creates the provider and measures the lines.
		/// Drawing is clipped to the text area only when the text is taller than that area.
		/// </summary>
		public void Draw(GraphicsCache cache, AppearanceObject appearance, Color foreColor, Rectangle bounds) {
			textBounds = CalcTextBounds(cache, appearance, bounds);
			Provider.DrawBackground(cache, Lines, TextBounds.Location, true);
			if(Provider.IsFarTextPosition) {
				bounds.X += bounds.Width;
			}
			if(textBounds.Height > textAreaBounds.Height) {
				var clipHolder = cache.SaveAndSetClip(textAreaBounds, false);
				try {
					DrawTextCore(cache, foreColor, bounds);
				}
				finally {
					cache.RestoreClipRelease(clipHolder);
				}
			}
			else {
				DrawTextCore(cache, foreColor, bounds);
			}
		}
		void DrawTextCore(GraphicsCache cache, Color foreColor, Rectangle bounds) {
			Provider.DrawDocument(cache, Lines, foreColor, bounds.Width,
				TextBounds.Location, true);
		}
		/// <summary>
		/// Without DirectX, the font is scaled to the device DPI and the bounds are converted
		/// through the cache. textAreaBounds is stored before measuring so the provider can read
		/// it.
		/// </summary>
		public Rectangle CalcTextBounds(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds) {
			Size textSize;
			Font font = appearance.Font;
			this.dxPaint = cache.Paint as DirectXPaint;
			bool isDirectXProvider = dxPaint != null;
			CheckProvider(isDirectXProvider);
			if(!isDirectXProvider) {
				font = XPaint.TryScaleFont(font, cache.DeviceDpi);
				bounds = cache.CalcRectangle(bounds);
			}
			Provider.Trimming = GetTrimming(appearance);
			this.textAreaBounds = bounds;
			this.font = font;
			Provider.SetFont(font);
			// Trimming may shrink the measured width to fit the bounds.
			int maxWidth = Provider.Calculate(cache, Lines);
			maxWidth = Provider.CheckDocumentTrimming(cache, Lines, bounds, font, maxWidth);
			DocumentLine lastLine = this.Lines[this.Lines.Count - 1];
			int lastLineHeight = lastLine.Size.Height;
			bounds = CheckDestBounds(bounds, lastLine.FontHeight);
			this.textAreaBounds = bounds;
			// Text height runs from the top of the document to the bottom of the last line.
			textSize = new Size(maxWidth, lastLine.Top + lastLineHeight);
			int top = CalcTextLayoutTop(appearance, bounds, textSize.Height);
			// For far text position the layout starts at the right edge of the bounds.
			return new Rectangle(Provider.IsFarTextPosition ? bounds.Right : bounds.X, top, textSize.Width, textSize.Height);
		}
		protected virtual Rectangle CheckDestBounds(Rectangle bounds, int lineHeight) {
			return bounds;
		}
		/// <summary>
		/// Default maps to EllipsisCharacter, and any unlisted value maps to None.
		/// </summary>
		StringTrimming GetTrimming(AppearanceObject appearance) {
			switch(appearance.TextOptions.Trimming) {
				case Trimming.Character: return StringTrimming.Character;
				case Trimming.EllipsisPath: return StringTrimming.EllipsisPath;
				case Trimming.EllipsisWord: return StringTrimming.EllipsisWord;
				case Trimming.Word: return StringTrimming.Word;
				case Trimming.Default:
				case Trimming.EllipsisCharacter: return StringTrimming.EllipsisCharacter;
			}
			return StringTrimming.None;
		}
		/// <summary>
		/// Text at least as tall as the area is pinned to the top. With Y 10, Height 50 and text
		/// height 20, Center gives 10 + 15 = 25 and Bottom gives 60 - 20 = 40.
		/// </summary>
		int CalcTextLayoutTop(AppearanceObject appearance, Rectangle bounds, int textHeight) {
			if(textHeight >= bounds.Height) return bounds.Y;
			switch(appearance.TextOptions.VAlignment) {
				case VertAlignment.Top: return bounds.Y;
				case VertAlignment.Center: return bounds.Y + (bounds.Height - textHeight) / 2;
				case VertAlignment.Bottom: return bounds.Bottom - textHeight;
			}
			return bounds.Y;
		}
		/// <summary>
		/// Releases the provider's resources but keeps the provider object.
		/// </summary>
		internal void ReleaseFontProvider() {
			if(Provider != null) {
				Provider.DisposeResources();
			}
		}
		/// <summary>
		/// Replaces the provider when the painting backend changes and disposes the old one.
		/// DirectXTextProvider is held in a UniscribeTextProvider field, so it derives from it.
		/// That is why the non-DirectX branch tests for the DirectX type explicitly rather than
		/// only for null.
		/// </summary>
		void CheckProvider(bool isDirectXProvider) {
			if(isDirectXProvider) {
				if(!(Provider is DirectXTextProvider)) {
					if(Provider != null) Provider.Dispose();
					Provider = new DirectXTextProvider(this);
				}
			}
			else {
				if(Provider is DirectXTextProvider || Provider == null) {
					if(Provider != null) Provider.Dispose();
					Provider = new UniscribeTextProvider(this);
				}
			}
		}
		abstract public bool Multiline { get; }
		abstract public bool WordWrap { get; }
		abstract public bool IsRightToLeft { get; }
		abstract public HorzAlignment HAlignment { get; }
		abstract public bool HasCustomDrawTextSubscribers { get; }
		abstract public void RaiseCustomHighlightText(TextEditCustomHighlightTextEventArgs args);
		abstract public void RaiseCustomTextLineHeight(TextEditCustomTextLineHeightEventArgs args);
		abstract public ScaleHelper ScaleDPI { get; }
		abstract public UserLookAndFeel LookAndFeel { get; }
		int ITextEditPropertiesProvider.TabSpaceCount { get { return -1; } }
		bool ITextEditPropertiesProvider.IsMonospaceFont { get { return false; } }
		public void ResetDirty() {
		}
		Rectangle ITextEditPropertiesProvider.TextAreaBounds { get { return textAreaBounds; } }
		public Rectangle TextBounds { get { return textBounds; } }
		Font ITextEditPropertiesProvider.Font { get { return font; } }
		DirectXPaint ITextEditPropertiesProvider.DirectXPaint { get { return dxPaint; } }
		Point ITextEditPropertiesProvider.ScrollPosition { get { return Point.Empty; } }
		bool ITextEditPropertiesProvider.TryGetPasswordChar(out char passwordChar) {
			passwordChar = '\0';
			return false;
		}
		int ITextEditPropertiesProvider.GetDocumentMaxWidth(GraphicsCache cache, int lineMaxWidth) {
			return lineMaxWidth;
		}
		int ITextEditPropertiesProvider.CalculateLineHeight(GraphicsCache cache) {
			return -1;
		}
		/// <summary>
		/// An index outside the recorded lines yields 0.
		/// </summary>
		int ITextEditPropertiesProvider.GetLineStartIndex(int lineIndex) {
			return lineIndex < 0 || Offsets.Length <= lineIndex ? 0 : Offsets[lineIndex];
		}
	}
}
