/*
 * Holds the state for custom painting of an editor button: the graphics cache, the painter, the
 * button info, and delegates that draw the default background, text and image. The owner installs
 * these delegates through SetDefaultDrawMethods. A handler can then call DefaultDrawBackground,
 * DefaultDrawText or DefaultDrawImage to paint only some parts itself. The copy constructor
 * carries the delegates and the Handled flag over to the new instance through the SetDefaultDraw
 * override.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Data.DataScheme;
using CYMENEX.Drawing;
using CYMENEX.Sparkline.Core;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors.Drawing;
namespace CYMENEX.XtraEditors {
    public class ButtonCustomDrawEventArgs : ObjectCustomDrawEventArgs {
        public ButtonCustomDrawEventArgs(ButtonCustomDrawEventArgs args)
            : base(args.Cache, args.Painter, args.Info) {
            // Goes to the override below, which runs the base handling first and then copies the
            // three part-level delegates from the source.
            SetDefaultDraw(args);
            Handled = args.Handled;
        }
        public ButtonCustomDrawEventArgs(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs info)
            : base(cache, painter, info) {
        }
        /// <summary>
        /// Hides the base Info with a typed view; the as cast yields null when the stored info is
        /// not an EditorButtonObjectInfoArgs.
        /// </summary>
        public new EditorButtonObjectInfoArgs Info {
            get { return base.Info as EditorButtonObjectInfoArgs; }
        }
        public Rectangle Bounds {
            get { return Info.Bounds; }
        }
        Action<ButtonCustomDrawEventArgs> defaultDrawBackground;
        Action<ButtonCustomDrawEventArgs> defaultDrawText;
        Action<ButtonCustomDrawEventArgs> defaultDrawImage;
        protected override void SetDefaultDraw(ObjectCustomDrawEventArgs args) {
            base.SetDefaultDraw(args);
            var typedArgs = args as ButtonCustomDrawEventArgs;
            if(typedArgs != null) {
                defaultDrawBackground = typedArgs.defaultDrawBackground;
                defaultDrawText = typedArgs.defaultDrawText;
                defaultDrawImage = typedArgs.defaultDrawImage;
            }
        }
        internal void SetDefaultDrawMethods(Action<ButtonCustomDrawEventArgs> defaultDraw, Action<ButtonCustomDrawEventArgs> defaultDrawBackground, Action<ButtonCustomDrawEventArgs> defaultDrawText, Action<ButtonCustomDrawEventArgs> defaultDrawImage) {
            // The base keeps a callback that takes an ObjectCustomDrawEventArgs, so the
            // button-typed delegate is wrapped in a lambda that casts the argument back.
            base.SetDefaultDraw(x => defaultDraw(x as ButtonCustomDrawEventArgs));
            this.defaultDrawBackground = defaultDrawBackground;
            this.defaultDrawText = defaultDrawText;
            this.defaultDrawImage = defaultDrawImage;
        }
        /// <summary>
        /// Each DefaultDraw method does nothing until SetDefaultDrawMethods or the copy constructor
        /// has supplied its delegate.
        /// </summary>
        public void DefaultDrawBackground() {
            if(defaultDrawBackground != null)
                defaultDrawBackground(this);
        }
        public void DefaultDrawText() {
            if(defaultDrawText != null)
                defaultDrawText(this);
        }
        public void DefaultDrawImage() {
            if(defaultDrawImage != null)
                defaultDrawImage(this);
        }
        /// <summary>
        /// HTML painting reuses this event's cache and draws within the button bounds, using the
        /// button's appearance.
        /// </summary>
        protected override DxHtmlPainterArgs ToHtmlPainterArgs() {
            return new DxHtmlPainterArgs() { 
                Cache = Cache,
                Bounds = Bounds,
                Appearance = Info.Appearance
            };
        }
    }
}
