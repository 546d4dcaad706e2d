/*
 * Paints group panel borders and backgrounds from skin elements. SkinGroupBorderObjectInfoArgs
 * adds group info, image attributes and a colour matrix to the border arguments. Both group
 * painters cast their ObjectInfoArgs to that type, so they need it to be passed in.
 * SkinGroupEmptyBorderPainter draws the no-border panel element unless the user draws the
 * background. SkinGroupBorderPainter picks an element from caption visibility and group style,
 * then draws it rotated to match the caption location. Separately, an XP argument holder and an
 * expand-button theme painter map the button state to a theme state id.
 */
using System.Text;
using System.Drawing;
using System.Drawing.Design;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
namespace CYMENEX.Utils.Drawing
{
#pragma warning disable 1591

	public class SkinGroupBorderObjectInfoArgs : BorderObjectInfoArgs {
		GroupObjectInfoArgs groupInfo;
		ImageAttributes attributes;
		public SkinGroupBorderObjectInfoArgs(GroupObjectInfoArgs groupInfo, GraphicsCache cache, AppearanceObject appearance, Rectangle bounds, ObjectState state)
			: base(cache, appearance, bounds, state) {
			this.groupInfo = groupInfo;
		}
		public GroupObjectInfoArgs GroupInfo { get { return groupInfo; } }
		public ImageAttributes Attributes {
			get { return attributes; }
			set { attributes = value; }
		}
		public System.Drawing.Imaging.ColorMatrix ColorMatrix { get; set; }
		/// <summary>
		/// The nested group info is moved by the same amount so its coordinates stay aligned with
		/// the border. A null group info is skipped.
		/// </summary>
		public override void OffsetContent(int x, int y) {
			base.OffsetContent(x, y);
			if(groupInfo != null)
				groupInfo.OffsetContent(x, y);
		}
	}

	public class SkinGroupEmptyBorderPainter : EmptyBorderPainter {
		CYMENEX.Skins.ISkinProvider provider;
		public SkinGroupEmptyBorderPainter(CYMENEX.Skins.ISkinProvider provider) {
			this.provider = provider;
		}
		public CYMENEX.Skins.ISkinProvider Provider { get { return provider; } }
		public override void DrawObject(ObjectInfoArgs e) {
			// This is a direct cast, so any other argument type throws InvalidCastException.
			SkinGroupBorderObjectInfoArgs ee = (SkinGroupBorderObjectInfoArgs)e;
			CYMENEX.Skins.SkinElementInfo ei = new CYMENEX.Skins.SkinElementInfo(GetNoBorderGroupSkinElement(ee.GroupInfo), e.Bounds);
			ei.BackAppearance = ee.Appearance;
			DrawNoBorderBackground(e, ei);
		}
		protected virtual void DrawNoBorderBackground(ObjectInfoArgs e, CYMENEX.Skins.SkinElementInfo elementInfo) {
			// When the group draws its own background, the skin element is not painted at all.
			if(((SkinGroupBorderObjectInfoArgs)e).GroupInfo.DrawUserBackground)
				return;
			ObjectPainter.DrawObject(e.Cache, CYMENEX.Skins.SkinElementPainter.Default, elementInfo);
		}
		protected virtual CYMENEX.Skins.SkinElement GetNoBorderGroupSkinElement(GroupObjectInfoArgs info) {
			return GetSkin()[CYMENEX.Skins.CommonSkins.SkinGroupPanelNoBorder];
		}
		CYMENEX.Skins.Skin GetSkin() { return CYMENEX.Skins.CommonSkins.GetSkin(Provider); }
	}
	public class SkinGroupBorderPainter : CYMENEX.Skins.SkinBorderPainter {
		SkinGroupObjectPainter groupPainter;
		public SkinGroupBorderPainter(SkinGroupObjectPainter groupPainter, CYMENEX.Skins.ISkinProvider provider)
			: base(provider) {
			this.groupPainter = groupPainter;
		}
		protected override CYMENEX.Skins.SkinElementInfo CreateInfo(ObjectInfoArgs e) {
			SkinGroupBorderObjectInfoArgs ee = (SkinGroupBorderObjectInfoArgs)e;
			// The colour matrix from the arguments is copied into the element info, so the skin
			// image is drawn with that colour transform.
			return new CYMENEX.Skins.SkinElementInfo(GetPanelSkinElement(ee.GroupInfo)) { ColorMatrix = ee.ColorMatrix };
		}
		protected override void DrawObjectCore(CYMENEX.Skins.SkinElementInfo info, ObjectInfoArgs e) {
			SkinGroupBorderObjectInfoArgs ee = e as SkinGroupBorderObjectInfoArgs;
			RotateObjectPaintHelper helper = RotateObjectPaintHelper.Instance;
			// The rotate/flip type is derived from the caption location, so one skin element can
			// serve captions on any side.
			RotateFlipType rft = helper.RotateFlipTypeByCaptionLocation(ee.GroupInfo.CaptionLocation, true);
			helper.DrawRotated(e.Cache, info, CYMENEX.Skins.SkinElementPainter.Default, rft);
		}
		protected virtual Color GetActualBorderColor(GroupObjectInfoArgs info) {
			// A border colour set on the caption appearance takes priority; otherwise the panel
			// appearance's colour is used, each resolved through the skin provider.
			if(!info.AppearanceCaption.BorderColor.IsEmpty)
				return info.AppearanceCaption.GetBorderColor(Provider);
			return info.Appearance.GetBorderColor(Provider);
		}
		CYMENEX.Skins.SkinElement GetPanelSkinElementCore(CYMENEX.Utils.GroupStyle groupStyle) {
			// Default is resolved from a skin option string: "Light" and "Title" map to their
			// styles, and anything else becomes Card. Card then falls through to the
			// SkinGroupPanelTop element.
			if(groupStyle == CYMENEX.Utils.GroupStyle.Default) {
				switch(GetSkin().Properties.GetString(CYMENEX.Skins.CommonSkins.OptGroupStyle)) {
					case "Light": groupStyle = CYMENEX.Utils.GroupStyle.Light; break;
					case "Title": groupStyle = CYMENEX.Utils.GroupStyle.Title; break;
					default: groupStyle = CYMENEX.Utils.GroupStyle.Card; break;
				}
			}
			switch(groupStyle) {
				// If the skin has no Light or Title element (null), SkinGroupPanelTop is used
				// instead.
				case CYMENEX.Utils.GroupStyle.Light: return GetSkin()[CYMENEX.Skins.CommonSkins.SkinGroupPanelLight] ?? GetSkin()[CYMENEX.Skins.CommonSkins.SkinGroupPanelTop];
				case CYMENEX.Utils.GroupStyle.Title: return GetSkin()[CYMENEX.Skins.CommonSkins.SkinGroupPanelTitle] ?? GetSkin()[CYMENEX.Skins.CommonSkins.SkinGroupPanelTop];
			}
			return GetSkin()[CYMENEX.Skins.CommonSkins.SkinGroupPanelTop];
		}
		protected virtual CYMENEX.Skins.SkinElement GetPanelSkinElement(GroupObjectInfoArgs info) {
			// Without a caption, the plain SkinGroupPanel element is used regardless of group
			// style.
			if(info.ShowCaption)
				return GetPanelSkinElementCore(info.GroupStyle);
			return GetSkin()[CYMENEX.Skins.CommonSkins.SkinGroupPanel];
		}
		CYMENEX.Skins.Skin GetSkin() { return CYMENEX.Skins.CommonSkins.GetSkin(Provider); }
	}
	public class XPObjectInfoArgs : ObjectInfoArgs {
		CYMENEX.Utils.WXPaint.WXPPainterArgs drawArgs;
		public XPObjectInfoArgs() { }
		public CYMENEX.Utils.WXPaint.WXPPainterArgs DrawArgs { get { return drawArgs; } set { drawArgs = value; } }
	}
	public class ExpandButtonWindowsXpPainter : XPObjectPainter {
		/// <summary>
		/// Returns theme state 0 for arguments that are not a button info, 2 for an unchecked
		/// button and 1 for a checked one.
		/// </summary>
		protected override int CalcThemeStateId(ObjectInfoArgs e) {
			CYMENEX.XtraEditors.ButtonPanel.BaseButtonInfo ee = e as CYMENEX.XtraEditors.ButtonPanel.BaseButtonInfo;
			if(ee == null)
				return 0;
			if(!ee.Button.Properties.Checked)
				return 2;
			return 1;
		}
	}
}
