/*
 * Defines three custom HTML tags for the message box form: an icon, the message text and a button.
 * Each is registered with the HTML document under its tag name, and each sets its own margin when
 * connected, using padding from the message box arguments that it reaches through the root
 * element's client painter. Layout and painting take the custom path only when the graphics cache
 * is an HtmlMessageBoxFormGraphicsCache; any other cache falls back to the preferred size or to
 * base drawing. Buttons measure and draw through one ObjectPainter per element, created on first
 * use, and take their visual state from the element's CSS dynamic state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.ViewInfo;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Html.Internal;
using CYMENEX.Utils.Html.Painter;

namespace CYMENEX.XtraEditors.Internal {
    /// <summary>
    /// Provides methods and properties for managing the html message box.
    /// </summary>
    abstract class DxMessageComponent : DxHtmlComponent {
        /// <summary>
        /// Applies element padding.
        /// </summary>
        /// <param name="padding">A value defines the padding area.</param>
        protected void ApplyPadding(Padding padding) {
            // The padding is written as a CSS margin in top, right, bottom, left order, so a
            // Padding with Left 4, Top 8, Right 12 and Bottom 16 becomes "8px 12px 16px 4px".
            Element.Style.SetProperty("margin", string.Format("{0}px {1}px {2}px {3}px", padding.Top, padding.Right, padding.Bottom, padding.Left));
        }
        /// <summary>
        /// Gets the message box client arguments.
        /// </summary>
        protected XtraMessageBoxArgs Message {
            get {
                // Yields null while the element has no root, or when the root's client is not an
                // HtmlMessageBoxFormPainter, so every ConnectedCallback checks for null before
                // using it.
                var root = Element.RootElement;
                if (root == null)
                    return null;

                var host = root.Client as HtmlMessageBoxFormPainter;
                return host?.Message;
            }
        }
    }

    /// <summary>
    /// Serves as a base class for classes that define message box elements.
    /// </summary>
    /// <seealso cref="DxMessageComponent" />
    abstract class DxMessageElementBase : DxMessageComponent {
        /// <summary>
        /// Calculates the size of an element in html.
        /// </summary>
        /// <param name="cache">The html cache.</param>
        /// <param name="e">Arguments info.</param>
        /// <param name="info">The html element custom info.</param>
        /// <returns>
        /// The element size.
        /// </returns>
        protected override Size CalcContentCore(IDxHtmlGraphicsCache cache, DxHtmlElementCalculationArgs e, DxHtmlCustomElementInfo info) {
            // Only the message box cache exposes the form painter and its message, so measurement
            // is delegated to GetSize only for that cache type.
            HtmlMessageBoxFormGraphicsCache htmlCache = cache as HtmlMessageBoxFormGraphicsCache;
            if (htmlCache != null) {
                DxHtmlCustomElementInfo elementInfo = info.Element.ViewInfo;
                return GetSize(htmlCache, elementInfo);
            }
            // With any other cache, the layout engine's own preferred size is kept unchanged.
            return info.PreferredSize;
        }

        /// <summary>
        /// Each derived element supplies its natural content size here, and CalcContentCore reports
        /// that size to layout.
        /// </summary>
        protected abstract Size GetSize(HtmlMessageBoxFormGraphicsCache htmlCache, DxHtmlElementInfoBase elementInfo);
        /// <summary>
        /// Returns the conditional state of an element content based on its associated CSS style.
        /// </summary>
        /// <param name="elementInfo">Information about the element.</param>
        /// <returns>
        /// An object that specifies how an item is to be displayed.
        /// </returns>
        protected virtual ObjectState GetState(DxHtmlElementInfoBase elementInfo) {
            CssDynamicState state = elementInfo.DynamicState;
            ObjectState objState = ObjectState.Normal;
            // Checks run in order Pressed, Hover, Checked, so the first matching flag wins; for
            // example Hover together with Checked gives Hot, not Selected.
            if ((state & CssDynamicState.Pressed) != 0) {
                objState = ObjectState.Pressed;
            }
            else if ((state & CssDynamicState.Hover) != 0) {
                objState = ObjectState.Hot;
            }
            else if ((state & CssDynamicState.Checked) != 0) {
                objState = ObjectState.Selected;
            }
            return objState;
        }
    }

    /// <summary>
    /// Defines message box button.
    /// </summary>
    /// <seealso cref="DxMessageElementBase" />
    abstract class DxMessageButtonBase : DxMessageElementBase {
        /// <summary>
        /// Created by GetPainter on first use with the look and feel of that call's cache, and then
        /// reused for every later measure and draw of this element.
        /// </summary>
        ObjectPainter painter;
        abstract protected ObjectPainter CreatePainter(HtmlMessageBoxFormGraphicsCache htmlCache);
        abstract protected ObjectInfoArgs CreateObjectInfoArgs(HtmlMessageBoxFormGraphicsCache htmlCache);
        protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
            HtmlMessageBoxFormGraphicsCache htmlCache = cache as HtmlMessageBoxFormGraphicsCache;
            if (htmlCache != null) {
                DxHtmlCustomElementInfo elementInfo = e.ElementInfo as DxHtmlCustomElementInfo;
                ObjectInfoArgs info = GetObjectInfoArgs(htmlCache, elementInfo);
                // Returning true tells the HTML renderer that this element has been fully painted.
                GetPainter(htmlCache).DrawObject(info);
                return true;
            }
            return base.CustomDrawCore(cache, e);
        }

        protected virtual Size DefaultSize {
            get {
                return Size.Empty;
            }
        }
        protected override Size GetSize(HtmlMessageBoxFormGraphicsCache htmlCache, DxHtmlElementInfoBase elementInfo) {
            // Measures a fresh info args object that has no bounds or state, which gives the
            // painter's minimum size for the button content alone.
            Size size = GetPainter(htmlCache).CalcObjectMinBounds(CreateObjectInfoArgs(htmlCache)).Size;

            // The default size is DPI-scaled first, and each dimension is then the larger of the
            // two; for example 75x14 at a factor of 1.5 is roughly 112x21, and against a painter
            // minimum of 90x24 this gives about 112x24.
            Size defaultSize = htmlCache.GraphicsCache.ScaleDPI.ScaleSize(this.DefaultSize);
            return new Size(Math.Max(defaultSize.Width, size.Width), Math.Max(defaultSize.Height, size.Height));
        }
        protected virtual ObjectInfoArgs GetObjectInfoArgs(HtmlMessageBoxFormGraphicsCache htmlCache, DxHtmlElementInfoBase elementInfo) {
            ObjectInfoArgs info = CreateObjectInfoArgs(htmlCache);
            // Bounds are absolute, because the painter draws in the form's coordinates rather than
            // relative to the element.
            info.Bounds = elementInfo.GetAbsoluteBounds();
            info.State = GetState(elementInfo);
            return info;
        }
        protected ObjectPainter GetPainter(HtmlMessageBoxFormGraphicsCache htmlCache) {
            return painter ?? (painter = CreatePainter(htmlCache));
        }
    }

    /// <summary>
    /// Defines the message box Icon element.
    /// </summary>
    /// <seealso cref="DxMessageElementBase" />
    class DxMessageIcon : DxMessageElementBase {
        /// <summary>
        /// The markup tag that Register binds to this class through DxHtmlDocument.Define.
        /// </summary>
        public static string Tag = "dx-message-icon";
        public static void Register() {
            DxHtmlDocument.Define<DxMessageIcon>(Tag);
        }
        public override void ConnectedCallback() {
            base.ConnectedCallback();
            // The icon margin is applied only when the message actually has an image, so a message
            // without an icon does not reserve empty space.
            if (Message != null && Message.ImageOptions.HasImage) {
                ApplyPadding(Message.GetIconPadding());
            }
        }
        protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
            HtmlMessageBoxFormGraphicsCache htmlCache = cache as HtmlMessageBoxFormGraphicsCache;
            if (htmlCache != null) {
                DxHtmlCustomElementInfo elementInfo = e.ElementInfo as DxHtmlCustomElementInfo;
                // The image is drawn into the element's laid-out bounds, which GetSize derived
                // from the same image options.
                htmlCache.DrawImage(htmlCache.FormPainter.Message.ImageOptions.GetImage(htmlCache.LookAndFeel), elementInfo.GetAbsoluteBounds());
                return true;
            }
            return base.CustomDrawCore(cache, e);
        }
        protected override Size GetSize(HtmlMessageBoxFormGraphicsCache htmlCache, DxHtmlElementInfoBase elementInfo) {
            // Guards direct calls, because CalcContentCore already passes only a non-null cache.
            if (htmlCache == null)
                return Size.Empty;
            // For the length of the using block, the image options are forced to the horizontal
            // DPI factor, so the image measured here is the scaled one; the forced change is
            // undone on dispose.
            using (SafeForcedImageOptionsDpiChange.Create(htmlCache.FormPainter.Message.ImageOptions, htmlCache.GraphicsCache.ScaleDPI.ScaleFactorHorz)) {
                Image image = htmlCache.FormPainter.Message.ImageOptions.GetImage(htmlCache.LookAndFeel);
                if (image == null) return Size.Empty;
                return image.Size;
            }
        }
    }

    /// <summary>
    /// Defines the message box Text element.
    /// </summary>
    /// <seealso cref="DxMessageElementBase" />
    class DxMessageText : DxMessageElementBase {
        public static string Tag = "dx-message-text";
        public static void Register() {
            DxHtmlDocument.Define<DxMessageText>(Tag);
        }
        public override void ConnectedCallback() {
            base.ConnectedCallback();
            if (Message != null) {
                ApplyPadding(Message.GetTextPadding());
            }
        }

        protected override bool CustomDrawCore(IDxHtmlGraphicsCache cache, DxHtmlElementDrawArgs e) {
            HtmlMessageBoxFormGraphicsCache htmlCache = cache as HtmlMessageBoxFormGraphicsCache;
            if (htmlCache != null) {
                DxHtmlCustomElementInfo elementInfo = e.ElementInfo as DxHtmlCustomElementInfo;
                // The text is painted with the message's own appearance, the same one that GetSize
                // measures with, so the drawn text fits the computed bounds.
                htmlCache.FormPainter.Message.Appearance.DrawString(htmlCache.GraphicsCache
                    , htmlCache.FormPainter.Message.Text
                    , elementInfo.GetAbsoluteBounds());
                return true;
            }
            return base.CustomDrawCore(cache, e);
        }
        protected override Size GetSize(HtmlMessageBoxFormGraphicsCache htmlCache, DxHtmlElementInfoBase elementInfo) {
            // Measures the whole message text with the message appearance, passing 0 as the width
            // argument; unlike the icon, there is no null check on the cache here.
            return htmlCache.FormPainter.Message.Appearance.CalcTextSize(htmlCache.GraphicsCache, htmlCache.FormPainter.Message.Text, 0).ToSize();
        }
    }

    /// <summary>
    /// Defines the message box button element.
    /// </summary>
    /// <seealso cref="DxMessageButtonBase" />
    class DxMessageButton : DxMessageButtonBase {
        /// <summary>
        /// The markup tag that Register binds to this class; the element's id is used to look up
        /// its dialog result.
        /// </summary>
        public static string Tag = "dx-message-button";
        public static void Register() {
            DxHtmlDocument.Define<DxMessageButton>(Tag);
        }
        protected override ObjectInfoArgs CreateObjectInfoArgs(HtmlMessageBoxFormGraphicsCache htmlCache) {
            // A new EditorButton is built on every call, and calls happen both when measuring and
            // on each draw.
            EditorButton button = new EditorButton();
            button.Kind = ButtonPredefines.Glyph;
            DialogResult result = DialogResult.None;
            // The caption is the name of the DialogResult mapped to this element's id; for example
            // an id mapped to DialogResult.Yes shows "Yes". An id missing from the map leaves the
            // caption unset.
            if (htmlCache.FormPainter.OwnerForm.DialogResults.TryGetValue(Element.Id, out result)) {
                button.Caption = result.ToString();
            }
            // Fills the background with a blank AppearanceObject and does not mark the button as
            // built-in, so the skin painter draws it as a standalone button.
            return new EditorButtonObjectInfoArgs(htmlCache.GraphicsCache, button, new AppearanceObject()) {
                FillBackground = true,
                BuiltIn = false
            };
        }
        public override void ConnectedCallback() {
            base.ConnectedCallback();
            if (Message != null) {
                ApplyPadding(Message.GetButtonPadding());
            }
        }
        protected override Size DefaultSize {
            get {
                // The minimum button size before DPI scaling, which GetSize enforces against the
                // painter's own minimum.
                return new Size(75, 14);
            }
        }

        protected override ObjectPainter CreatePainter(HtmlMessageBoxFormGraphicsCache htmlCache) {
            // Uses the default border style with the form's look and feel; the result is cached in
            // the base class painter field.
            return EditorButtonHelper.GetPainter(BorderStyles.Default, htmlCache.LookAndFeel, false);
        }
    }
}
