/*
 * Defines the magnifier behavior and the ways it is constructed. A chain of constructors fills in
 * defaults one parameter at a time and ends in the seven-parameter constructor, which copies the
 * values into the properties object. Clone and the static Create overloads rebuild an instance
 * from the same seven values, so the parameter order must stay aligned across the constructor,
 * Clone and Create.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;
    using System;
    using System.ComponentModel;

    [DisplayName("Magnifier Behavior")]
    public sealed class MagnifierBehavior : MagnifierBehaviorBase<IMagnifierBehaviorSource, MagnifierBehaviorProperties> {
        /// <summary>
        /// Defaults applied down the chain: no image options, zoom factor 2, close on mouse click,
        /// no clipboard color picking, ColorFormat.None and no pixel grid.
        /// </summary>
        public MagnifierBehavior(Type MagnifierBehaviorSourceType) : this(MagnifierBehaviorSourceType, null) { }
        public MagnifierBehavior(Type MagnifierBehaviorSourceType, ImageOptions imageOptions) : this(MagnifierBehaviorSourceType, imageOptions, 2f) { }
        public MagnifierBehavior(Type MagnifierBehaviorSourceType, ImageOptions imageOptions, float initialZoomFactor) : this(MagnifierBehaviorSourceType, imageOptions, initialZoomFactor, true) { }
        public MagnifierBehavior(Type MagnifierBehaviorSourceType, ImageOptions imageOptions, float initialZoomFactor, bool closeOnMouseClick) : this(MagnifierBehaviorSourceType, imageOptions, initialZoomFactor, closeOnMouseClick, false) { }
        public MagnifierBehavior(Type MagnifierBehaviorSourceType, ImageOptions imageOptions, float initialZoomFactor, bool closeOnMouseClick, bool pickColorToClipboard) : this(MagnifierBehaviorSourceType, imageOptions, initialZoomFactor, closeOnMouseClick, pickColorToClipboard, ColorFormat.None) { }
        public MagnifierBehavior(Type MagnifierBehaviorSourceType, ImageOptions imageOptions, float initialZoomFactor, bool closeOnMouseClick, bool pickColorToClipboard, ColorFormat colorFormat) : this(MagnifierBehaviorSourceType, imageOptions, initialZoomFactor, closeOnMouseClick, pickColorToClipboard, colorFormat, false) { }
        public MagnifierBehavior(Type MagnifierBehaviorSourceType, ImageOptions imageOptions, float initialZoomFactor, bool closeOnMouseClick, bool pickColorToClipboard, ColorFormat colorFormat, bool showPixelGrid) : base(MagnifierBehaviorSourceType) {
            // The initial values are written between BeginUpdate and CancelUpdate as a single
            // batch.
            Properties.BeginUpdate();
            // A null imageOptions leaves the properties object's default image options untouched.
            if(imageOptions != null) {
                Properties.ImageOptions.Assign(imageOptions);
            }
            Properties.InitialZoomFactor = initialZoomFactor;
            Properties.CloseOnMouseClick = closeOnMouseClick;
            Properties.PickColorToClipboard = pickColorToClipboard;
            Properties.ColorFormat = colorFormat;
            Properties.ShowPixelGrid = showPixelGrid;
            Properties.CancelUpdate();
        }
        protected sealed override Behavior Clone() {
            // Clone passes the current property values back through the full constructor, so the
            // copy gets the same source type and settings. The image options are copied through
            // Assign rather than shared.
            return new MagnifierBehavior(BehaviorSourceType, Properties.ImageOptions, Properties.InitialZoomFactor, Properties.CloseOnMouseClick, Properties.PickColorToClipboard, Properties.ColorFormat, Properties.ShowPixelGrid);
        }
        /// <summary>
        /// Supplies the concrete properties type whose values the constructors set.
        /// </summary>
        protected sealed override BehaviorProperties CreateProperties() {
            return new MagnifierBehaviorProperties();
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public static new MagnifierBehavior Create(Type MagnifierBehaviorSourceType, ImageOptions imageOptions, float initialZoomFactor, bool allowCloseOnMouseClick, bool allowPickColorToClipboard, ColorFormat colorFormat) {
            // The argument array follows the order of the seven-parameter constructor after the
            // source type. This overload fixes showPixelGrid to false.
            return (MagnifierBehavior)Create(typeof(MagnifierBehavior), MagnifierBehaviorSourceType, new object[] { imageOptions, initialZoomFactor, allowCloseOnMouseClick, allowPickColorToClipboard, colorFormat, false });
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public static new MagnifierBehavior Create(Type MagnifierBehaviorSourceType, ImageOptions imageOptions, float initialZoomFactor, bool allowCloseOnMouseClick, bool allowPickColorToClipboard, ColorFormat colorFormat, bool showPixelGrid) {
            // Same as the overload above, except that showPixelGrid is supplied by the caller.
            return (MagnifierBehavior)Create(typeof(MagnifierBehavior), MagnifierBehaviorSourceType, new object[] { imageOptions, initialZoomFactor, allowCloseOnMouseClick, allowPickColorToClipboard, colorFormat, showPixelGrid });
        }
    }
}
