/*
 * Wraps paragraph frame formatting info and its options, exposing the info's position, size and
 * wrap values read-only. IsParagraphFrame decides from these values whether a paragraph is in a
 * frame, checking some of them only when the matching option flag is set. CanMerge decides whether
 * two instances' frames match closely enough to be treated as one. Equality and hashing use the
 * info alone, so two instances with equal info but different options compare equal. The default
 * subclass is built from the default info and options and never reports a frame.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	public class MergedFrameProperties : MergedProperties<ParagraphFrameFormattingInfo, ParagraphFrameFormattingOptions>, IParagraphFrameLocation {
		public MergedFrameProperties(ParagraphFrameFormattingInfo info, ParagraphFrameFormattingOptions options) : base(info, options) {
		}
		public int X { get { return Info.X; } }
		public int Y { get { return Info.Y; } }
		public ParagraphFrameHorizontalPositionAlignment HorizontalPositionAlignment { get { return Info.HorizontalPositionAlignment; } }
		public ParagraphFrameVerticalPositionAlignment VerticalPositionAlignment { get { return Info.VerticalPositionAlignment; } }
		public ParagraphFrameHorizontalPositionType HorizontalPositionType { get { return Info.HorizontalPositionType; } }
		public ParagraphFrameVerticalPositionType VerticalPositionType { get { return Info.VerticalPositionType; } }
		public int Width { get { return Info.Width; } }
		public int Height { get { return Info.Height; } }
		public bool LockFrameAnchorToParagraph { get { return Info.LockFrameAnchorToParagraph; } }
		public ParagraphFrameTextWrapType TextWrapType { get { return Info.TextWrapType; } }
		public virtual bool IsParagraphFrame {
			get {
				// Because && binds tighter than ||, a nonzero width alone makes a frame, while a
				// nonzero height counts only when the horizontal rule is not Auto.
				bool result = Width != 0 || Height != 0 && Info.HorizontalRule != ParagraphFrameHorizontalRule.Auto;
				result = result || X != 0 || Y != 0 || HorizontalPositionType != ParagraphFrameHorizontalPositionType.Column;
				// Vertical type and alignment values count only when their option flags are set.
				result = result || Options.UseVerticalPositionType && VerticalPositionType == ParagraphFrameVerticalPositionType.Paragraph;
				result = result || Options.UseHorizontalPositionAlignment && HorizontalPositionAlignment != ParagraphFrameHorizontalPositionAlignment.None;
				result = result || Options.UseVerticalPositionAlignment && VerticalPositionAlignment != ParagraphFrameVerticalPositionAlignment.None;
				result = result || Info.TextWrapType != ParagraphFrameTextWrapType.None;
				return result;
			}
		}
		public bool CanMerge(MergedFrameProperties properties) {
			if (properties == null)
				return false;
			bool result = Info.TextWrapType == properties.Info.TextWrapType && HorizontalPositionType == properties.HorizontalPositionType && VerticalPositionType == properties.VerticalPositionType && Info.HorizontalPadding == properties.Info.HorizontalPadding && Info.VerticalPadding == properties.Info.VerticalPadding && Width == properties.Width && X == properties.X && Y == properties.Y;
			// Different horizontal rules reject the pair at once, whatever the other values are.
			if (Info.HorizontalRule != properties.Info.HorizontalRule)
				return false;
			// Under the Auto rule, height does not have to match.
			if (Info.HorizontalRule != ParagraphFrameHorizontalRule.Auto)
				result = result && Height == properties.Height;
			// Alignments are compared only when neither side has a set nonzero X; for example, if
			// one side has UseX and X = 500, the horizontal alignments may differ.
			if ((!Options.UseX || X == 0) && (!properties.Options.UseX || properties.X == 0))
				result = result && HorizontalPositionAlignment == properties.HorizontalPositionAlignment;
			if ((!Options.UseY || Y == 0) && (!properties.Options.UseY || properties.Y == 0))
				result = result && VerticalPositionAlignment == properties.VerticalPositionAlignment;
			return result;
		}
		public override bool Equals(object obj) {
			MergedFrameProperties mergedProperties = obj as MergedFrameProperties;
			if (mergedProperties == null)
				return false;
			else
				return Info.Equals(mergedProperties.Info);
		}
		/// <summary>
		/// This is consistent with Equals, which also ignores options.
		/// </summary>
		public override int GetHashCode() {
			return Info.GetHashCode();
		}
	}
	public class DefaultMergedFrameProperties : MergedFrameProperties {
		public DefaultMergedFrameProperties() : base(ParagraphFrameFormattingInfoCache.CreateDefaultInfo(), ParagraphFrameFormattingOptionsCache.CreateDefaultOptions()) { }
		/// <summary>
		/// This holds even if the default info has values that would otherwise count as a frame.
		/// </summary>
		public override bool IsParagraphFrame { get { return false; } }
	}
}
