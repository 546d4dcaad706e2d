/*
 * Supplies the property grid's colours from the active skin. The vertical-grid skin is looked up
 * once from the provider at construction, and each colour property indexes one of its elements on
 * every call. View and selection colours map system colours through the common skin instead.
 * Selection colours switch between highlight and inactive-caption variants depending on whether
 * the grid holds focus.
 */
using System.Drawing;
using System.Windows.Forms;


namespace CYMENEX.XtraEditors.Designer.Utils {
	public class SkinPainter : BasePainter {
		CYMENEX.Skins.ISkinProvider provider;
		CYMENEX.Skins.Skin skin;
		public SkinPainter(DXPropertyGridEx control, CYMENEX.Skins.ISkinProvider lookAndFeel)
			: base(control) {
			
			this.provider = lookAndFeel;
			// The vertical-grid skin is resolved once here, and the Get…Color helpers index into
			// this cached instance.
			this.skin = CYMENEX.Skins.VGridSkins.GetSkin(provider);
		}
		CYMENEX.Skins.SkinElement GetCategoryColor() { return skin[CYMENEX.Skins.VGridSkins.SkinCategory];}
		CYMENEX.Skins.SkinElement GetRowColor() { return skin[CYMENEX.Skins.VGridSkins.SkinRow]; } 
		CYMENEX.Skins.SkinElement GetLineColor() { return skin[CYMENEX.Skins.VGridSkins.SkinGridLine];}
        CYMENEX.Skins.SkinElement GetBorderColor() { return skin[CYMENEX.Skins.VGridSkins.SkinBorder]; }
        CYMENEX.Skins.SkinElement GetSelectColor() { return skin[CYMENEX.Skins.VGridSkins.SkinBandBorder]; }
		public override Color BackColor { get { return GetCategoryColor().Color.GetBackColor(); } }
        public override Color ForeColor { get { return CYMENEX.LookAndFeel.LookAndFeelHelper.GetSystemColorEx(provider, System.Drawing.SystemColors.WindowText); } }
		public override Color LineColor { get { return GetLineColor().Color.GetBackColor(); } }
		/// <summary>
		/// Unlike the other element-based colours, this one takes the element's border colour
		/// rather than its background.
		/// </summary>
		public override Color BorderColor { get { return GetBorderColor().Border.All; } }
		public override Color ViewColor { get { return CYMENEX.Skins.CommonSkins.GetSkin(this.provider).TranslateColor(SystemColors.Window); } }
		public override Color SelectColor {
			get {
				// ContainsFocus is also true when a child of the grid, such as an in-place editor,
				// has focus, so the active highlight stays while editing.
				if (propertyGrid.ContainsFocus)
					return CYMENEX.Skins.CommonSkins.GetSkin(this.provider).TranslateColor(SystemColors.Highlight);
				return CYMENEX.Skins.CommonSkins.GetSkin(this.provider).TranslateColor(SystemColors.InactiveCaption);
			}
		}
		public override Color SelectForeColor {
			get {
				if (propertyGrid.ContainsFocus)
					return CYMENEX.Skins.CommonSkins.GetSkin(this.provider).TranslateColor(SystemColors.HighlightText);
				return CYMENEX.Skins.CommonSkins.GetSkin(this.provider).TranslateColor(SystemColors.InactiveCaptionText);
			}
		}
	}
}
