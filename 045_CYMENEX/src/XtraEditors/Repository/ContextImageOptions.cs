/*
 * Adds alignment, animation and glyph-skinning settings for a context image to the base image
 * options, and copies, resets and serializes them along with the base state. Assign and reset go
 * through the overridden core methods, while UpdateAutoFilterImage sets an image and alignment
 * inside a BeginUpdate/CancelUpdate pair.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Repository
{
	public class ContextImageOptions : ImageOptions
	{
		private DefaultBoolean allowChangeAnimationCore = DefaultBoolean.Default;

		private DefaultBoolean allowGlyphSkinningCore = DefaultBoolean.Default;

		private ContextImageAlignment alignmentCore;

		[DefaultValue(ContextImageAlignment.Near)]
		[Description("")]
		[Category("Appearance")]
		public ContextImageAlignment Alignment
		{
			get
			{
				return alignmentCore;
			}
			set
			{
				SetValue(ref alignmentCore, value, "Alignment");
			}
		}

		[DefaultValue(DefaultBoolean.Default)]
		[Description("")]
		[Category("Appearance")]
		public DefaultBoolean AllowChangeAnimation
		{
			get
			{
				return allowChangeAnimationCore;
			}
			set
			{
				SetValue(ref allowChangeAnimationCore, value, "AllowChangeAnimation");
			}
		}

		[DefaultValue(DefaultBoolean.Default)]
		[Description("")]
		[Category("Appearance")]
		public virtual DefaultBoolean AllowGlyphSkinning
		{
			get
			{
				return allowGlyphSkinningCore;
			}
			set
			{
				SetValue(ref allowGlyphSkinningCore, value, "AllowGlyphSkinning");
			}
		}

		protected override void AssignCore(ImageOptions source)
		{
			base.AssignCore(source);
			// The three extra fields are copied only from another ContextImageOptions; any other
			// source copies just the base state and leaves these values as they were.
			if (source is ContextImageOptions)
			{
				ContextImageOptions contextImageOptions = source as ContextImageOptions;
				alignmentCore = contextImageOptions.Alignment;
				allowChangeAnimationCore = contextImageOptions.AllowChangeAnimation;
				allowGlyphSkinningCore = contextImageOptions.AllowGlyphSkinning;
			}
		}

		protected override void ResetCore()
		{
			base.ResetCore();
			alignmentCore = ContextImageAlignment.Near;
			allowChangeAnimationCore = DefaultBoolean.Default;
			allowGlyphSkinningCore = DefaultBoolean.Default;
		}

		protected override bool ShouldSerializeCore()
		{
			// Alignment is compared with the enum's zero value, so a non-zero alignment on its own
			// is enough to trigger serialization.
			return base.ShouldSerializeCore() || Alignment != 0 || AllowChangeAnimation != DefaultBoolean.Default || AllowGlyphSkinning != DefaultBoolean.Default;
		}

		internal void UpdateAutoFilterImage(Image image, ContextImageAlignment alignment = ContextImageAlignment.Near)
		{
			BeginUpdate();
			// This calls the base reset rather than this override, so AllowChangeAnimation and
			// AllowGlyphSkinning keep their current values.
			base.ResetCore();
			base.ImageCore = image;
			alignmentCore = alignment;
			CancelUpdate();
		}
	}
}
