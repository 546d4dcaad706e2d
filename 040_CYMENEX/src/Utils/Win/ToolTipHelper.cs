/*
 * Gathers the shared logic that tooltip windows and controllers call into: choosing a
 * look-and-feel for a show request, default colors and fonts, cursor size, finding HTML hyperlinks
 * under the pointer, click and move handling, and reducing a tooltip location to one of four sides
 * for the beak. The mouse handlers ask the window for a link under the pointer, raise the
 * controller's hyperlink event and then hide the hint. Beak placement runs AdjustToolTipLocation
 * first and then maps the resulting side to the opposite beak edge.
 */
namespace CYMENEX.Utils.Win {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Controls;
    using CYMENEX.Utils.DPI;
    using CYMENEX.Utils.Text;
    using CYMENEX.Utils.Text.Internal;
    using CYMENEX.Utils.ToolTip.ViewInfo;
    using CYMENEX.LookAndFeel;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal static class ToolTipHelper {
        /// <summary>
        /// Scaled cursor bounds are used only under per-monitor DPI awareness with a scale helper
        /// supplied; in every other case the unscaled cursor bounds are returned.
        /// </summary>
        internal static Size GetCursorSize(ScaleHelper scaleHelper) =>
            !DpiAwarenessHelper.Default.IsPerMonitor() || (scaleHelper == null) ? CursorInfo.CursorBounds.Size : CursorInfo.GetCursorBounds(scaleHelper).Size;

        /// <summary>
        /// Vista style takes the caller's text color, the classic style the system InfoText color;
        /// both go through the look-and-feel mapping, use the Info color as background and fix the
        /// third color to black.
        /// </summary>
        internal static AppearanceDefault GetDefaultAppearanceText(UserLookAndFeel lookAndFeel, Color textColor, bool useVistaStyle) => 
            useVistaStyle ? new AppearanceDefault(LookAndFeelHelper.GetSystemColor(lookAndFeel, textColor), LookAndFeelHelper.GetSystemColor(lookAndFeel, SystemColors.Info), Color.Black) : new AppearanceDefault(LookAndFeelHelper.GetSystemColor(lookAndFeel, SystemColors.InfoText), LookAndFeelHelper.GetSystemColor(lookAndFeel, SystemColors.Info), Color.Black);

        /// <summary>
        /// Same colors as GetDefaultAppearanceText, plus a bold Font built from
        /// AppearanceObject.DefaultFont, created anew on every call.
        /// </summary>
        internal static AppearanceDefault GetDefaultAppearanceTitle(UserLookAndFeel lookAndFeel, Color textColor, bool useVistaStyle) => 
            useVistaStyle ? new AppearanceDefault(LookAndFeelHelper.GetSystemColor(lookAndFeel, textColor), LookAndFeelHelper.GetSystemColor(lookAndFeel, SystemColors.Info), Color.Black, new Font(AppearanceObject.DefaultFont, FontStyle.Bold)) : new AppearanceDefault(LookAndFeelHelper.GetSystemColor(lookAndFeel, SystemColors.InfoText), LookAndFeelHelper.GetSystemColor(lookAndFeel, SystemColors.Info), Color.Black, new Font(AppearanceObject.DefaultFont, FontStyle.Bold));

        internal static StringBlock GetLinkByMouse(ToolTipController controller, Point pt)
        {
            // Only a ToolTipViewInfo carries the HTML layouts, so any other view info yields null
            // here.
            ToolTipViewInfo info = controller.ViewInfo as ToolTipViewInfo;
            // The title is searched first; the text is searched only when the title has no link at
            // the point.
            return info?.HtmlTitleInfo?.GetLinkByPoint(pt) ?? info?.HtmlTextInfo?.GetLinkByPoint(pt);
        }

        internal static bool HasHyperlink(ToolTipController controller)
        {
            ToolTipViewInfo info = controller.ViewInfo as ToolTipViewInfo;
            // False whenever the view info is not a ToolTipViewInfo; otherwise true if either the
            // title or the text layout holds a link.
            return (info != null) && (info.HtmlTitleInfo.HasHyperlink || info.HtmlTextInfo.HasHyperlink);
        }

        /// <summary>
        /// Lookup order: ISupportLookAndFeel on the selected object, then on the selected control,
        /// then IToolTipLookAndFeelProvider on the object, then on the control; a null args or no
        /// match falls back to the default look-and-feel.
        /// </summary>
        internal static CYMENEX.LookAndFeel.UserLookAndFeel GetLookAndFeel(ToolTipControllerShowEventArgs showArgs)
        {
            if (showArgs != null)
            {
                ISupportLookAndFeel selectedObject = showArgs.SelectedObject as ISupportLookAndFeel;
                if (selectedObject == null)
                {
                    selectedObject = showArgs.SelectedControl as ISupportLookAndFeel;
                }
                if (selectedObject != null)
                {
                    return selectedObject.LookAndFeel;
                }
                IToolTipLookAndFeelProvider provider = showArgs.SelectedObject as IToolTipLookAndFeelProvider;
                if (provider != null)
                {
                    return provider.LookAndFeel;
                }
                provider = showArgs.SelectedControl as IToolTipLookAndFeelProvider;
                if (provider != null)
                {
                    return provider.LookAndFeel;
                }
            }
            return CYMENEX.LookAndFeel.UserLookAndFeel.Default;
        }

        internal static bool IsBottomLocation(ToolTipLocation location, bool useExtendedSides = true)
        {
            // Relies on enum order: every value up to BottomRight counts as bottom, and with
            // useExtendedSides LeftBottom and RightBottom count too.
            return (((location <= ToolTipLocation.BottomRight) || (useExtendedSides && (location == ToolTipLocation.LeftBottom))) || (useExtendedSides && (location == ToolTipLocation.RightBottom)));
        }

        internal static bool IsLeftLocation(ToolTipLocation location)
        {
            return ((location == ToolTipLocation.LeftBottom) || (location == ToolTipLocation.LeftCenter) || (location == ToolTipLocation.LeftTop));
        }

        internal static bool IsRightLocation(ToolTipLocation location, bool useExtendedSides = true)
        {
            // Mirrors IsBottomLocation from the other end: values from RightTop onward count as
            // right, and extended sides add BottomRight and TopRight.
            return ((location >= ToolTipLocation.RightTop) || (useExtendedSides && (location == ToolTipLocation.BottomRight))) || (useExtendedSides && (location == ToolTipLocation.TopRight));
        }

        internal static bool IsTopLocation(ToolTipLocation location)
        {
            return ((location == ToolTipLocation.TopLeft) || (location == ToolTipLocation.TopCenter) || (location == ToolTipLocation.TopRight));
        }

        internal static void ProcessHitTest(ref Message msg, bool passMessagesThrough)
        {
            // Only this message id is altered, and only when passMessagesThrough is set; the
            // Result of -1 is written through the ref parameter, so the caller's message carries
            // it.
            if ((msg.Msg == 0x84) & passMessagesThrough)
            {
                IntPtr ptr = new IntPtr(-1);
                msg.Result = ptr;
            }
        }

        internal static void ProcessMouseClick(IToolTipWindow window, MouseEventArgs e)
        {
            // The hyperlink is raised before the close logic, so clicking a link still closes the
            // hint unless CloseOnClick is False.
            if (window.AllowHtmlText)
            {
                TryProcessHyperlinkClick(window, e);
            }
            ProcessMouseClick(window.Controller);
        }

        internal static void ProcessMouseClick(ToolTipController controller)
        {
            // DefaultBoolean.Default counts as closing; hiding the hint is followed by resetting
            // the active control.
            if (controller.CloseOnClick != DefaultBoolean.False)
            {
                controller.HideHint();
                controller.ResetActiveControl();
            }
        }

        internal static void ProcessMouseMove(IToolTipWindow window, MouseEventArgs e)
        {
            IToolTipWindow target = window;
            // Hand cursor over a link, Default otherwise; when there is no link, window.Cursor is
            // first set to Default inside the expression and then overwritten with what GetCursor
            // returns.
            target.Cursor = DXCursors.GetCursor(window.GetLinkByMouse(e.Location) != null ? Cursors.Hand : (window.Cursor = Cursors.Default), null, null);
        }

        internal static bool TryGetBeakLocation(ToolTipControllerShowEventArgs args, out BeakPanelBeakLocation location)
        {
            // Starting from Default means a null args returns false.
            location = BeakPanelBeakLocation.Default;
            if (args != null)
            {
                ToolTipLocation toolTipLocation = args.GetToolTipLocation();
                ToolTipLocation location3 = AdjustToolTipLocation(toolTipLocation);
                // AdjustToolTipLocation only ever returns one of these four cases, and each maps
                // to the opposite edge, for example BottomCenter gives a Top beak and LeftCenter a
                // Right beak.
                switch (location3)
                {
                    case ToolTipLocation.BottomCenter:
                        location = BeakPanelBeakLocation.Top;
                        break;

                    case ToolTipLocation.TopCenter:
                        location = BeakPanelBeakLocation.Bottom;
                        break;

                    case ToolTipLocation.LeftCenter:
                        location = BeakPanelBeakLocation.Right;
                        break;

                    case ToolTipLocation.RightCenter:
                        location = BeakPanelBeakLocation.Left;
                        break;
                }
            }
            return location != BeakPanelBeakLocation.Default;
        }

        internal static ToolTipLocation AdjustToolTipLocation(ToolTipLocation location)
        {
            // Tests run bottom, top, left, right in that order with extended sides off, and the
            // first match wins; a location matching none of them also returns BottomCenter.
            ToolTipLocation right = ToolTipLocation.BottomCenter;
            if (IsBottomLocation(location, false))
            {
                return right;
            }
            if (IsTopLocation(location))
            {
                return ToolTipLocation.TopCenter;
            }
            if (IsLeftLocation(location))
            {
                return ToolTipLocation.LeftCenter;
            }
            if (IsRightLocation(location, false))
            {
                right = ToolTipLocation.RightCenter;
            }
            return right;
        }

        private static void TryProcessHyperlinkClick(IToolTipWindow window, MouseEventArgs e)
        {
            // Only a link under the pointer raises the controller's hyperlink event, passing the
            // block and the mouse arguments; clicks elsewhere do nothing here.
            CYMENEX.Utils.Text.Internal.StringBlock block = window.GetLinkByMouse(e.Location);
            if (block != null)
            {
                window.Controller.OnHyperlinkClick(block, e);
            }
        }
    }
}
