using System;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Repository {
    /// <summary>
    /// Represents the editor functioning as a “progress bar” which continuously animate some block.
    /// </summary>
    [ToolboxBitmap(typeof(ToolboxIcons.ToolboxIconsRootNS), "MarqueeProgressBarControl.bmp")]
    public class RepositoryItemMarqueeProgressBar:RepositoryItemBaseProgressBar {
        int _marqueeAnimationSpeed;
        /// <summary>
        /// This initializer matches DefaultValue(100) on MarqueeWidth. A different start value
        /// would make the designer serialize the default.
        /// </summary>
        int marqueeWidth = 100;
        bool _stopped;
        bool _paused;
        ProgressAnimationMode _paMode;

        /// <summary>
        /// Gets an object that stores properties of the current class instance.
        /// </summary>
        [Obsolete("Please remove the 'Properties.' string from the call.")]
        [
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            EditorBrowsable(EditorBrowsableState.Advanced),
            Browsable(false)
        ]
        public new RepositoryItemMarqueeProgressBar Properties { get { return this; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryItemMarqueeProgressBar"/> class.
        /// </summary>
        public RepositoryItemMarqueeProgressBar()
            : base() {
            _marqueeAnimationSpeed = 100;
            // This matches the DefaultValue attribute on ProgressAnimationMode, so a new item does
            // not serialize this property.
            _paMode = default(ProgressAnimationMode);
            _stopped = false;
            _paused = false;
        }
        /// <summary>
        /// Gets or sets whether the control’s animation is stopped.
        /// </summary>
        [DefaultValue(false), Description("Gets or sets whether the control’s animation is stopped."), DXCategory("Behavior")]
        public bool Stopped {
            get { return _stopped; }
            set {
                // Assigning the current value returns early and raises no OnPropertiesChanged.
                if(_stopped == value) return;
                _stopped = value;
                OnPropertiesChanged();
            }
        }
        /// <summary>
        /// Gets or sets whether the progress bar animation is paused.
        /// </summary>
        [DefaultValue(false), Description("Gets or sets whether the progress bar animation is paused."), DXCategory("Behavior")]
        public bool Paused {
            get { return _paused; }
            set {
                if(_paused == value) return;
                _paused = value;
                OnPropertiesChanged();
            }
        }
        /// <summary>
        /// Copies the specified repository item’s settings to the current object.
        /// </summary>
        /// <param name="item">A descendant of the <see cref="RepositoryItem"/> class that specifies the required repository item.</param>
        public override void Assign(RepositoryItem item) {
            var source = item as RepositoryItemMarqueeProgressBar;
            // BeginUpdate comes before base.Assign so that the base and local changes close in a
            // single EndUpdate.
            BeginUpdate();
            try {
                base.Assign(item);
                // A source of another repository item type still gets the base settings copied.
                // The early return still runs EndUpdate in the finally block.
                if(source == null) return;
                // Fields are copied directly rather than through the setters, so no per-property
                // OnPropertiesChanged fires. The speed clamp is not re-applied here; the source's
                // stored value is taken as is.
                _marqueeAnimationSpeed = source._marqueeAnimationSpeed;
                _stopped = source._stopped;
                _paused = source._paused;
                _paMode = source._paMode;
                marqueeWidth = source.marqueeWidth;
            }
            finally { EndUpdate(); }
        }
        /// <summary>
        /// Gets or sets the animation mode of the control.
        /// </summary>
        [Description("Gets or sets the animation mode of the control."), DXCategory("Behavior")]
        [DefaultValue(default(ProgressAnimationMode)), SmartTagProperty("Progress Animation Mode", "")]
        public ProgressAnimationMode ProgressAnimationMode {
            get { return _paMode; }
            set {
                if(_paMode == value) return;
                _paMode = value;
                OnPropertiesChanged();
            }
        }


        /// <summary>
        /// Keep this test, the constructor value and DefaultValue(100) all equal to 100. Otherwise
        /// the designer writes or drops the property inconsistently.
        /// </summary>
        bool ShouldSerializeMarqueeAnimationSpeed() { return MarqueeAnimationSpeed != 100; }
        /// <summary>
        /// Gets or sets the time period that it takes the progress block to move by one chunk across the progress bar. 
        /// </summary>
        [Description("Gets or sets the time period that it takes the progress block to move by one chunk across the progress bar."), DXCategory("Behavior")]
        [DefaultValue(100), SmartTagProperty("Animation Speed", "")]
        public int MarqueeAnimationSpeed {
            get { return _marqueeAnimationSpeed; }
            set {
                // Values below 1 are raised to 1 before the equality check, so 0 or a negative
                // number is stored as 1. Setting 0 while the speed is already 1 therefore raises
                // no change notification.
                if(value < 1) { value = 1; }
                if(MarqueeAnimationSpeed == value) return;
                _marqueeAnimationSpeed = value;
                OnPropertiesChanged();
            }
        }
        /// <summary>
        /// Gets or sets the width, in pixels, of the progress block. 
        /// </summary>
        [DefaultValue(100), Description("Gets or sets the width, in pixels, of the progress block."), DXCategory("Appearance")]
        public int MarqueeWidth {
            get { return marqueeWidth; }
            set {
                // An equal value raises no notification. Any other int is stored unchanged, with
                // no lower bound as MarqueeAnimationSpeed has.
                if(MarqueeWidth == value) return;
                marqueeWidth = value;
                OnPropertiesChanged();
            }
        }
        #region AppearanceSettings
        /// <summary>
        /// Provides access to the MarqueeProgressBarControlappearance settings. Note that some appearance settings (e.g., BackColor) are not in effect since the control is skinned.
        /// </summary>
        [DXCategory("Appearance"), Description("Provides access to the MarqueeProgressBarControlappearance settings. Note that some appearance settings (e.g., BackColor) are not in effect since the control is skinned.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new ProgressBarAppearanceObject Appearance { get { return (ProgressBarAppearanceObject)base.Appearance; } }
        /// <summary>
        /// Provides access to the MarqueeProgressBarControlappearance settings applied when the control is disabled.
        /// </summary>
        [DXCategory("Appearance"), Description("Provides access to the MarqueeProgressBarControlappearance settings applied when the control is disabled.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new ProgressBarAppearanceObject AppearanceDisabled { get { return (ProgressBarAppearanceObject)base.AppearanceDisabled; } }
        /// <summary>
        /// Provides access to the MarqueeProgressBarControlappearance settings applied when the control is focused.
        /// </summary>
        [DXCategory("Appearance"), Description("Provides access to the MarqueeProgressBarControlappearance settings applied when the control is focused.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new ProgressBarAppearanceObject AppearanceFocused { get { return (ProgressBarAppearanceObject)base.AppearanceFocused; } }
        /// <summary>
        /// Provides access to the MarqueeProgressBarControlappearance settings applied when the control is in a read-only state.
        /// </summary>
        [DXCategory("Appearance"), Description("Provides access to the MarqueeProgressBarControlappearance settings applied when the control is in a read-only state.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new ProgressBarAppearanceObject AppearanceReadOnly { get { return (ProgressBarAppearanceObject)base.AppearanceReadOnly; } }
        #endregion

        /// <summary>
        /// Gets the editor’s class name.
        /// </summary>
        [Description("Gets the editor’s class name.")]
        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }
    }
}
