/*
 * Holds the state for drawing a check glyph: the check state, the check style, how the
 * indeterminate state looks, and image sources for the checked, unchecked and grayed states, with
 * optional SVG images and per-state SVG colors. Image settings live in a CheckImageOptions object
 * created lazily, and the Picture, ImageIndex and ImageKey properties forward to it. Assign copies
 * these settings from another instance. The glyph getters choose an SVG palette in this order: an
 * explicit SvgPalette, then a solid color for the state, then the skin palette for LookAndFeel and
 * State.
 */
using CYMENEX.XtraEditors.Controls;
using System;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils;
using System.ComponentModel;
using CYMENEX.Skins;
using System.Drawing.Imaging;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Svg;
using CYMENEX.Emf;

namespace CYMENEX.Utils.Drawing {
	public class CheckObjectInfoArgs : BaseCheckObjectInfoArgs, IDisposable {
		CheckImageOptions imageOptionsCore;
		SvgImageCollection svgImages;
		Color svgColorChecked, svgColorUnchecked, svgColorGrayed;
		Size svgImageSize;
		internal bool? drawDisabledByGetGlyph;
		public CheckObjectInfoArgs(AppearanceObject style) : this(null, style) { }
		/// <summary>
		/// The SVG colors start as Color.Empty, which means no color is set for that state, so
		/// GetSvgPalette(CheckState) falls back to the other palettes.
		/// </summary>
		public CheckObjectInfoArgs(GraphicsCache cache, AppearanceObject style) : base(cache, style) {
			SetAppearance(style);
			this.NullStyle = StyleIndeterminate.Inactive;
			this.CheckState = CheckState.Unchecked;
			this.CheckStyle = CheckStyles.Standard;
			this.svgColorChecked = this.svgColorGrayed = this.svgColorUnchecked = Color.Empty;
			this.svgImageSize = Size.Empty;
		}
		/// <summary>
		/// Releases only the lazily created image options. If they were never created, there is
		/// nothing to dispose.
		/// </summary>
		void IDisposable.Dispose() {
			if(imageOptionsCore != null)
				imageOptionsCore.Dispose();
			GC.SuppressFinalize(this);
		}
		public override void Assign(ObjectInfoArgs info) {
			base.Assign(info);
			// If info is not a CheckObjectInfoArgs, only the base state is copied.
			CheckObjectInfoArgs args = info as CheckObjectInfoArgs;
			if(args != null) {
				AssignImageOptions(args);
				this.CheckStyle = args.CheckStyle;
				this.NullStyle = args.NullStyle;
				this.CheckState = args.CheckState;
				this.CheckBoxStyle = args.CheckBoxStyle;
				this.svgImages = args.SvgImages;
				this.svgColorChecked = args.SvgColorChecked;
				this.svgColorUnchecked = args.SvgColorUnchecked;
				this.svgColorGrayed = args.SvgColorGrayed;
				this.svgImageSize = args.SvgImageSize;
			}
		}
		protected void AssignImageOptions(CheckObjectInfoArgs args) {
			// If the source never created image options, the local ones are released through
			// DisposeHelper rather than kept. This stops old images from outliving the assignment.
			if(args.HasImageOptions)
				this.ImageOptions.Assign(args.ImageOptions);
			else DisposeHelper.Dispose(ref imageOptionsCore);
		}
		/// <summary>
		/// Reads the field directly, so checking does not trigger the lazy creation that the
		/// ImageOptions getter performs.
		/// </summary>
		protected bool HasImageOptions { get { return imageOptionsCore != null; } }
		public CheckImageOptions ImageOptions {
			get {
				// Created on first access. Even reading PictureChecked or ImageIndexGrayed
				// allocates the options object.
				if(imageOptionsCore == null) imageOptionsCore = new CheckImageOptions();
				return imageOptionsCore;
			}
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public CheckStyles CheckStyle { get; set; }
		public int MaximumWidth { get; set; }
		public CheckBoxStyle CheckBoxStyle { get; set; }
		public SvgImageCollection SvgImages { get { return svgImages; } }
		internal Color SvgColorChecked { get { return svgColorChecked; } }
		internal Color SvgColorUnchecked { get { return svgColorUnchecked; } }
		internal Color SvgColorGrayed { get { return svgColorGrayed; } }
		Size SvgImageSize { get { return svgImageSize; } }
		internal Size GetSvgImageSize() {
			// Scales the stored size by the DPI factor and truncates. For example, 16x16 at 1.5
			// gives 24x24, and 18 at 1.25 gives 22 (from 22.5).
			return new Size((int)(SvgImageSize.Width * DpiProvider.Default.DpiScaleFactor), (int)(SvgImageSize.Height * DpiProvider.Default.DpiScaleFactor));
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetSvgImages(SvgImageCollection images, Size svgImageSize, Color colorChecked, Color colorUnchecked, Color colorGrayed) {
			this.svgColorChecked = colorChecked;
			this.svgColorUnchecked = colorUnchecked;
			this.svgColorGrayed = colorGrayed;
			// The colors are always stored, but the images and size are stored only for
			// CheckBoxStyle values that use SVG glyphs. Otherwise, earlier images stay in place.
			// CheckBoxStyle must therefore be set before this call.
			if(!ShouldUseSvgGlyph()) return;
			this.svgImages = images;
			this.svgImageSize = svgImageSize;
		}
		internal CheckStyles GetCheckStyle() {
			switch(CheckBoxStyle) {
				case CheckBoxStyle.Custom:
					return CheckStyles.UserDefined;
				case CheckBoxStyle.CheckBox:
					return CheckStyles.Standard;
				case CheckBoxStyle.Radio:
					return CheckStyles.Radio;
				case CheckBoxStyle.Default:
					return this.CheckStyle;
			}
			return CheckStyles.UserDefined;
		}
		internal bool ShouldUseSvgGlyph() {
			// True only for CheckBoxStyle values outside the four named ones.
			return CheckBoxStyle != CheckBoxStyle.Default && CheckBoxStyle != CheckBoxStyle.CheckBox && CheckBoxStyle != CheckBoxStyle.Radio && CheckBoxStyle != CheckBoxStyle.Custom;
		}
		public virtual CheckState CheckState { get; set; }
		public StyleIndeterminate NullStyle { get; set; }
		public Image PictureChecked {
			get { return this.ImageOptions.ImageChecked; }
			set { this.ImageOptions.ImageChecked = value; }
		}
		public Image PictureGrayed {
			get { return this.ImageOptions.ImageGrayed; }
			set { this.ImageOptions.ImageGrayed = value; }
		}
		public Image PictureUnchecked {
			get { return this.ImageOptions.ImageUnchecked; }
			set { this.ImageOptions.ImageUnchecked = value; }
		}
		public object Images {
			get { return this.ImageOptions.Images; }
			set { this.ImageOptions.Images = value; }
		}
		public int ImageIndexChecked {
			get { return this.ImageOptions.ImageIndexChecked; }
			set { this.ImageOptions.ImageIndexChecked = value; }
		}
		public int ImageIndexUnchecked {
			get { return this.ImageOptions.ImageIndexUnchecked; }
			set { this.ImageOptions.ImageIndexUnchecked = value; }
		}
		public int ImageIndexGrayed {
			get { return this.ImageOptions.ImageIndexGrayed; }
			set { this.ImageOptions.ImageIndexGrayed = value; }
		}
		public string ImageKeyGrayed {
			get { return this.ImageOptions.ImageKeyGrayed; }
			set { this.ImageOptions.ImageKeyGrayed = value; }
		}
		public string ImageKeyChecked {
			get { return this.ImageOptions.ImageKeyChecked; }
			set { this.ImageOptions.ImageKeyChecked = value; }
		}
		public string ImageKeyUnchecked {
			get { return this.ImageOptions.ImageKeyUnchecked; }
			set { this.ImageOptions.ImageKeyUnchecked = value; }
		}
		public ISvgPaletteProvider SvgPalette { get; set; }
		public Image GetCheckedGlyph() {
			// A palette is resolved only when the options hold an SVG image for the checked state.
			// Otherwise null is passed.
			ISvgPaletteProvider svgPalette = this.ImageOptions.HasSvgImageChecked ? GetSvgPalette(CheckState.Checked) : null;
			return this.ImageOptions.GetImageChecked(svgPalette);
		}
		public Image GetUncheckedGlyph() {
			ISvgPaletteProvider svgPalette = this.ImageOptions.HasSvgImageUnchecked ? GetSvgPalette(CheckState.Unchecked) : null;
			return this.ImageOptions.GetImageUnchecked(svgPalette);
		}
		public Image GetGrayedGlyph() {
			// Unlike the other two getters, this tests the general HasSvgImage flag rather than a
			// grayed-specific one.
			ISvgPaletteProvider svgPalette = this.ImageOptions.HasSvgImage ? GetSvgPalette(CheckState.Indeterminate) : null;
			return this.ImageOptions.GetImageGrayed(svgPalette);
		}
		protected internal override int GetTextGlyphIndent() {
			// A fixed 5-pixel indent, scaled for DPI. At a factor of 1.5 it gives 7, with 7.5
			// truncated.
			if(ShouldUseSvgGlyph() && SvgImages != null)
				return (int)(5f * DpiProvider.Default.DpiScaleFactor);
			return base.GetTextGlyphIndent();
		}
		protected ISvgPaletteProvider GetSvgPalette() {
			if(this.SvgPalette != null)
				return this.SvgPalette;
			// LookAndFeel is cast to ISkinProvider. The palette depends on both the skin and the
			// current State.
			return SvgPaletteHelper.GetSvgPalette((ISkinProvider)this.LookAndFeel, this.State);
		}
		protected ISvgPaletteProvider GetSvgPalette(CheckState state) {
			if(this.SvgPalette == null) {
				Color color;
				switch(state) {
					case CheckState.Checked:
						color = SvgColorChecked;
						break;
					case CheckState.Indeterminate:
						color = SvgColorGrayed;
						break;
					default:
						color = SvgColorUnchecked;
						break;
				}
				// Color.Empty means no color is set for this state, so control falls through to
				// the general palette lookup.
				if(color != Color.Empty) return new SolidColorSvgPalette(color);
			}
			return GetSvgPalette();
		}
	}
}
