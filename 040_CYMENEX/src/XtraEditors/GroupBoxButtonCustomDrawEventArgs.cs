/*
 * Carries the state for a custom-draw event on a group box button, together with the default
 * painting routines a handler can call instead of drawing everything itself. Code that raises the
 * event installs four delegates through SetDefaultDrawMethods: the whole-button default draw,
 * which goes to the base class, and separate background, text and image routines. A handler calls
 * DefaultDrawBackground, DefaultDrawText or DefaultDrawImage, and each one does nothing if its
 * delegate was never set. The copy constructor carries these delegates and Handled over, so a
 * copied args can still fall back to the default painting.
 */
using CYMENEX.XtraEditors.ButtonPanel;
using System;
using System.Drawing;

namespace CYMENEX.XtraEditors
{
    public class GroupBoxButtonCustomDrawEventArgs : ObjectCustomDrawEventArgs
    {
        private Action<GroupBoxButtonCustomDrawEventArgs> defaultDrawBackground;
        private Action<GroupBoxButtonCustomDrawEventArgs> defaultDrawText;
        private Action<GroupBoxButtonCustomDrawEventArgs> defaultDrawImage;

        public GroupBoxButtonCustomDrawEventArgs(GroupBoxButtonCustomDrawEventArgs args)
            : base(args.Cache, args.Painter, args.Info)
        {
            // Copies the base default draw and all three part delegates from the source args, so
            // the copy does not lose the default painting routines.
            this.SetDefaultDraw(args);
            this.Handled = args.Handled;
        }

        public GroupBoxButtonCustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, Utils.Drawing.ObjectPainter painter, Utils.Drawing.ObjectInfoArgs info)
            : base(cache, painter, info)
        {
        }

        /// <summary>
        /// Returns null when the base Info is not a BaseButtonInfo; Button, IsExpandButton and
        /// Bounds all read through this value.
        /// </summary>
        public BaseButtonInfo Info => base.Info as BaseButtonInfo;

        protected override void SetDefaultDraw(ObjectCustomDrawEventArgs args)
        {
            base.SetDefaultDraw(args);
            // The three part delegates exist only on this type, so only a source of this type
            // supplies them; any other source passes on just the base default draw.
            if (args is GroupBoxButtonCustomDrawEventArgs eventArgs)
            {
                this.defaultDrawBackground = eventArgs.defaultDrawBackground;
                this.defaultDrawText = eventArgs.defaultDrawText;
                this.defaultDrawImage = eventArgs.defaultDrawImage;
            }
        }
        public ButtonsPanelControl.GroupBoxButton Button => this.Info.Button as ButtonsPanelControl.GroupBoxButton;
        public bool IsExpandButton => this.Info.Button is ButtonsPanelControl.ExpandButton;
        public Rectangle Bounds => Info.Bounds;

        public void DefaultDrawBackground()
        {
            defaultDrawBackground?.Invoke(this);
        }

        public void DefaultDrawText()
        {
            defaultDrawText?.Invoke(this);
        }

        public void DefaultDrawImage()
        {
            defaultDrawImage?.Invoke(this);
        }

        internal void SetDefaultDrawMethods(
            Action<GroupBoxButtonCustomDrawEventArgs> defaultDraw,
            Action<GroupBoxButtonCustomDrawEventArgs> defaultDrawBackground,
            Action<GroupBoxButtonCustomDrawEventArgs> defaultDrawText,
            Action<GroupBoxButtonCustomDrawEventArgs> defaultDrawImage
        ) {
            // Wraps the typed delegate so the base class can store it; the cast throws if the base
            // ever invokes it with args of another type.
            this.SetDefaultDraw(x => defaultDraw((GroupBoxButtonCustomDrawEventArgs)x));
            this.defaultDrawBackground = defaultDrawBackground;
            this.defaultDrawText = defaultDrawText;
            this.defaultDrawImage = defaultDrawImage;
        }

        /// <summary>
        /// Builds the HTML painter arguments from this event's cache, the button bounds and the
        /// button's paint appearance.
        /// </summary>
        protected override Utils.Html.DxHtmlPainterArgs ToHtmlPainterArgs()
        {
            return new Utils.Html.DxHtmlPainterArgs()
            {
                Cache = this.Cache,
                Bounds = this.Bounds,
                Appearance = this.Info.PaintAppearance
            };
        }
    }
}
