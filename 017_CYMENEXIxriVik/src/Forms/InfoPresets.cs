/*
 * Describes the choices for how a floating object sits relative to text. Each preset pairs a text
 * wrap type with an icon name, and the base class loads that icon as an SVG through an optional
 * loader. Availability comes from GetEnabled, which by default checks whether the document allows
 * floating objects; the inline preset checks whether inline shapes are allowed instead. The
 * behind-text and in-front-of-text presets both report wrap type None and differ only in
 * IsBehindDocument and their image names.
 */
using System;
using CYMENEX.Utils.Svg;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Forms {

	#region FloatingObjectTextWrapTypeInfoPresetBase (abstract class)
	/// <summary>
	/// Base for presets that hold an optional image loader and expose an SVG icon chosen by
	/// ImageName.
	/// </summary>
	public abstract class InfoPreset {
		readonly IExternalResourceImageLoader loader;

		protected InfoPreset(IExternalResourceImageLoader loader) {
			this.loader = loader;
		}

		protected IExternalResourceImageLoader ImageLoader { get { return loader; } }

		/// <summary>
		/// Each concrete preset overrides this name to select its own icon.
		/// </summary>
		protected internal virtual string ImageName { get { return String.Empty; } }

		/// <summary>
		/// Not cached: every read calls LoadSvgImage again and goes back to the loader.
		/// </summary>
		public virtual SvgImage SvgImage { get { return LoadSvgImage(); } }

		public virtual bool IsBehindDocument { get { return false; } }

		protected internal virtual SvgImage LoadSvgImage() {
			// When no loader was supplied, the null-conditional call returns null instead of
			// throwing, so SvgImage can be null.
			return ImageLoader?.LoadSvgImage(ImageName);
		}
	}
	#endregion

	#region FloatingObjectTextWrapTypeInfoPreset
	public abstract class TextWrapTypeInfoPreset : InfoPreset {
		public TextWrapTypeInfoPreset(IExternalResourceImageLoader loader)
			: base(loader) {
		}
		public abstract DrawingObjectTextWrapType TextWrapType { get; }

		/// <summary>
		/// Default availability follows the document's FloatingObjectsAllowed capability;
		/// subclasses may override it, as the inline preset does.
		/// </summary>
		public virtual bool GetEnabled(DocumentModel documentModel) {
			return documentModel.DocumentCapabilities.FloatingObjectsAllowed;
		}
	}
	#endregion

	#region FloatingObjectTextWrapTypeSquareInfoPreset
	public class FloatingObjectSquareTextWrapTypePreset : TextWrapTypeInfoPreset {
		public FloatingObjectSquareTextWrapTypePreset(IExternalResourceImageLoader loader)
			: base(loader) {
		}

		public override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		protected internal override string ImageName { get { return "TextWrapSquare"; } }

	}
	#endregion

	#region FloatingObjectTextWrapTypeTightInfoPreset
	public class FloatingObjectTightTextWrapTypePreset : TextWrapTypeInfoPreset {
		public FloatingObjectTightTextWrapTypePreset(IExternalResourceImageLoader loader)
			: base(loader) {
		}
		public override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Tight; } }
		protected internal override string ImageName { get { return "TextWrapTight"; } }
	}
	#endregion

	#region FloatingObjectTextWrapTypeThroughInfoPreset
	public class FloatingObjectThroughTextWrapTypePreset : TextWrapTypeInfoPreset {
		public FloatingObjectThroughTextWrapTypePreset(IExternalResourceImageLoader loader)
			: base(loader) {
		}
		public override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Through; } }
		protected internal override string ImageName { get { return "TextWrapThrough"; } }
	}
	#endregion

	#region FloatingObjectTextWrapTypeTopAndBottomInfoPreset
	public class FloatingObjectTopAndBottomTextWrapTypePreset : TextWrapTypeInfoPreset {
		public FloatingObjectTopAndBottomTextWrapTypePreset(IExternalResourceImageLoader loader)
			: base(loader) {
		}
		public override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.TopAndBottom; } }
		protected internal override string ImageName { get { return "TextWrapTopAndBottom"; } }
	}
	#endregion

	#region FloatingObjectTextWrapTypeBehindInfoPreset
	public class FloatingObjectBehindTextWrapTypePreset : TextWrapTypeInfoPreset {
		public FloatingObjectBehindTextWrapTypePreset(IExternalResourceImageLoader loader)
			: base(loader) {
		}

		/// <summary>
		/// Uses the same wrap type None as the in-front-of preset; returning true from
		/// IsBehindDocument is the only thing besides the image name that tells the two apart.
		/// </summary>
		public override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.None; } }
		public override bool IsBehindDocument { get { return true; } }
		protected internal override string ImageName { get { return "TextWrapBehind"; } }
	}
	#endregion

	#region FloatingObjectTextWrapTypeInFrontOfInfoPreset
	public class FloatingObjectInFrontOfTextWrapTypePreset : TextWrapTypeInfoPreset {
		public FloatingObjectInFrontOfTextWrapTypePreset(IExternalResourceImageLoader loader)
			: base(loader) {
		}
		/// <summary>
		/// Keeps the base IsBehindDocument value of false, which separates it from the behind
		/// preset that shares wrap type None.
		/// </summary>
		public override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.None; } }
		protected internal override string ImageName { get { return "TextWrapInFrontOfText"; } }
	}
	#endregion

	#region FloatingObjectInlineTextWrapTypeInfoPreset
	public class FloatingObjectInlineTextWrapTypePreset : TextWrapTypeInfoPreset {
		public FloatingObjectInlineTextWrapTypePreset(IExternalResourceImageLoader loader)
			: base(loader) {
		}
		public override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Inline; } }
		protected internal override string ImageName { get { return "TextWrapInLineWithText"; } }
		/// <summary>
		/// Gated by InlineShapesAllowed rather than FloatingObjectsAllowed, so this choice can stay
		/// enabled when floating objects are not allowed.
		/// </summary>
		public override bool GetEnabled(DocumentModel documentModel) {
			return documentModel.DocumentCapabilities.InlineShapesAllowed;
		}
	}
	#endregion
}
