/*
 * Builds the skin element info for a splitter, choosing the vertical or horizontal element and
 * picking image and glyph frames from hover state, collapse support and inversion.
 */
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Drawing {
	public class SkinSplitterPainter : SkinCustomPainter {
		public SkinSplitterPainter(ISkinProvider provider) : base(provider) { }
		protected override SkinElementInfo CreateInfo(ObjectInfoArgs e) {
			SplitterInfoArgs er = e as SplitterInfoArgs;
			var skinElement = CommonSkins.GetSkin(Provider)[er.IsVertical ? CommonSkins.SkinSplitter : CommonSkins.SkinSplitterHorz];
			var info = new SkinElementInfo(skinElement, e.Bounds) { State = e.State };
			int state = 0;
			state = 0;
			if (info.State == ObjectState.Hot) state = 1;
			if(info.Element.Glyph != null && info.Element.Glyph.ImageCount == 6 && er.IsCollapsable)
				info.GlyphIndex = (er.Inverted ? 2 : 1) * 2 + state;
			info.ImageIndex = state;
			if(info.Element.Image != null && info.Element.Image.ImageCount == 6 && er.IsCollapsable)
				info.ImageIndex = (er.Inverted ? 2 : 1) * 2 + state;
			// ShowSplitGlyph, defaulting to the skin's OptShowSplitGlyph, decides glyph drawing
			// only when no collapse frame was chosen.
			if(info.GlyphIndex < 2)
				info.AllowDrawGlyph = er.ShowSplitGlyph.ToBoolean(skinElement.Properties.GetBoolean(CommonSkins.OptShowSplitGlyph, true));
			return info;
		}
	}
}
