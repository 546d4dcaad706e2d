/*
 * Holds two color-and-opacity pairs for highlighting a group, one for the normal state and one for
 * the hovered state, and merges each pair into a single ARGB color. The public setters check that
 * opacity is within 0–255 and raise PropertyChanged. Assign, Combine and Reset write the opacity
 * fields directly, so they raise no opacity change events; the colors still go through their
 * setters. During layout serialization a counter records whether saving or restoring is under way.
 * While saving, only values that differ from their defaults are written, and before restoring,
 * everything is reset to the defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraEditors {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GroupHighlightingProperties : ICloneable, IXtraSerializable,
        IXtraSerializableLayoutEx, INotifyPropertyChanged {
        public static Color DefaultMaskColor = Color.White;
        public const int DefaultMaskOpacity = 50;

        public static Color DefaultHoveredMaskColor = Color.White;
        public const int DefaultHoveredMaskOpacity = 80;

        private Color hoveredMaskColor = DefaultHoveredMaskColor;
        private int hoveredMaskOpacity;
        private Color maskColor = DefaultMaskColor;
        private int maskOpacity;

        /// <summary>
        /// Goes through the setters so the range checks run, but nothing can have subscribed to
        /// PropertyChanged yet, so no event is observed.
        /// </summary>
        public GroupHighlightingProperties() {
            MaskOpacity = DefaultMaskOpacity;
            MaskColor = DefaultMaskColor;

            HoveredMaskOpacity = DefaultHoveredMaskOpacity;
            HoveredMaskColor = DefaultHoveredMaskColor;
        }

        [DefaultValue(typeof(Color), "White")]
        [XtraSerializableProperty(XtraSerializationFlags.DefaultValue)]
        public Color MaskColor {
            get => maskColor;
            set {
                // Assigning the same color again returns early and raises no event.
                if(maskColor == value)
                    return;
                maskColor = value;
                OnPropertyChanged("MaskColor");
            }
        }

        [DefaultValue(DefaultMaskOpacity)]
        [XtraSerializableProperty(XtraSerializationFlags.DefaultValue)]
        public int MaskOpacity {
            get => maskOpacity;
            set {
                // The check runs before the field is written, so an out-of-range value throws and
                // leaves the old value in place. There is no equality check, so assigning the
                // current value still raises PropertyChanged.
                if(value < 0 || value > 255)
                    throw new Exception("Incorrect value (0 - 255)");
                maskOpacity = value;
                OnPropertyChanged("MaskOpacity");
            }
        }

        [DefaultValue(typeof(Color), "White")]
        [XtraSerializableProperty(XtraSerializationFlags.DefaultValue)]
        public Color HoveredMaskColor {
            get => hoveredMaskColor;
            set {
                if(hoveredMaskColor == value)
                    return;
                hoveredMaskColor = value;
                OnPropertyChanged("HoveredMaskColor");
            }
        }

        [DefaultValue(DefaultHoveredMaskOpacity)]
        [XtraSerializableProperty(XtraSerializationFlags.DefaultValue)]
        public int HoveredMaskOpacity {
            get => hoveredMaskOpacity;
            set {
                if(value < 0 || value > 255)
                    throw new Exception("Incorrect value (0 - 255)");
                hoveredMaskOpacity = value;
                OnPropertyChanged("HoveredMaskOpacity");
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use StandardColorGroup")]
        public Color StandartColorGroup => StandardColorGroup;

        [Browsable(false)]
        public Color StandardColorGroup => Color.FromArgb(MaskOpacity, MaskColor);

        [Browsable(false)]
        public Color HoverColorGroup => Color.FromArgb(HoveredMaskOpacity, HoveredMaskColor);

        public override string ToString() => "AppearanceGroupHighlighting";

        #region ICloneable Members

        public object Clone() => CloneCore();

        #endregion

        protected virtual GroupHighlightingProperties CloneCore() {
            GroupHighlightingProperties p = new GroupHighlightingProperties();
            p.Assign(this);
            return p;
        }

        public void Assign(GroupHighlightingProperties properties) {
            if(properties == null)
                return;
            // Copies the opacity field directly, skipping validation and the change event. The
            // color setter raises an event only if the color actually differs.
            maskOpacity = properties.maskOpacity;
            MaskColor = properties.MaskColor;

            hoveredMaskOpacity = properties.hoveredMaskOpacity;
            HoveredMaskColor = properties.HoveredMaskColor;
        }

        public void Combine(GroupHighlightingProperties properties) {
            if(properties == null)
                return;
            // Takes the other instance's value only where this one still holds the default. For
            // example, opacity 50 with the other's 120 becomes 120, while 70 stays 70. A value set
            // explicitly to the default counts as unset.
            if(maskOpacity == DefaultMaskOpacity)
                maskOpacity = properties.maskOpacity;
            if(MaskColor == DefaultMaskColor)
                MaskColor = properties.MaskColor;

            if(hoveredMaskOpacity == DefaultHoveredMaskOpacity)
                hoveredMaskOpacity = properties.hoveredMaskOpacity;
            if(HoveredMaskColor == DefaultHoveredMaskColor)
                HoveredMaskColor = properties.HoveredMaskColor;
        }

        /// <summary>
        /// Returns true if any of the four values differs from its default.
        /// </summary>
        public bool ShouldSerialize() {
            return maskOpacity != DefaultMaskOpacity || MaskColor != DefaultMaskColor ||
                   hoveredMaskOpacity != DefaultHoveredMaskOpacity || HoveredMaskColor != DefaultHoveredMaskColor;
        }

        public void Reset() {
            maskOpacity = DefaultMaskOpacity;
            MaskColor = DefaultMaskColor;

            hoveredMaskOpacity = DefaultHoveredMaskOpacity;
            HoveredMaskColor = DefaultHoveredMaskColor;
        }

        #region Xtra serialization members

        /// <summary>
        /// Positive while saving and negative while restoring. Each start call must be paired with
        /// its end call, or the state stays skewed.
        /// </summary>
        private int xtraSerializableState;
        bool IsSerializing => xtraSerializableState > 0;
        bool IsDeserializing => xtraSerializableState < 0;

        void IXtraSerializable.OnStartSerializing() => xtraSerializableState++;

        void IXtraSerializable.OnEndSerializing() => xtraSerializableState--;

        void IXtraSerializable.OnStartDeserializing(LayoutAllowEventArgs e) => xtraSerializableState--;

        void IXtraSerializable.OnEndDeserializing(string restoredVersion) => xtraSerializableState++;

        bool IXtraSerializableLayoutEx.AllowProperty(OptionsLayoutBase options, string propertyName, int id) {
            // Outside saving, every property is allowed, so a restore can read back every stored
            // value.
            if(!IsSerializing)
                return true;
            switch(propertyName) {
                case nameof(MaskOpacity): return maskOpacity != DefaultMaskOpacity;
                case nameof(MaskColor): return MaskColor != DefaultMaskColor;

                case nameof(HoveredMaskOpacity): return hoveredMaskOpacity != DefaultHoveredMaskOpacity;
                case nameof(HoveredMaskColor): return HoveredMaskColor != DefaultHoveredMaskColor;
            }
            // While saving, property names not listed above are never written.
            return false;
        }

        void IXtraSerializableLayoutEx.ResetProperties(OptionsLayoutBase options) {
            // Properties were saved only when non-default, so a missing value in the stored layout
            // means the default. Resetting first makes those properties come back as defaults
            // rather than keeping their current values.
            if(IsDeserializing)
                Reset();
        }

        #endregion

        #region INotifyPropertyChanged Members

        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call means raising the event with no subscribers does nothing.
        /// </summary>
        void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        #endregion
    }
}
