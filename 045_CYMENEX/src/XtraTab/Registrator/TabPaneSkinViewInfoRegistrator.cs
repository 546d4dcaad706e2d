/*
 * Supplies the TabPane tab style: its control view info, painter and header view info, plus
 * skin-based default appearances. RegisterDefaultAppearances lets the inherited skin registrator
 * fill the table. It then fetches the navigation pane skin for the control's LookAndFeel and
 * overrides the fore color of the hot-tracked and pressed header entries. Each color lookup tries
 * a dedicated skin color, then the tab pane button element's fore color, and otherwise keeps the
 * inherited color.
 */
using System.Collections;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.XtraTab.Drawing;
using CYMENEX.XtraTab.ViewInfo;

namespace CYMENEX.XtraTab.Registrator
{
	public class TabPaneSkinViewInfoRegistrator : SkinViewInfoRegistrator {
		public override string ViewName { get { return "TabPane"; } }
		public override BaseTabControlViewInfo CreateViewInfo(IXtraTab tabControl) { return new TabPaneSkinTabControlViewInfo(tabControl); }
		public override BaseTabPainter CreatePainter(IXtraTab tabControl) { return new TabPaneSkinTabPainter(tabControl); }
		public override BaseTabHeaderViewInfo CreateHeaderViewInfo(BaseTabControlViewInfo viewInfo) { return new TabPaneSkinTabHeaderViewInfo(viewInfo); }
		/// <summary>
		/// Virtual, so a subclass can return a different skin for the color lookups below.
		/// </summary>
		protected virtual Skin GetNavigationPaneSkin(ISkinProvider skinProvider) {
			return NavigationPaneSkins.GetSkin(skinProvider);
		}
		protected internal override void RegisterDefaultAppearances(IXtraTab tabControl, Hashtable appearances) {
			// The base call must come first, because the casts below read the PageHeaderHotTracked
			// and PageHeaderPressed entries that it stores.
			base.RegisterDefaultAppearances(tabControl, appearances);
			Skin navigationPaneSkin = GetNavigationPaneSkin(tabControl.LookAndFeel);
			AppearanceDefault hotActive = (AppearanceDefault)appearances[TabPageAppearance.PageHeaderHotTracked];
			hotActive.ForeColor = GetSkinHotColor(navigationPaneSkin, hotActive.ForeColor);
			AppearanceDefault pressed = (AppearanceDefault)appearances[TabPageAppearance.PageHeaderPressed];
			pressed.ForeColor = GetSkinPressedColor(navigationPaneSkin, pressed.ForeColor);
		}
		/// <summary>
		/// Lookup order: the skin's TabPaneButtonHotColor if present, else the SkinTabPaneButton
		/// element's fore color, else defaultColor. For example, a skin lacking that color but
		/// having the element yields the element's fore color.
		/// </summary>
		protected virtual Color GetSkinHotColor(Skin navigationPaneSkin, Color defaultColor) {
			if(navigationPaneSkin.Colors.Contains(NavigationPaneSkins.TabPaneButtonHotColor))
				return navigationPaneSkin.Colors.GetColor(NavigationPaneSkins.TabPaneButtonHotColor, defaultColor);
			SkinElement element = navigationPaneSkin[NavigationPaneSkins.SkinTabPaneButton];
			if(element == null) return defaultColor;
			return element.Color.GetForeColor();
		}
		/// <summary>
		/// Same three-step lookup with the pressed color key. A skin with neither dedicated color
		/// but with the button element gives hot and pressed headers the same fore color.
		/// </summary>
		protected virtual Color GetSkinPressedColor(Skin navigationPaneSkin, Color defaultColor) {
			if(navigationPaneSkin.Colors.Contains(NavigationPaneSkins.TabPaneButtonPressedColor))
				return navigationPaneSkin.Colors.GetColor(NavigationPaneSkins.TabPaneButtonPressedColor, defaultColor);
			SkinElement element = navigationPaneSkin[NavigationPaneSkins.SkinTabPaneButton];
			if(element == null) return defaultColor;
			return element.Color.GetForeColor();
		}
	}
}
