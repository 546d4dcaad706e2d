/*
 * Paints a DynamicItemsControl: after the base content, each row from the view info's Items is
 * drawn in list order, background first and then its text in the row's appearance inside its
 * padded text bounds.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Drawing;
namespace CYMENEX.XtraEditors.Controls {
	internal class DynamicItemsControlPainter : BaseControlPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			base.DrawContent(info);
			DrawItems(info);
		}
		protected void DrawItems(ControlGraphicsInfoArgs info) {
			foreach(DynamicItemsControlItemInfo item in ((DynamicItemsControlViewInfo)info.ViewInfo).Items) {
				DrawItem(info, item);
			}
		}
		protected void DrawItem(ControlGraphicsInfoArgs info, DynamicItemsControlItemInfo item) {
			DrawItemBackgound(info, item);
			DrawItemContent(info, item);
		}
		protected void DrawItemContent(ControlGraphicsInfoArgs info, DynamicItemsControlItemInfo item) {
			item.Appearance.DrawString(info.Cache, item.Text, item.TextBounds);
		}
		protected void DrawItemBackgound(ControlGraphicsInfoArgs info, DynamicItemsControlItemInfo item) {
			SkinElementInfo bgInfo = item.GetBackgroundInfo();
			// A non-null skin element means the row is hot, selected or disabled; Normal rows get
			// null from the view info and are filled with their plain appearance instead.
			if(bgInfo != null) {
				ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, bgInfo);
				return;
			}
			item.Appearance.FillRectangle(info.Cache, item.Bounds);
		}
	}
}
