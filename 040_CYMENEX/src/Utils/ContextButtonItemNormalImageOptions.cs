/*
 * Normal-state image options that can fall back to a built-in SVG image: while UseDefaultImage is
 * true, SvgImage and SvgBitmap return a shared default resource instead of the stored values.
 * Setting Image, ImageUri or SvgImage turns the fallback off before storing the value, so an
 * explicitly assigned image replaces the default.
 */
using CYMENEX.Utils.Properties;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.Utils {
	public class ContextButtonItemNormalImageOptions : ImageOptions {
		bool useDefaultImage;
		/// <summary>
		/// Built lazily by DefaultSvgBitmap and cached per thread, so each thread creates its own
		/// bitmap once and reuses it for all instances on that thread.
		/// </summary>
		[ThreadStatic]
		static SvgBitmap defaultSvgBitmap;
		public ContextButtonItemNormalImageOptions() {
			this.useDefaultImage = false;
		}
		protected override SvgBitmap SvgBitmap {
			get {
				if(!UseDefaultImage)
					return base.SvgBitmap;
				return DefaultSvgBitmap;
			}
		}
		/// <summary>
		/// Keeps the built-in image out of designer serialization; the SVG image is written only
		/// when it is not the default resource instance.
		/// </summary>
		protected override bool ShouldSerializeSvgImage() {
			return base.ShouldSerializeSvgImage() && !object.ReferenceEquals(SvgImage, DefaultSvgImage);
		}
		public override SvgImage SvgImage {
			get {
				if(!UseDefaultImage)
					return base.SvgImage;
				return DefaultSvgImage;
			}
			set {
				UseDefaultImage = false;
				base.SvgImage = value;
			}
		}
		public override Image Image {
			get { return base.Image; }
			set {
				UseDefaultImage = false;
				base.Image = value;
			}
		}
		public override DxImageUri ImageUri {
			get { return base.ImageUri; }
			set {
				UseDefaultImage = false;
				base.ImageUri = value;
			}
		}
		[Description(""), DXCategory("Appearance"), DefaultValue(false)]
		public bool UseDefaultImage {
			get { return useDefaultImage; }
			set {
				if(useDefaultImage == value) return;
				useDefaultImage = value;
				OnObjectChanged("UseDefaultImage", false);
			}
		}
		/// <summary>
		/// Copies the fallback flag only from another instance of this type, then lets the base
		/// copy the remaining image settings.
		/// </summary>
		protected override void AssignCore(ImageOptions source) {
			ContextButtonItemNormalImageOptions image = source as ContextButtonItemNormalImageOptions;
			if(image != null)
				this.UseDefaultImage = image.UseDefaultImage;
			base.AssignCore(source);
		}
		SvgImage DefaultSvgImage { get { return Resources.DefaultContextButton; } }
		SvgBitmap DefaultSvgBitmap {
			get {
				if(defaultSvgBitmap == null)
					defaultSvgBitmap = new SvgBitmap(DefaultSvgImage);
				return defaultSvgBitmap;
			}
		}
	}
}
