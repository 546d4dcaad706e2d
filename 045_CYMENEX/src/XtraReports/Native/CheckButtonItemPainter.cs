/*
 * Picks which skin image a check button draws by mapping its state and checked flag to an image
 * index.
 */
using CYMENEX.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraReports.Native
{
	internal class CheckButtonItemPainter : LayoutItemButtonPainter
	{
		public CheckButtonItemPainter(ObjectState notDrawButtonState, bool notDrawButtonOnNormalState) : base(notDrawButtonState, notDrawButtonOnNormalState) { }
		protected override void SkinElementInfoModification(BaseButtonViewInfo viewInfo, SkinElementInfo sinfo)
		{
			// Later matches overwrite earlier ones, and a state matching none, such as Pressed
			// alone, keeps its existing index.
			if(viewInfo.State == ObjectState.Hot)
			{
				sinfo.ImageIndex = 1;
			}
			if(viewInfo.State == ObjectState.Normal)
			{
				sinfo.ImageIndex = 0;
			}
			if(viewInfo.State == (ObjectState.Hot | ObjectState.Pressed)||(((object)viewInfo.OwnerControl is CheckButtonItem)&&((CheckButtonItem)(object)viewInfo.OwnerControl).Checked))
			{
				sinfo.ImageIndex = 2;
			}
			// Disabled is tested last, so it wins even over a checked owner.
			if(viewInfo.State == ObjectState.Disabled) sinfo.ImageIndex = 3;
		}
	}
}
