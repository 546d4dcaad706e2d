using CYMENEX.Utils.Extensions;

namespace CYMENEX.XtraEditors.ColorPick.Picker
{
    /// <summary>
    /// Fixed tuning values for the color models, plus localized axis names and validation messages
    /// read from the active localizer.
    /// </summary>
    class ColorModelSettings
    {
        /// <summary>
        /// Small hue margin of 0.002 applied near the hue range limits; the shown code does not set
        /// the scale it is measured on.
        /// </summary>
        public static readonly double HueMaxMinOffset = 0.002;
        /// <summary>
        /// Fixed brightness of 0.75 used for the RGB color grid.
        /// </summary>
        public static readonly double RgbColorGridBrightnessValue = 0.75;
        /// <summary>
        /// Gets a localized string value which represents the Hue axis name.
        /// </summary>
        public static string HueAxisName
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickHueAxisName); }
        }
        /// <summary>
        /// Gets a localized string value which represents the Saturation axis name.
        /// </summary>
        public static string SaturationAxisName
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickSaturationAxisName); }
        }
        /// <summary>
        /// Gets a localized string value which represents the Luminance axis name.
        /// </summary>
        public static string LuminanceAxisName
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickLuminanceAxisName); }
        }
        /// <summary>
        /// Gets a localized string value which represents the Brightness axis name.
        /// </summary>
        public static string BrightnessAxisName
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickBrightnessAxisName); }
        }
        /// <summary>
        /// Gets a localized string value which represents the Opacity axis name.
        /// </summary>
        public static string OpacityAxisName
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickOpacityAxisName); }
        }
        /// <summary>
        /// Gets a localized string value which represents the red validation message.
        /// </summary>
        public static string RedValidationMsg
        {
            // Same lookup as the others, written here with the fully qualified namespace.
            get { return CYMENEX.XtraEditors.Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickRedValidationMsg); }
        }
        /// <summary>
        /// Gets a localized string value which represents the green validation message.
        /// </summary>
        public static string GreenValidationMsg
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickGreenValidationMsg); }
        }
        /// <summary>
        /// Gets a localized string value which represents the blue validation message
        /// </summary>
        public static string BlueValidationMsg
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickBlueValidationMsg); }
        }
        /// <summary>
        /// Gets a localized string value which represents the opacity validation message.
        /// </summary>
        public static string OpacityValidationMsg
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickOpacityValidationMsg); }
        }
        /// <summary>
        /// Gets a localized string value which represents the color hex validation message.
        /// </summary>
        public static string ColorHexValidationMsg
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickColorHexValidationMsg); }
        }
        /// <summary>
        /// Gets a localized string value which represents the hue validation message.
        /// </summary>
        public static string HueValidationMsg
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickHueValidationMsg); }
        }
        /// <summary>
        /// Gets a localized string value which represents the saturation validation message.
        /// </summary>
        public static string SatValidationMsg
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickSaturationValidationMsg); }
        }
        /// <summary>
        /// Gets a localized string value which represents the brightness validation message.
        /// </summary>
        public static string BrightValidationMsg
        {
            get { return Controls.Localizer.Active.GetLocalizedString(Controls.StringId.ColorPickBrightValidationMsg); }
        }

    }
}
