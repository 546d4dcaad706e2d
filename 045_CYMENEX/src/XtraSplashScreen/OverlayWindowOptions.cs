/*
 * Holds settings such as fading, colors, opacity, startup delay, image or custom painter, skin
 * name, animation parameters and three-state flags. The parameterless constructor sets the
 * baseline values. The optional-argument constructor chains to it and overwrites only what the
 * caller supplies. Opacity is clamped into 0..1 on each assignment through its setter. A single
 * lazily created instance is exposed as Default.
 */
namespace CYMENEX.XtraSplashScreen
{
    using System.Drawing;

    public class OverlayWindowOptions : IOverlayWindowOptions
    {
        private bool fadeIn;
        private bool fadeOut;
        private Color backColor;
        private Color foreColor;
        /// <summary>
        /// Null means no opacity has been set. The setter keeps non-null values within 0..1.
        /// </summary>
        private double? opacity;
        private int startupDelay;
        private Image image;
        private IOverlayWindowPainter customPainter;
        private string skinName;
        private ImageRotationParams? rotationParameters;
        private LineAnimationParams? lineAnimationParameters;
        private Size imageSize;
        /// <summary>
        /// Null is kept distinct from false, and neither constructor replaces null with a concrete
        /// value.
        /// </summary>
        private bool? useDirectX;
        private bool? disableInput;

        private WaitAnimationType animationType;

        public OverlayWindowOptions()
        {
            // Fading is on unless the global AnimationMode is Disabled. The setting is read once,
            // when the object is created, so later changes to it do not affect this instance.
            fadeIn = XtraEditors.WindowsFormsSettings.AnimationMode != XtraEditors.AnimationMode.Disabled;
            fadeOut = XtraEditors.WindowsFormsSettings.AnimationMode != XtraEditors.AnimationMode.Disabled;
            backColor = Color.Empty;
            foreColor = Color.Empty;
            opacity = null;
            startupDelay = -1;
            image = null;
            customPainter = null;
            // Empty string rather than null. Passing a null skinName to the other constructor
            // keeps this value.
            skinName = string.Empty;
            rotationParameters = null;
            imageSize = Size.Empty;
            useDirectX = null;
            disableInput = null;
            TrackOwnerBounds = null;
            animationType = WaitAnimationType.Image;
        }

        /// <summary>
        /// Every argument defaults to null, meaning "keep the value set by this()". For example,
        /// new OverlayWindowOptions(opacity: 1.5) keeps the fade defaults and stores Opacity 1. A
        /// call with no arguments binds to the parameterless constructor instead.
        /// </summary>
        public OverlayWindowOptions(bool? fadeIn = null, bool? fadeOut = null,
                                    Color? backColor = null, Color? foreColor = null, double? opacity = null,
                                    Image image = null, IOverlayWindowPainter customPainter = null, string skinName = null,
                                    ImageRotationParams? rotationParameters = null, int? startupDelay = null,
                                    Size? imageSize = null, WaitAnimationType? animationType = null, LineAnimationParams? lineAnimationParameters = null,
                                    bool? useDirectX = null, bool? disableInput = null, bool? trackOwnerBounds = null) : this()
        {
            if (fadeIn != null)
                FadeIn = fadeIn.Value;
            if (fadeOut != null)
                FadeOut = fadeOut.Value;
            if (backColor != null)
                BackColor = backColor.Value;
            if (foreColor != null)
                ForeColor = foreColor.Value;
            if (image != null)
                Image = image;
            if (customPainter != null)
                CustomPainter = customPainter;
            // Goes through the setter, so an out-of-range value passed here is clamped as well.
            if (opacity != null)
                Opacity = opacity.Value;
            if (startupDelay != null)
                StartupDelay = startupDelay.Value;
            if (skinName != null)
                SkinName = skinName;
            if (rotationParameters != null)
                RotationParameters = rotationParameters.Value;
            if (imageSize != null)
                ImageSize = imageSize.Value;
            if (animationType != null)
                AnimationType = animationType.Value;
            // Only a non-null value replaces the field, which otherwise stays null.
            if (lineAnimationParameters != null)
                LineAnimationParameters = lineAnimationParameters;
            // These three are copied even when null, and null is the same value the parameterless
            // constructor sets.
            this.useDirectX = useDirectX;
            this.disableInput = disableInput;
            TrackOwnerBounds = trackOwnerBounds;
        }

        public bool FadeIn
        {
            get { return fadeIn; }
            set { fadeIn = value; }
        }

        public bool FadeOut
        {
            get { return fadeOut; }
            set { fadeOut = value; }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        public double? Opacity
        {
            get { return opacity; }
            set
            {
                // Clamps into 0..1: 1.5 becomes 1, -0.2 becomes 0 and 0.4 is stored unchanged.
                // Null is stored as is. NaN fails both comparisons and is also stored unchanged.
                if (value != null)
                {
                    if (value.Value > 1)
                        value = 1;
                    if (value.Value < 0)
                        value = 0;
                }
                opacity = value;
            }
        }
        
        public int StartupDelay
        {
            get { return startupDelay; }
            set { startupDelay = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        public IOverlayWindowPainter CustomPainter
        {
            get { return customPainter; }
            set { customPainter = value; }
        }

        public string SkinName
        {
            get { return skinName; }
            set { skinName = value; }
        }

        public ImageRotationParams? RotationParameters
        {
            get { return rotationParameters; }
            set { rotationParameters = value; }
        }

        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; }
        }

        public WaitAnimationType AnimationType
        {
            get { return animationType; }
            set { animationType = value; }
        }
        public bool? UseDirectX
        {
            get { return useDirectX; }
            set { useDirectX = value; }
        }
        public bool? DisableInput
        {
            get { return disableInput; }
            set { disableInput = value; }
        }
        /// <summary>
        /// Auto-property; it stays null unless the optional constructor receives a value.
        /// </summary>
        public bool? TrackOwnerBounds { get; set; }
        public LineAnimationParams? LineAnimationParameters
        {
            get { return lineAnimationParameters; }
            set { lineAnimationParameters = value; }
        }
        /// <summary>
        /// Browsable(false) hides the property from the property grid and EditorBrowsable Never
        /// hides it from IntelliSense. It is still settable in code and defaults to false.
        /// </summary>
        [System.ComponentModel.DXHelpExclude(true), System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ForceUseSkinLoadingElement { get; set; }

        static OverlayWindowOptions _default;
        /// <summary>
        /// Created on first read and then returned as the same object. Changes made through Default
        /// are therefore seen by every later reader.
        /// </summary>
        public static OverlayWindowOptions Default
        {
            get
            {
                if (_default == null)
                    _default = CreateDefaultWindowOptions();
                return _default;
            }
        }

        /// <summary>
        /// Uses the parameterless constructor, so Default's fade flags reflect the animation mode
        /// at the time Default is first read.
        /// </summary>
        static OverlayWindowOptions CreateDefaultWindowOptions()
        {
            return new OverlayWindowOptions();
        }
    }
}
