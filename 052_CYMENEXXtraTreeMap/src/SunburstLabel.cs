/*
 * Holds the label settings for sunburst items: visibility, adaptive layout, display mode and the
 * text pattern. Each setter returns early when the value is unchanged and otherwise calls
 * ProcessChanged with an Appearance update. Visible, AutoLayout and DisplayMode also call
 * ApplyPropertyChanging before writing the field. Cloning creates an owner-less label, and Assign
 * copies the four fields from another label.
 */
namespace CYMENEX.XtraTreeMap
{
    public class SunburstLabel : SunburstElement, CYMENEX.XtraTreeMap.Native.ILabelAppearanceProvider
    {
        bool autoLayout;
        bool visible = true;
        SunburstLabelDisplayMode displayMode = SunburstLabelDisplayMode.Radial;
        string textPattern = "{L}";
        [System.ComponentModel.Description("Specifies the visibility of sunburst item labels.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(false)]
        [CYMENEX.Utils.Serializing.XtraSerializableProperty]
        public bool Visible
        {
            get { return visible; }
            set
            {
                // An unchanged value returns before ApplyPropertyChanging, so setting the same
                // value raises no change.
                if (visible == value)
                    return;
                ApplyPropertyChanging();
                visible = value;
                ProcessChanged(CYMENEX.XtraTreeMap.Native.UpdateType.Appearance);
            }
        }
        [System.ComponentModel.Description("Indicates whether the adaptive layout is enabled for sunburst item labels.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(true)]
        [CYMENEX.Utils.Serializing.XtraSerializableProperty]
        public bool AutoLayout
        {
            get { return autoLayout; }
            set
            {
                if (autoLayout == value)
                    return;
                ApplyPropertyChanging();
                autoLayout = value;
                ProcessChanged(CYMENEX.XtraTreeMap.Native.UpdateType.Appearance);
            }
        }
        [System.ComponentModel.Description("Specifies how to align a label within a sunburst item.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(SunburstLabelDisplayMode.Radial)]
        [CYMENEX.Utils.Serializing.XtraSerializableProperty]
        public SunburstLabelDisplayMode DisplayMode
        {
            get { return displayMode; }
            set
            {
                if (displayMode == value)
                    return;
                ApplyPropertyChanging();
                displayMode = value;
                ProcessChanged(CYMENEX.XtraTreeMap.Native.UpdateType.Appearance);
            }
        }
        [System.ComponentModel.Description("Gets or sets the pattern that formats the Sunburst’s label text.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("{L}")]
        [CYMENEX.Utils.Serializing.XtraSerializableProperty]
        public string TextPattern
        {
            get { return textPattern; }
            set
            {
                // Uses string inequality, so a pattern with the same text leaves the label
                // unchanged.
                if (textPattern != value)
                {
                    textPattern = value;
                    ProcessChanged(CYMENEX.XtraTreeMap.Native.UpdateType.Appearance);
                }
            }
        }
        internal SunburstLabel(HierarchicalElement owner)
            : base(owner)
        {
        }
        /// <summary>
        /// The clone target has no owner; Assign then fills in its state.
        /// </summary>
        protected override SunburstElement CreateObjectForClone()
        {
            return new SunburstLabel(null);
        }
        public override void Assign(SunburstElement obj)
        {
            // Base state is copied first; if obj is not a SunburstLabel, only that base state is
            // taken.
            base.Assign(obj);
            SunburstLabel label = obj as SunburstLabel;
            if (label == null)
                return;
            // Fields are written directly rather than through the setters, so copying raises no
            // ApplyPropertyChanging or ProcessChanged from this class.
            autoLayout = label.autoLayout;
            displayMode = label.displayMode;
            textPattern = label.textPattern;
            visible = label.visible;
        }
    }
}
