/*
 * SkinObject holds the descriptive data of one built-in skin: name, type, category, appearance and
 * order, all read-only after construction. The shorter constructors chain to the five-argument
 * one, supplying -1 for a missing order and Default for a missing appearance. The extension method
 * maps categories to display text and is used by DisplayCategory.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace CYMENEX.Skins {
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public static class SkinCategoryDisplayNameExtension {
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public static string GetDisplayName(this SkinCategory skinCategory) {
			switch (skinCategory) {
				case SkinCategory.SVG:
					return "Vector";
				case SkinCategory.LatestOfficeSkins:
					return "Latest Office skins";
				case SkinCategory.VisualStudio:
					return "Visual Studio";
				case SkinCategory.PreviousOfficeSkins:
					return "Previous Office skins";
				case SkinCategory.ThematicFlat:
					return "Thematic Flat";
				case SkinCategory.RetroFlat:
					return "Retro Flat";
				case SkinCategory.Retro3D:
					return "Retro 3D";
			}
			// Categories without a case here, such as Seasonal or Thematic, are displayed under
			// their enum identifier.
			return skinCategory.ToString();
		}
	}
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public class SkinObject {
		string name;
		SkinType type;
		int order;
		SkinAppearanceType appearanceType;
		SkinCategory skinCategory;
		/// <summary>
		/// With no order given, the order becomes -1, which SkinCollectionHelper.GetSkinOrder also
		/// returns for unknown names.
		/// </summary>
		public SkinObject(string name, SkinType type, SkinCategory skinCategory) : this(name, type, skinCategory, -1) { }
		public SkinObject(string name, SkinType type, SkinCategory skinCategory, SkinAppearanceType appearanceType) : this(name, type, skinCategory, appearanceType, -1) { }
		/// <summary>
		/// An order given without an appearance pairs with SkinAppearanceType.Default. That differs
		/// from the None that SkinCollectionHelper reports for unknown names.
		/// </summary>
		public SkinObject(string name, SkinType type, SkinCategory skinCategory, int order) : this(name, type, skinCategory, SkinAppearanceType.Default, order) { }
		public SkinObject(string name, SkinType type, SkinCategory skinCategory, SkinAppearanceType appearanceType, int order) {
			this.name = name;
			this.type = type;
			this.order = order;
			this.appearanceType = appearanceType;
			this.skinCategory = skinCategory;
		}
		public string SkinName { get { return name; } }
		public SkinType SkinType { get { return type; } }
		public int Order { get { return order; } }
		public SkinAppearanceType AppearanceType { get { return appearanceType; } }
		public SkinCategory SkinCategory { get { return skinCategory; } }
		/// <summary>
		/// Recomputed on every read from the stored category through GetDisplayName, so it always
		/// matches SkinCategory.
		/// </summary>
		public string DisplayCategory { get { return skinCategory.GetDisplayName(); } }
	}
}
