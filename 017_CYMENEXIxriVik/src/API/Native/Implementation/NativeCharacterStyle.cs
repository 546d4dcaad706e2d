/*
 * Exposes a model character style through the public CharacterStyle API. Name, primary flag,
 * deletion state, parent and linked paragraph style read and write the wrapped model style
 * directly. Every member in the CharacterProperties region instead forwards to one
 * NativeSimpleCharacterProperties built over the model style's CharacterProperties. Parent and
 * LinkedStyle convert between public and model objects: getters look the model object up through
 * the owning document's style collections, and setters unwrap the argument by casting it back to
 * the native class. Linking goes through the document model's StyleLinkManager instead of a plain
 * field assignment.
 */
using System.Drawing;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	public class NativeCharacterStyle : CharacterStyle, CharacterPropertiesBase {
		readonly NativeDocument document;
		readonly CYMENEX.IxriVik.Model.CharacterStyle innerStyle;
		/// <summary>
		/// Created once in the constructor; all formatting properties, Reset and Assign delegate to
		/// it, so they act on the model style's own character properties.
		/// </summary>
		readonly CharacterPropertiesBase characterProperties;
		internal NativeCharacterStyle(NativeDocument document, CYMENEX.IxriVik.Model.CharacterStyle innerStyle) {
			this.document = document;
			this.innerStyle = innerStyle;
			this.characterProperties = new NativeSimpleCharacterProperties(innerStyle.CharacterProperties);
		}
		NativeDocument Document { get { return this.document; } }
		protected internal CYMENEX.IxriVik.Model.CharacterStyle InnerStyle { get { return this.innerStyle; } }
		protected internal CYMENEX.IxriVik.Model.DocumentModel DocumentModel { get { return this.innerStyle.DocumentModel; } }
		public string Name { get { return this.innerStyle.StyleName; } set { this.innerStyle.StyleName = value; } }
		public bool Primary { get { return this.innerStyle.Primary; } set { this.innerStyle.Primary = value; } }
		public bool IsDeleted { get { return this.innerStyle.Deleted; } }
		/// <summary>
		/// The getter asks the document's character style collection for the wrapper of the model
		/// parent. The setter accepts null to clear the parent; any non-null value must be a
		/// NativeCharacterStyle, or the cast throws InvalidCastException.
		/// </summary>
		public CharacterStyle Parent { get { return ((NativeCharacterStyleCollection)this.document.CharacterStyles).GetStyle(this.innerStyle.Parent); } set { CYMENEX.IxriVik.Model.CharacterStyle modelStyle = value != null ? ((NativeCharacterStyle)value).InnerStyle : null; this.innerStyle.Parent = modelStyle; } }
		public ParagraphStyle LinkedStyle {
			get {
				return ((NativeParagraphStyleCollection)this.document.ParagraphStyles).GetStyle(this.innerStyle.LinkedStyle);
			}
			set {
				CYMENEX.IxriVik.Model.ParagraphStyle modelStyle = value != null ? ((NativeParagraphStyle)value).InnerStyle : null;
				// Assigning the style that is already linked, or null when nothing is linked,
				// returns early, so no link is deleted and recreated.
				if (ReferenceEquals(modelStyle, innerStyle.LinkedStyle))
					return;
				// Any existing link is removed first. Switching from paragraph style A to B
				// deletes the A link and then creates the B link, while assigning null stops after
				// the delete.
				if (innerStyle.HasLinkedStyle)
					DocumentModel.StyleLinkManager.DeleteLink(innerStyle);
				if (modelStyle != null)
					DocumentModel.StyleLinkManager.CreateLink(modelStyle, innerStyle);
			}
		}
		#region CharacterProperties
		/// <summary>
		/// Each formatting property below is nullable and reads or writes the shared
		/// characterProperties wrapper; how a null value is handled is decided there.
		/// </summary>
		public string FontName { get { return characterProperties.FontName; } set { characterProperties.FontName = value; } }
		public string FontNameAscii { get { return characterProperties.FontNameAscii; } set { characterProperties.FontNameAscii = value; } }
		public string FontNameHighAnsi { get { return characterProperties.FontNameHighAnsi; } set { characterProperties.FontNameHighAnsi = value; } }
		public string FontNameComplexScript { get { return characterProperties.FontNameComplexScript; } set { characterProperties.FontNameComplexScript = value; } }
		public string FontNameEastAsia { get { return characterProperties.FontNameEastAsia; } set { characterProperties.FontNameEastAsia = value; } }
		public ThemeFont? ThemeFontAscii { get { return characterProperties.ThemeFontAscii; } set { characterProperties.ThemeFontAscii = value; } }
		public ThemeFont? ThemeFontHighAnsi { get { return characterProperties.ThemeFontHighAnsi; } set { characterProperties.ThemeFontHighAnsi = value; } }
		public ThemeFont? ThemeFontComplexScript { get { return characterProperties.ThemeFontComplexScript; } set { characterProperties.ThemeFontComplexScript = value; } }
		public ThemeFont? ThemeFontEastAsia { get { return characterProperties.ThemeFontEastAsia; } set { characterProperties.ThemeFontEastAsia = value; } }
		public float? FontSize { get { return characterProperties.FontSize; } set { characterProperties.FontSize = value; } }
		public bool? Bold { get { return characterProperties.Bold; } set { characterProperties.Bold = value; } }
		public bool? Italic { get { return characterProperties.Italic; } set { characterProperties.Italic = value; } }
		public bool? Superscript { get { return characterProperties.Superscript; } set { characterProperties.Superscript = value; } }
		public bool? Subscript { get { return characterProperties.Subscript; } set { characterProperties.Subscript = value; } }
		public bool? AllCaps { get { return characterProperties.AllCaps; } set { characterProperties.AllCaps = value; } }
		public bool? SmallCaps { get { return characterProperties.SmallCaps; } set { characterProperties.SmallCaps = value; } }
		public int? Spacing { get { return characterProperties.Spacing; } set { characterProperties.Spacing = value; } }
		public float? KerningThreshold { get { return characterProperties.KerningThreshold; } set { characterProperties.KerningThreshold = value; } }
		public int? Scale { get { return characterProperties.Scale; } set { characterProperties.Scale = value; } }
		public float? Position { get { return characterProperties.Position; } set { characterProperties.Position = value; } }
		public bool? SnapToGrid { get { return characterProperties.SnapToGrid; } set { characterProperties.SnapToGrid = value; } }
		public UnderlineType? Underline { get { return characterProperties.Underline; } set { characterProperties.Underline = value; } }
		public StrikeoutType? Strikeout { get { return characterProperties.Strikeout; } set { characterProperties.Strikeout = value; } }
		public Color? UnderlineColor { get { return characterProperties.UnderlineColor; } set { characterProperties.UnderlineColor = value; } }
		public Color? ForeColor { get { return characterProperties.ForeColor; } set { characterProperties.ForeColor = value; } }
		public Color? BackColor { get { return characterProperties.BackColor; } set { characterProperties.BackColor = value; } }
		public Color? HighlightColor { get { return characterProperties.HighlightColor; } set { characterProperties.HighlightColor = value; } }
		public bool? Hidden { get { return characterProperties.Hidden; } set { characterProperties.Hidden = value; } }
		public CYMENEX.IxriVik.Model.LangInfo? Language { get { return characterProperties.Language; } set { characterProperties.Language = value; } }
		public bool? NoProof { get { return characterProperties.NoProof; } set { characterProperties.NoProof = value; } }
		/// <summary>
		/// Both overloads forward to the wrapper; the mask overload passes along which properties
		/// to reset.
		/// </summary>
		public virtual void Reset() {
			this.characterProperties.Reset();
		}
		public virtual void Reset(CharacterPropertiesMask mask) {
			this.characterProperties.Reset(mask);
		}
		/// <summary>
		/// Any CharacterPropertiesBase can be the source, including another NativeCharacterStyle,
		/// since this class implements that interface.
		/// </summary>
		public void Assign(CharacterPropertiesBase source) {
			this.characterProperties.Assign(source);
		}
		#endregion
	}
}
