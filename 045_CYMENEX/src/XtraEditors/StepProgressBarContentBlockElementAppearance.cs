/*
 * Narrows the general appearance object to what a content-block text element uses. The color,
 * border and gradient members are re-declared with Browsable, EditorBrowsable and
 * DesignerSerializationVisibility attributes. These keep them off the property grid, out of code
 * completion and out of designer code. The two factory overrides swap in options classes that hide
 * vertical alignment, and the back color, border color and image flags, in the same way.
 */
using CYMENEX.Drawing;
using CYMENEX.Utils;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace CYMENEX.XtraEditors {
    public class StepProgressBarContentBlockElementAppearance : AppearanceObject {
        /// <summary>
        /// The parameterless constructor calls the parameterless base. The other passes owner,
        /// parent and name, which is the form that CreateAppearanceInstance in the content-block
        /// collection uses.
        /// </summary>
        public StepProgressBarContentBlockElementAppearance() : base() { }
        public StepProgressBarContentBlockElementAppearance(IAppearanceOwner owner, AppearanceObject parentAppearance, string name) : base(owner, parentAppearance, name) { }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor2 { get { return base.BackColor2; } set { base.BackColor2 = value; } }
        /// <summary>
        /// BackColor and BorderColor are declared without override, so they hide the base members.
        /// The attributes apply when the property is reached through this type, and both accessors
        /// still read and write the base value.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColor { get { return base.BorderColor; } set { base.BorderColor = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override LinearGradientMode GradientMode { get { return base.GradientMode; } set { base.GradientMode = value; } }
        public override AppearanceOptions Options { get { return base.Options; } }
        /// <summary>
        /// Factory override that makes the text options a
        /// StepProgressBarContentBlockElementTextOptions, whose VAlignment is hidden from the
        /// designer.
        /// </summary>
        protected override TextOptions CreateTextOptions() {
            return new StepProgressBarContentBlockElementTextOptions(this);
        }
        /// <summary>
        /// Factory override that makes the options a StepProgressBarContentBlockElementOptions,
        /// whose back color, border color and image flags are hidden.
        /// </summary>
        protected override AppearanceOptions CreateOptions() {
            return new StepProgressBarContentBlockElementOptions();
        }
    }
    public class StepProgressBarContentBlockElementTextOptions : TextOptions {
        public StepProgressBarContentBlockElementTextOptions(AppearanceObject appearance) : base(appearance) { }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override CYMENEX.Utils.VertAlignment VAlignment { get { return base.VAlignment; } set { base.VAlignment = value; } }
    }
    public class StepProgressBarContentBlockElementOptions : AppearanceOptions {
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool UseBackColor { get { return base.UseBackColor; } set { base.UseBackColor = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool UseBorderColor { get { return base.UseBorderColor; } set { base.UseBorderColor = value; } }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool UseImage { get { return base.UseImage; } set { base.UseImage = value; } }
    }
}
