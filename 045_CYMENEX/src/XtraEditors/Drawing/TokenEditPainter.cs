/*
 * Paints a token editor. The owner edit can take over content, background, border and
 * focus-rectangle drawing. Content is clipped to the editor bounds. It shows the null text or,
 * otherwise, each visible token as background, then glyph, then description. Each token part
 * raises a custom-draw event whose args hold the default drawing as a delegate, and DefaultDraw is
 * called on them after the event. The glyph's skin element and image index come from combining the
 * token's state with the glyph's own state.
 */
namespace CYMENEX.XtraEditors.Drawing {
	using System.Drawing;

	using CYMENEX.Data;
	using CYMENEX.Drawing;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Animation;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Drawing.Animation;
	using CYMENEX.Utils.Drawing.Helpers;
	using CYMENEX.Skins;
	using CYMENEX.Skins.Helpers;
	using CYMENEX.XtraEditors.Calendar;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraEditors.ViewInfo;
	public class TokenEditPainter : BaseEditPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			var vi = (TokenEditViewInfo)info.ViewInfo;
			// Tokens are clipped to the editor bounds. The finally block restores the clip even on
			// the early returns below.
			GraphicsClipState state = info.Cache.ClipInfo.SaveAndSetClip(vi.Bounds);
			try {
				base.DrawContent(info);
				TokenEdit edit = vi.OwnerEdit;
				if(edit != null) {
					// The base content is already drawn. If the owner edit handles the rest, the
					// null text and tokens are skipped.
					if(edit.ProcessDrawContent(info)) return;
				}
				// When the null text is shown, no tokens are drawn.
				if(vi.ShouldDrawNullText) {
					DrawNullText(info);
					return;
				}
				foreach(TokenEditTokenInfo tokenInfo in vi.VisibleItems) {
					DoDrawToken(info, tokenInfo);
				}
			}
			finally {
				info.Cache.ClipInfo.RestoreClipRelease(state);
			}
		}
		protected override bool ProcessDrawBackground(ControlGraphicsInfoArgs info) {
			var vi = (TokenEditViewInfo)info.ViewInfo;
			// Reports the background as handled only when an owner edit exists and handles it.
			return vi.OwnerEdit != null && vi.OwnerEdit.ProcessDrawBackground(info);
		}
		protected override void DrawBorder(ControlGraphicsInfoArgs info) {
			var vi = (TokenEditViewInfo)info.ViewInfo;
			// With no owner edit in advanced mode, no border is drawn at all.
			if(vi.OwnerEdit == null && vi.RequestUseAdvancedMode()) return;
			if(vi.OwnerEdit != null && vi.OwnerEdit.ProcessDrawBorder(info)) return;
			base.DrawBorder(info);
		}
		protected override void DrawBackgroundCore(ControlGraphicsInfoArgs info) {
			var vi = info.ViewInfo as TokenEditViewInfo;
			// The base background is used when the view info is not a token view info or advanced
			// mode is off.
			if(vi == null || !vi.RequestUseAdvancedMode()) {
				base.DrawBackgroundCore(info);
				return;
			}
			// The skin background covers BorderRect only when there is no owner edit or an error
			// icon is shown, and the view info requests the skin element. Every other case falls
			// back to the base.
			if(vi.OwnerEdit == null || !vi.ErrorIconBounds.IsEmpty) {
				if(vi.DrawBackgroundSkinElement) {
					vi.BackgroundPainter.Draw(info.Cache, info.ViewInfo.BorderRect);
					return;
				}
			}
			base.DrawBackgroundCore(info);
		}
		protected override void DrawFocusRectCore(ControlGraphicsInfoArgs info) {
			var vi = info.ViewInfo as TokenEditViewInfo;
			if(vi.OwnerEdit != null && vi.OwnerEdit.ProcessDrawFocusRect(info)) return;
			base.DrawFocusRectCore(info);
		}
		protected virtual void DoDrawToken(ControlGraphicsInfoArgs info, TokenEditTokenInfo tokenInfo) {
			// The description is drawn last, so it appears over the background and glyph.
			DoDrawBackground(info, tokenInfo);
			DoDrawGlyph(info, tokenInfo);
			DoDrawDescription(info, tokenInfo);
		}
		protected virtual void DoDrawBackground(ControlGraphicsInfoArgs info, TokenEditTokenInfo tokenInfo) {
			TokenEditViewInfo viewInfo = (TokenEditViewInfo)info.ViewInfo;
			// The event args carry the token's bounds, description and value so handlers can draw
			// the token themselves.
			var e = new TokenEditCustomDrawTokenBackgroundEventArgs(info.Cache, tokenInfo.Bounds, tokenInfo.Token.Description, tokenInfo.Token.Value, tokenInfo);
			e.SetDefaultDraw(x => {
				// Only tokens whose state is exactly Normal or Disabled get no skin background.
				// Hot, selected or combined states do get one.
				if(tokenInfo.State == ObjectState.Disabled || tokenInfo.State == ObjectState.Normal) return;
				ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, GetBackgroundInfo(viewInfo, tokenInfo));
			});
			viewInfo.Item.RaiseCustomDrawTokenBackground(e);
			// Handlers run first through the raise call, then DefaultDraw is invoked on the same
			// args.
			e.DefaultDraw();
		}
		protected virtual SkinElementInfo GetBackgroundInfo(TokenEditViewInfo viewInfo, TokenEditTokenInfo tokenInfo) {
			SkinElement element = viewInfo.GetEditorSkinElement(EditorsSkins.SkinTokenEdit);
			// The common highlighted-item element is the fallback when the skin has no token
			// element.
			if(element == null) element = viewInfo.GetCommonSkinElement(CommonSkins.SkinHighlightedItem);
			int imageIndex = 0;
			SkinElementInfo info = new SkinElementInfo(element, tokenInfo.Bounds);
			if(tokenInfo.State.HasFlag(ObjectState.Hot)) imageIndex = 0;
			// Selected is checked after Hot, so a token that is both Hot and Selected gets image
			// 1.
			if(tokenInfo.State.HasFlag(ObjectState.Selected)) imageIndex = 1;
			info.ImageIndex = imageIndex;
			return info;
		}
		protected virtual void DoDrawDescription(ControlGraphicsInfoArgs info, TokenEditTokenInfo tokenInfo) {
			TokenEditViewInfo viewInfo = (TokenEditViewInfo)info.ViewInfo;
			var e = new TokenEditCustomDrawTokenTextEventArgs(info.Cache, tokenInfo.Bounds, tokenInfo.Token.Description, tokenInfo.Token.Value, tokenInfo);
			e.SetDefaultDraw(x => {
				var itemAppearance = tokenInfo.PaintAppearance;
				// The description is drawn with a no-wrap string format into its own bounds.
				itemAppearance.DrawString(info.Cache, tokenInfo.Description, tokenInfo.DescriptionBounds, itemAppearance.GetStringFormat(TextOptions.DefaultOptionsNoWrapEx));
			});
			viewInfo.Item.RaiseCustomDrawTokenText(e);
			e.DefaultDraw();
		}
		protected virtual void DoDrawGlyph(ControlGraphicsInfoArgs info, TokenEditTokenInfo tokenInfo) {
			TokenEditViewInfo viewInfo = (TokenEditViewInfo)info.ViewInfo;
			var e = new TokenEditCustomDrawTokenGlyphEventArgs(info.Cache, tokenInfo.GlyphBounds, tokenInfo.Bounds, tokenInfo.Token.Description, tokenInfo.Token.Value, tokenInfo);
			e.SetDefaultDraw(x => {
				// The glyph is drawn only when the item's ShowTokenGlyph is set.
				if(viewInfo.Item.ShowTokenGlyph) ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, GetGlyphInfo(viewInfo, tokenInfo));
			});
			viewInfo.Item.RaiseCustomDrawTokenGlyph(e);
			e.DefaultDraw();
		}
		protected virtual void DrawNullText(ControlGraphicsInfoArgs info) {
			TokenEditViewInfo vi = info.ViewInfo as TokenEditViewInfo;
			AppearanceObject appearance = vi.PaintAppearance;
			// The null text uses the editor's paint appearance, fore brush and default text
			// options within TextRect.
			appearance.DrawString(info.Cache, vi.NullText, vi.TextRect, appearance.GetForeBrush(info.Cache), appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
		}
		protected virtual SkinElementInfo GetGlyphInfo(TokenEditViewInfo viewInfo, TokenEditTokenInfo tokenInfo) {
			SkinElementInfo res = new SkinElementInfo(GetGlyphSkinElement(viewInfo, tokenInfo.State));
			res.ImageIndex = GetGlyphImageIndex(viewInfo, tokenInfo);
			res.Bounds = tokenInfo.GlyphBounds;
			return res;
		}
		protected internal SkinElement GetGlyphSkinElement(TokenEditViewInfo viewInfo, ObjectState objectState) {
			// The navigator element is the fallback when the skin has no close-button element.
			return GetTokenEditCloseButtonElement(viewInfo, objectState) ?? viewInfo.GetEditorSkinElement(EditorsSkins.SkinNavigator);
		}
		protected internal SkinElement GetTokenEditCloseButtonElement(TokenEditViewInfo viewInfo, ObjectState objectState) {
			// Because && binds tighter than ||, the selected element is used when the token is
			// hot. It is also used when a grid in-place editor's cell is selected in a focused
			// grid while the editor itself is not focused. If the selected element is missing, the
			// plain close button is used.
			if(objectState.HasFlag(ObjectState.Hot) || viewInfo.InplaceType == InplaceType.Grid && viewInfo.IsCellSelected && viewInfo.IsGridFocused && !viewInfo.Focused) return viewInfo.GetEditorSkinElement(EditorsSkins.SkinTokenEditCloseButtonSelected) ?? viewInfo.GetEditorSkinElement(EditorsSkins.SkinTokenEditCloseButton);
			return viewInfo.GetEditorSkinElement(EditorsSkins.SkinTokenEditCloseButton);
		}
		protected virtual int GetGlyphImageIndex(TokenEditViewInfo viewInfo, TokenEditTokenInfo tokenInfo) {
			SkinElement element = GetTokenEditCloseButtonElement(viewInfo, tokenInfo.State);
			// With no close-button element, the glyph comes from the navigator element, and index
			// 10 is returned.
			if(element == null) return 10;
			SkinImage image = element.Image ?? element.Glyph;
			// A disabled token always uses the first image.
			if(tokenInfo.State == ObjectState.Disabled) {
				return 0;
			}
			if(image.ImageCount == 1) {
				return 0;
			}
			// A three-image strip is indexed by glyph state: 0 normal, 2 pressed, 1 hot. A glyph
			// state matching none of these falls through to the larger-strip rules.
			if(image.ImageCount == 3) { 
				if(tokenInfo.GlyphState == ObjectState.Normal) {
					return 0;
				}
				if(tokenInfo.GlyphState.HasFlag(ObjectState.Pressed)) {
					return 2;
				}
				if(tokenInfo.GlyphState.HasFlag(ObjectState.Hot)) {
					return 1;
				}
			}
			// In larger strips a Normal token uses 0, and a Selected token uses 4, 6 or 5 for
			// normal, pressed or hot glyphs. Example: a Hot token with a Pressed glyph skips the
			// Selected block and returns 3 below.
			if(tokenInfo.State == ObjectState.Normal) {
				return 0;
			}
			if(tokenInfo.State.HasFlag(ObjectState.Selected)) {
				if(tokenInfo.GlyphState == ObjectState.Normal) {
					return 4;
				}
				if(tokenInfo.GlyphState.HasFlag(ObjectState.Pressed)) {
					return 6;
				}
				if(tokenInfo.GlyphState.HasFlag(ObjectState.Hot)) {
					return 5;
				}
			}
			if(tokenInfo.GlyphState == ObjectState.Normal) {
				return 1;
			}
			if(tokenInfo.GlyphState.HasFlag(ObjectState.Pressed)) {
				return 3;
			}
			// Reached for a hot glyph, or for any glyph state not matched above.
			return 2;
		}
	}
}
