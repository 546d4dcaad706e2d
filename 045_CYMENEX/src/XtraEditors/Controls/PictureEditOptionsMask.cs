using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;

namespace CYMENEX.XtraEditors.Controls {
    /// <summary>
    /// Specifies the options that define the mask, applied to the target image.
    /// </summary>
    [TypeConverter(typeof(PictureEditOptionsMaskConverter))]
    public class PictureEditOptionsMask :BaseOptions {

        CYMENEX.XtraEditors.Repository.RepositoryItemPictureEdit owner;

        PictureEditMaskType maskType;
        System.Drawing.Image customMask = null;
        /// <summary>
        /// Must stay equal to DefaultValue(10) on RectCornerRadius. Otherwise the designer would
        /// misjudge whether the value needs serializing.
        /// </summary>
        int rectCornerRadius;
        PictureEditMaskLayoutMode maskLayoutMode;
        Point offset;
        Size size;
        Padding margin;

        /// <summary>
        /// Initializes a new instance of the PictureEditOptionsMask class with the specified owner.
        /// </summary>
        /// <param name="owner">A RepositoryItemPictureEdit instance that represents the owner of this option set.</param>
        public PictureEditOptionsMask(CYMENEX.XtraEditors.Repository.RepositoryItemPictureEdit owner)
            : this() {
            // Defaults are set by the parameterless constructor first; the owner then receives
            // change notifications.
            this.owner = owner;
        }
        /// <summary>
        /// Initializes a new instance of the PictureEditOptionsMask class.
        /// </summary>
        public PictureEditOptionsMask() {
            maskType = PictureEditMaskType.None;
            customMask = null;
            rectCornerRadius = 10;
            maskLayoutMode = PictureEditMaskLayoutMode.Default;
            offset = Point.Empty;
            size = Size.Empty;
            margin = Padding.Empty;
        }
        /// <summary>
        /// Gets or sets which mask type is applied.
        /// </summary>
        [
        Description("Gets or sets which mask type is applied."),
        Category("Appearance"),
        DefaultValue(PictureEditMaskType.None),
        RefreshProperties(RefreshProperties.All)
        ]
        public PictureEditMaskType MaskType {
            get { return maskType; }
            set {
                // Every setter returns early on an equal value, so OnChanged fires only for real
                // changes.
                if (MaskType == value)
                    return;
                PictureEditMaskType oldValue = MaskType;
                maskType = value;
                OnChanged("MaskType", oldValue, value);
            }
        }
        /// <summary>
        /// Gets or sets a custom mask, applied to the target image in PictureEditMaskType.Custom mode.
        /// </summary>
        [
        Description("Gets or sets a custom mask, applied to the target image in PictureEditMaskType.Custom mode."),
        Category("Appearance"),
        DefaultValue((string)null),
        Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))
        , SupportedMaskOption(SupportedMaskOptionKind.Custom)
        ]
        public System.Drawing.Image CustomMask {
            get { return customMask; }
            set {
                if (CustomMask == value)
                    return;
                System.Drawing.Image oldValue = CustomMask;
                customMask = value;
                OnChanged("CustomMask", oldValue, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the radius of rounded corners for the RoundedRect mask type (see PictureEditOptionsMask.MaskType).
        /// </summary>
        [
        Description("Gets or sets the radius of rounded corners for the RoundedRect mask type (see PictureEditOptionsMask.MaskType)."),
        Category("Appearance"),
        DefaultValue(10) 
        , SupportedMaskOption(SupportedMaskOptionKind.RoundedRect)
        ]
        public int RectCornerRadius {
            get { return rectCornerRadius; }
            set {
                // Negative radii are clamped to 0 before the comparison. Setting -5 when the
                // radius is already 0 raises no change.
                if(value < 0)
                    value = 0;
                if(RectCornerRadius == value)
                    return;
                int oldValue = RectCornerRadius;
                rectCornerRadius = value;
                OnChanged("RectCornerRadius", oldValue, value);
            }
        }
        /// <summary>
        /// Gets or sets how a mask is aligned relative to the target image.
        /// </summary>
        [
        Description("Gets or sets how a mask is aligned relative to the target image."),
        Category("Appearance"),
        DefaultValue(PictureEditMaskLayoutMode.Default),
        SupportedMaskOption(SupportedMaskOptionKind.NotNone)
        ]
        public PictureEditMaskLayoutMode MaskLayoutMode {
            get { return maskLayoutMode; }
            set {
                if(MaskLayoutMode == value)
                    return;
                PictureEditMaskLayoutMode oldValue = MaskLayoutMode;
                maskLayoutMode = value;
                OnChanged("MaskLayoutMode", oldValue, value);
            }
        }
        /// <summary>
        /// Point, Padding and Size defaults cannot be written as attribute arguments, so the
        /// designer relies on these ShouldSerialize/Reset pairs instead.
        /// </summary>
        bool ShouldSerializeOffset() { return !Object.Equals(Offset, Point.Empty); }
        void ResetOffset() { Offset = Point.Empty; }
        /// <summary>
        /// Gets or sets the offset of the mask relative to the image.
        /// </summary>
        [
        Description("Gets or sets the offset of the mask relative to the image."),
        Category("Appearance"),
        SupportedMaskOption(SupportedMaskOptionKind.NotNone)
        ]
        public Point Offset {
            get { return offset; }
            set {
                if(Offset == value)
                    return;
                Point oldValue = Offset;
                offset = value;
                OnChanged("Offset", oldValue, value);
            }
        }
        bool ShouldSerializeMargin() { return !Object.Equals(Margin, Padding.Empty); }
        void ResetMargin() { Margin = Padding.Empty; }
        /// <summary>
        /// Gets or sets the outer margin of the mask.
        /// </summary>
        [
        Description("Gets or sets the outer margin of the mask."),
        Category("Appearance"),
        SupportedMaskOption(SupportedMaskOptionKind.NotNone)
        ]
        public Padding Margin {
            get { return margin; }
            set {
                if(Margin == value)
                    return;
                Padding oldValue = Margin;
                margin = value;
                OnChanged("Margin", oldValue, value);
            }
        }
        
        bool ShouldSerializeSize() { return !Object.Equals(Size, Size.Empty); }
        void ResetSize() { Size = Size.Empty; }
        /// <summary>
        /// Gets or sets a custom size for the mask.
        /// </summary>
        [
        Description("Gets or sets a custom size for the mask."),
        Category("Appearance"),
        SupportedMaskOption(SupportedMaskOptionKind.NotNone)
        ]
        public Size Size {
            get { return size; }
            set {
                if(Size == value)
                    return;
                Size oldValue = Size;
                size = value;
                OnChanged("Size", oldValue, value);
            }
        }
        /// <summary>
        /// Each change is also forwarded to the owning repository item. The owner is null when the
        /// parameterless constructor was used.
        /// </summary>
        protected override void RaiseOnChanged(BaseOptionChangedEventArgs e) {
            base.RaiseOnChanged(e);
            if(owner != null)
                owner.OnOptionsMaskChanged();
        }
        [Description("For internal use."), Browsable(false)]
        public event BaseOptionChangedEventHandler Changed {
            // Forwards to ChangedCore, so handlers receive the same notifications RaiseOnChanged
            // raises.
            add { ChangedCore += value; }
            remove { ChangedCore -= value; }
        }
        public override void Assign(BaseOptions options) {
            base.Assign(options);
            PictureEditOptionsMask opts = options as PictureEditOptionsMask;
            if(opts != null) {
                // Fields are written directly, bypassing the setters, so no per-property change
                // notifications are raised. CustomMask shares the same Image instance with the
                // source.
                maskType = opts.MaskType;
                customMask = opts.CustomMask;
                rectCornerRadius = opts.RectCornerRadius;
                maskLayoutMode = opts.MaskLayoutMode;
                offset = opts.Offset;
                size = opts.Size;
                margin = opts.Margin;
            }
        }
    }
}
