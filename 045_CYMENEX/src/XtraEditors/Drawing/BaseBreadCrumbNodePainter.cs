/*
 * Paints one node of a breadcrumb editor. The abstract base fixes the drawing order (background,
 * then caption, then drop-down button) and supplies default metrics. The skin subclass fills each
 * step from the editor-button and navigator skin elements, and the overflow subclass replaces the
 * arrow with a fixed glyph. Every call gets a BreadCrumbNodeObjectInfoArgs that carries the node's
 * bounds, states, caption and drop-down flags, and the painters keep no fields of their own.
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.XtraEditors.Drawing
{
    public abstract class BaseBreadCrumbNodePainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            base.DrawObject(e);
            // The cast throws InvalidCastException for any other argument type, so this painter
            // can only be handed breadcrumb node args.
            BreadCrumbNodeObjectInfoArgs info = (BreadCrumbNodeObjectInfoArgs)e;
            // The steps run in this order so that the caption and the button are painted over the
            // background.
            if (ShouldDrawNodeBackground(info.ViewInfo, info.State))
                DrawBackground(info);
            DrawCaption(info);
            if (info.HasDropDownButton)
                DrawDropDownButton(info);
        }

        public abstract void DrawBackground(BreadCrumbNodeObjectInfoArgs info);

        public void DrawCaption(BreadCrumbNodeObjectInfoArgs info)
        {
            // A node with ShowCaption off still gets its background and drop-down button.
            if (!info.ShowCaption)
                return;
            DrawCaptionCore(info);
        }

        public abstract void DrawCaptionCore(BreadCrumbNodeObjectInfoArgs info);

        public virtual void DrawDropDownButton(BreadCrumbNodeObjectInfoArgs info)
        {
            // The button background needs both AllowDropDown and the same rule as the node
            // background, but the arrow is drawn in either case.
            if (info.AllowDropDown && ShouldDrawNodeBackground(info.ViewInfo, info.State))
                DrawDropDownButtonBackground(info);
            DrawDropDownButtonArrow(info);
        }

        public abstract void DrawDropDownButtonBackground(BreadCrumbNodeObjectInfoArgs info);

        public abstract void DrawDropDownButtonArrow(BreadCrumbNodeObjectInfoArgs info);

        public virtual int GetHorzTextIndent(BreadCrumbNodeObjectInfoArgs info) { return info.ViewInfo.ScaleInteger(4); }

        public virtual int GetDropDownButtonWidth(BreadCrumbNodeObjectInfoArgs info) { return info.ViewInfo.ScaleInteger(20); }

        public abstract Color GetNodeForeColor(BreadCrumbNodeObjectInfoArgs info, ObjectState state);

        protected virtual bool ShouldDrawNodeBackground(BreadCrumbEditViewInfo viewInfo, ObjectState state)
        {
            // Hot, pressed and other non-Normal states always get a background. A Normal node gets
            // one only when the skin sets the default-background option, which reads as false when
            // the option is absent.
            return state != ObjectState.Normal || 
                EditorsSkins.GetSkin(viewInfo.LookAndFeel).Properties.GetBoolean(EditorsSkins.OptBreadCrumbDrawDefaultBackground, false);
        }
    }

    public class SkinBreadCrumbNodePainter : BaseBreadCrumbNodePainter
    {
        protected SkinElement GetSkinElement(BaseControlViewInfo viewInfo, string element)
        {
            return EditorsSkins.GetSkin(viewInfo.LookAndFeel)[element];
        }

        protected Color GetCommonSkinColor(BaseControlViewInfo viewInfo, string color)
        {
            return CommonSkins.GetSkin(viewInfo.LookAndFeel).Colors[color];
        }

        protected Color GetElementColor(SkinElement element, string propName)
        {
            object res = element.Properties[propName];
            // A missing property comes back as Color.Empty, so callers can test IsEmpty instead of
            // catching an exception.
            if (res == null) return Color.Empty;
            return (Color)res;
        }

        public override void DrawBackground(BreadCrumbNodeObjectInfoArgs info)
        {
            DrawObject(info.Cache, SkinElementPainter.Default, GetEditorButtonInfo(info, info.Bounds));
        }

        public override void DrawCaptionCore(BreadCrumbNodeObjectInfoArgs info)
        {
            info.PaintAppearance.DrawString(info.Cache, info.Caption, info.TextBounds, info.PaintAppearance.GetStringFormat(info.ViewInfo.DefaultTextOptions));
        }

        public override void DrawDropDownButtonBackground(BreadCrumbNodeObjectInfoArgs info)
        {
            DrawObject(info.Cache, SkinElementPainter.Default, GetEditorButtonInfo(info, info.DropDownButtonBounds));
        }

        public override void DrawDropDownButtonArrow(BreadCrumbNodeObjectInfoArgs info)
        {
            SkinElementInfo arrowInfo = GetDropDownButtonArrowInfo(info);
            // A null result means the button state has no arrow image, so nothing is drawn.
            if (arrowInfo == null)
                return;
            SkinElement element = arrowInfo.Element;
            // The skin element is drawn while forced to the editor's scale factor. A null
            // OwnerEdit passes null for the scale.
            using (SafeForcedSkinElementDpiChange.Create(element, info.ViewInfo.OwnerEdit?.ScaleFactor.Width, false))
            {
                DrawObject(info.Cache, SkinElementPainter.Default, arrowInfo);
            }
        }

        public override int GetHorzTextIndent(BreadCrumbNodeObjectInfoArgs info)
        {
            SkinElement element = GetSkinElement(info.ViewInfo, EditorsSkins.SkinEditorButton);
            using (SafeForcedSkinElementDpiChange dpiChange = SafeForcedSkinElementDpiChange.Create(element, info.ViewInfo.OwnerEdit?.ScaleDPI.ScaleFactorHorz, false))
            {
                if (element != null)
                {
                    // The skin's left content margin plus 2 px is read under the forced horizontal
                    // DPI. For example, a margin of 6 gives an indent of 8. Without the element,
                    // the base returns 4 scaled.
                    return element.ContentMargins.Left + 2;
                }
            }
            return base.GetHorzTextIndent(info);
        }

        public override int GetDropDownButtonWidth(BreadCrumbNodeObjectInfoArgs info)
        {
            SkinElement element = GetSkinElement(info.ViewInfo, EditorsSkins.SkinEditorButton);
            using (SafeForcedSkinElementDpiChange dpiChange = SafeForcedSkinElementDpiChange.Create(element, info.ViewInfo.OwnerEdit?.ScaleDPI.ScaleFactorHorz, false))
            {
                if(element != null)
                {
                    Size size = element.Size.MinSize;
                    // The width is at least 19 scaled pixels. For example, a skin minimum of 16 at
                    // 100% gives 19, and a minimum of 24 gives 24.
                    return Math.Max(size.Width, info.ViewInfo.ScaleInteger(19));
                }
            }
            return base.GetDropDownButtonWidth(info);
        }

        protected virtual SkinElementInfo GetEditorButtonInfo(BreadCrumbNodeObjectInfoArgs info, Rectangle bounds)
        {
            ObjectState state = info.State;
            SkinElementInfo res = new SkinElementInfo(GetSkinElement(info.ViewInfo, EditorsSkins.SkinEditorButton), bounds);
            // Hot and Selected must match exactly, while Pressed is tested as a flag. So
            // Hot|Pressed maps to 2, and a combination such as Hot|Selected matches no branch and
            // yields null.
            int index = -1;
            if(state == ObjectState.Normal)
            {
                index = 0;
            }
            else if(state == ObjectState.Hot)
            {
                index = 1;
            }
            else if((state & ObjectState.Pressed) != 0)
            {
                index = 2;
            }
            else if(state == ObjectState.Selected)
            {
                index = 4;
            }
            if (index == -1)
                return null;
            res.ImageIndex = index;
            // The node's right-to-left setting is copied onto the element info so the skin image
            // is laid out in the editor's reading direction.
            res.RightToLeft = info.ViewInfo.RightToLeft;
            return res;
        }

        protected virtual SkinElementInfo GetDropDownButtonArrowInfo(BreadCrumbNodeObjectInfoArgs info)
        {
            ObjectState state = info.DropDownButtonState;
            SkinElementInfo res = new SkinElementInfo(GetSkinElement(info.ViewInfo, EditorsSkins.SkinNavigator), info.DropDownButtonBounds);
            int index = -1;
            // The Pressed flag wins over every other flag, so any pressed combination uses image
            // 16.
            if((state & ObjectState.Pressed) != 0)
            {
                index = 16;
            }
            else if(state == ObjectState.Normal || state == ObjectState.Hot || state == ObjectState.Selected)
            {
                // The image index depends only on direction, 2 for right-to-left and 3 otherwise,
                // for each of the three exact states.
                index = info.ViewInfo.RightToLeft ? 2 : 3;
            }
            if (index == -1)
                return null;
            res.ImageIndex = index;
            return res;
        }

        public override Color GetNodeForeColor(BreadCrumbNodeObjectInfoArgs info, ObjectState state)
        {
            Color color = Color.Empty;
            SkinElement element = GetSkinElement(info.ViewInfo, EditorsSkins.SkinEditorButton);
            // A combination with the Hot or Pressed flag falls through three sources in turn: the
            // state color (only when the state is exactly Hot), then the element's fore color,
            // then the common HighlightText color.
            if ((state & ObjectState.Pressed) != 0 || (state & ObjectState.Hot) != 0)
            {
                if(state == ObjectState.Hot)
                {
                    color = element.GetForeColor(state, true);
                }
                if(color.IsEmpty)
                {
                    color = element.Color.GetForeColor();
                }
                if(color.IsEmpty)
                {
                    color = GetCommonSkinColor(info.ViewInfo, CommonColors.HighlightText);
                }
            }else if(ShouldDrawNodeBackground(info.ViewInfo, state))
            {
                // A non-Normal state never reaches this branch, so it applies only to a Normal
                // node whose skin draws the default background.
                color = element.Color.GetForeColor();
            }
            else
            {
                // A plain Normal node without a background uses the common window text color.
                color = GetCommonSkinColor(info.ViewInfo, CommonColors.WindowText);
            }
            return color;
        }
    }

    public class SkinBreadCrumbOverflowNodePainter : SkinBreadCrumbNodePainter
    {
        public override void DrawDropDownButtonArrow(BreadCrumbNodeObjectInfoArgs info)
        {
            // Unlike the base arrow, this path has no null check and no forced-DPI wrapper.
            DrawObject(info.Cache, SkinElementPainter.Default, GetOverflowButtonArrowInfo(info));
        }

        protected virtual SkinElementInfo GetOverflowButtonArrowInfo(BreadCrumbNodeObjectInfoArgs info)
        {
            SkinElementInfo res = new SkinElementInfo(GetSkinElement(info.ViewInfo, EditorsSkins.SkinNavigator), info.DropDownButtonBounds);
            // Image 1 is used for every button state, so the overflow arrow never changes
            // appearance.
            res.ImageIndex = 1;
            return res;
        }
    }
}
