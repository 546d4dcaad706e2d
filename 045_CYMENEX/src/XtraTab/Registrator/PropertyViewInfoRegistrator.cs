/*
 * Supplies the PropertyView tab style by overriding the BaseViewInfoRegistrator factory methods.
 * They return this view's tab painter, header view info and page client border painter, a shared
 * side-header border painter, and an editor-button painter for close buttons.
 * RegisterDefaultAppearances refills the given table with one AppearanceDefault per
 * TabPageAppearance state, built from system colors.
 */
using System.Collections;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraTab.Drawing;
using CYMENEX.XtraTab.ViewInfo;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraTab.Registrator
{
	public class PropertyViewInfoRegistrator : BaseViewInfoRegistrator
	{
		public override string ViewName { get { return "PropertyView"; } }
		public override BaseTabPainter CreatePainter(IXtraTab tabControl) { return new PropertyViewTabPainter(tabControl); }
		public override ObjectPainter CreateClosePageButtonPainter(IXtraTab tabControl) {
			// Close-page buttons use the shared editor-button painter for the UltraFlat border
			// style; the tabControl argument is not consulted.
			return EditorButtonHelper.GetPainter(BorderStyles.UltraFlat);
		}
		public override BaseTabHeaderViewInfo CreateHeaderViewInfo(BaseTabControlViewInfo viewInfo) { return new PropertyViewTabHeaderViewInfo(viewInfo); }
		protected internal override void RegisterDefaultAppearances(IXtraTab tabControl, Hashtable appearances) {
			// Clearing first means the table ends up holding only the seven entries set below,
			// whatever was stored in it before.
			appearances.Clear();
			appearances[TabPageAppearance.TabControl] = new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, 
				CYMENEX.Utils.HorzAlignment.Center, CYMENEX.Utils.VertAlignment.Center);
			appearances[TabPageAppearance.PageClient] = new AppearanceDefault(SystemColors.ControlText, SystemColors.Window, SystemColors.Highlight, Color.Empty, CYMENEX.Utils.HorzAlignment.Center, CYMENEX.Utils.VertAlignment.Center);
			appearances[TabPageAppearance.PageHeader] = new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, 
				SystemColors.GrayText, Color.Empty, CYMENEX.Utils.HorzAlignment.Center, CYMENEX.Utils.VertAlignment.Center);
			// The active header is the only state given a font: a new bold Font derived from
			// AppearanceObject.DefaultFont, created on every call. Like the page client, it uses
			// the Window color instead of Control.
			appearances[TabPageAppearance.PageHeaderActive] = new AppearanceDefault(SystemColors.ControlText, SystemColors.Window, SystemColors.Highlight, Color.Empty, new Font(AppearanceObject.DefaultFont, FontStyle.Bold), 
				CYMENEX.Utils.HorzAlignment.Center, CYMENEX.Utils.VertAlignment.Center);
			appearances[TabPageAppearance.PageHeaderPressed] = new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, 
				CYMENEX.Utils.HorzAlignment.Center, CYMENEX.Utils.VertAlignment.Center);
			appearances[TabPageAppearance.PageHeaderHotTracked] = new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, 
				CYMENEX.Utils.HorzAlignment.Center, CYMENEX.Utils.VertAlignment.Center);
			// Disabled headers differ from the pressed and hot-tracked entries only in taking
			// GrayText as the first color.
			appearances[TabPageAppearance.PageHeaderDisabled] = new AppearanceDefault(SystemColors.GrayText, SystemColors.Control,
				CYMENEX.Utils.HorzAlignment.Center, CYMENEX.Utils.VertAlignment.Center);
		}		
		public override BorderPainter CreatePageClientBorderPainter() { return new PropertyViewClientBorderPainter(); }
		/// <summary>
		/// The header row reuses the side-header border painter rather than a PropertyView-specific
		/// one.
		/// </summary>
		public override BorderPainter CreateHeaderRowBorderPainter() { return new SideHeaderRowBorderPainter(); }
		}
}
