using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.AppearanceObjects;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraEditors {
    /// <summary>
    /// The object describing painting features and text formatting for the HyperlinkLabelControl control.
    /// </summary>
    public class HyperlinkLabelControlAppearanceObject : LabelControlAppearanceObject {
        /// <summary>
        /// Swaps in the hyperlink-specific options type; the Options property casts base.Options to
        /// it, so any override returning another type makes that cast throw.
        /// </summary>
        protected override AppearanceOptions CreateOptions() {
            return new HyperlinkLabelControlAppearanceOptions();
        }

        void ResetOptions() { Options.Reset(); }

        /// <summary>
        /// Options are written to design-time settings only when ShouldSerializeCore reports a
        /// change.
        /// </summary>
        bool ShouldSerializeOptions() { return Options.ShouldSerializeCore(); }

        /// <summary>
        /// Gets a value that contains appearance options. 
        /// Use this property to get access to the properties that control resetting some appearance settings stored in the current HyperlinkLabelControlAppearanceObject when parent options settings are changed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        [Description("Provides access to the appearance options.")]
        public new HyperlinkLabelControlAppearanceOptions Options {
            // Cast is valid only while CreateOptions returns a
            // HyperlinkLabelControlAppearanceOptions.
            get { return (HyperlinkLabelControlAppearanceOptions)base.Options; }
        }
        #region Link Color
        /// <summary>
        /// Resets the LinkColor property to its default value.
        /// </summary>
        private void ResetLinkColor() { LinkColor = Color.Empty; }
        /// <summary>
        /// Gets a value indicating whether the LinkColor property value differs from its default value.
        /// </summary>
        protected bool ShouldSerializeLinkColor() { return LinkColor != Color.Empty; }

        /// <summary>
        /// Gets or sets the color used to display normal links.
        /// </summary>
        [Description("Gets or sets the color used to display normal links."),
        DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.Utils.LinkLabelControlAppearanceObject.LinkColor"),
        XtraSerializableProperty, Localizable(true), Editor("CYMENEX.Utils.Design.DXForeSkinColorEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(DXSkinColorConverter))]
        public Color LinkColor {
            get { return linkColor; }
            set {
                // Equal values return before anything else, so reassigning the same color neither
                // touches the Use flag nor repaints.
                if(LinkColor == value) return;
                linkColor = value;
                // While settings load, the stored Use flags are left as read and are not
                // recomputed from the incoming color.
                if(!IsLoading) {
                    try {
                        // The update is closed with CancelUpdate, not EndUpdate, so changing the
                        // flag here appears meant to avoid raising the options' own change
                        // notification; the single repaint comes from OnPaintChanged below.
                        Options.BeginUpdate();
                        // Color.Empty means "not set": assigning Empty clears UseLinkColor, any
                        // other color sets it. For example, Color.Blue turns it on and
                        // ResetLinkColor turns it off.
                        Options.UseLinkColor = linkColor != Color.Empty;
                    } finally { Options.CancelUpdate(); }
                }
                // Repaint happens even during loading, once per actual change.
                OnPaintChanged();
            }
        }
        #endregion

        #region Visited Color
        /// <summary>
        /// Resets the VisitedColor property to its default value.
        /// </summary>
        private void ResetVisitedColor() { VisitedColor = Color.Empty; }
        /// <summary>
        /// Gets a value indicating whether the VisitedColor property value differs from its default value.
        /// </summary>
        protected bool ShouldSerializeVisitedColor() { return VisitedColor != Color.Empty; }

        /// <summary>
        /// Gets or sets the color used to paint visited links.
        /// </summary>
        [Description("Gets or sets the color used to paint visited links."),
         DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.Utils.LinkLabelControlAppearanceObject.VisitedColor"),
         XtraSerializableProperty, Localizable(true), Editor("CYMENEX.Utils.Design.DXForeSkinColorEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(DXSkinColorConverter))]
        public Color VisitedColor {
            get { return visitedColor; }
            set {
                // Same pattern as LinkColor: no-op for an unchanged value, Use flag skipped while
                // loading, repaint always.
                if(VisitedColor == value) return;
                visitedColor = value;
                if(!IsLoading) {
                    try {
                        Options.BeginUpdate();
                        // UseVisitedColor follows whether a non-empty visited color is stored.
                        Options.UseVisitedColor = visitedColor != Color.Empty;
                    } finally { Options.CancelUpdate(); }
                }
                OnPaintChanged();
            }
        }
        #endregion

        #region Pressed Color
        /// <summary>
        /// Resets the PressedColor property to its default value.
        /// </summary>
        private void ResetPressedColor() { PressedColor = Color.Empty; }
        /// <summary>
        /// Gets a value indicating whether the PressedColor property value differs from its default value.
        /// </summary>
        protected bool ShouldSerializePressedColor() { return PressedColor != Color.Empty; }

        /// <summary>
        /// Gets or sets the color used to display links when the HyperlinkLabelControl is pressed.
        /// </summary>
        [Description("Gets or sets the color used to display links when the HyperlinkLabelControl is pressed."),
        DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.Utils.LinkLabelControlAppearanceObject.PressedColor"),
        XtraSerializableProperty, Localizable(true), Editor("CYMENEX.Utils.Design.DXForeSkinColorEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(DXSkinColorConverter))]
        public Color PressedColor {
            get { return pressedColor; }
            set {
                // Same pattern as LinkColor, applied to the pressed state.
                if(PressedColor == value) return;
                pressedColor = value;
                if(!IsLoading) {
                    try {
                        Options.BeginUpdate();
                        // UsePressedColor follows whether a non-empty pressed color is stored.
                        Options.UsePressedColor = pressedColor != Color.Empty;
                    } finally { Options.CancelUpdate(); }
                }
                OnPaintChanged();
            }
        }
        #endregion

        #region Disabled Color
        /// <summary>
        /// Reset goes through the setter, so the Use flag is cleared and a repaint is raised unless
        /// loading.
        /// </summary>
        private void ResetDisabledColor() { DisabledColor = Color.Empty; }
        /// <summary>
        /// Only a non-empty color is written to the design-time settings.
        /// </summary>
        protected bool ShouldSerializeDisabledColor() { return DisabledColor != Color.Empty; }
        /// <summary>
        /// Gets or sets the color used to display links within a disabled HyperlinkLabelControl (when its Enabled property is set to false).
        /// </summary>
        [Description("Gets or sets the color used to display links within a disabled HyperlinkLabelControl (when its Enabled property is set to false)."),
        DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.Utils.LinkLabelControlAppearanceObject.DisabledColor"),
        XtraSerializableProperty, Localizable(true), Editor("CYMENEX.Utils.Design.DXForeSkinColorEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(DXSkinColorConverter))]
        public Color DisabledColor {
            get { return disabledColor; }
            set {
                // Same pattern as LinkColor, applied to the disabled state.
                if(DisabledColor == value) return;
                disabledColor = value;
                if(!IsLoading) {
                    try {
                        Options.BeginUpdate();
                        // UseDisabledColor follows whether a non-empty disabled color is stored.
                        Options.UseDisabledColor = disabledColor != Color.Empty;
                    } finally { Options.CancelUpdate(); }
                }
                OnPaintChanged();
            }
        }
        #endregion

        #region options
        /// <summary>
        /// These strings must match the Use* property names of the options class exactly.
        /// </summary>
        internal static readonly string optLinkColor = "UseLinkColor";
        internal static readonly string optPressedColor = "UsePressedColor";
        internal static readonly string optVisitedColor = "UseVisitedColor";
        internal static readonly string optDisabledColor = "UseDisabledColor";
        #endregion
        /// <summary>
        /// All four colors start as Color.Empty, so nothing is serialized and no Use flag is set
        /// until a color is assigned.
        /// </summary>
        Color linkColor = Color.Empty, visitedColor = Color.Empty, pressedColor = Color.Empty, disabledColor = Color.Empty;
    }
}
