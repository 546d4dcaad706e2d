/*
 * Supplies the image editor's user-facing strings through the generic localizer infrastructure. A
 * static constructor installs a resource-based localizer as the default active one. Callers
 * resolve an id with GetString, which always goes through whichever localizer is currently Active.
 * PopulateStringTable holds the built-in English texts keyed by ImageEditorLocalizerStringId.
 */
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Localization.Internal;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors
{
    public class ImageEditorLocalizer : XtraLocalizer<ImageEditorLocalizerStringId>
    {
        /// <summary>
        /// Runs before the first use of any static member, so Active already has a provider when
        /// GetString is first called.
        /// </summary>
        static ImageEditorLocalizer()
        {
            SetActiveLocalizerProvider(new DefaultActiveLocalizerProvider<ImageEditorLocalizerStringId>(CreateDefaultLocalizer()));
        }

        public static XtraLocalizer<ImageEditorLocalizerStringId> CreateDefaultLocalizer()
        {
            return new ImageEditorResXLocalizer();
        }

        /// <summary>
        /// Forwards to the static shared by every XtraLocalizer of ImageEditorLocalizerStringId.
        /// Assigning it therefore swaps the localizer for all image editor string lookups.
        /// </summary>
        public static XtraLocalizer<ImageEditorLocalizerStringId> Active
        {
            get
            {
                return XtraLocalizer<ImageEditorLocalizerStringId>.Active;
            }
            set
            {
                XtraLocalizer<ImageEditorLocalizerStringId>.Active = value;
            }
        }

        /// <summary>
        /// Reads Active on every call, so a localizer assigned later affects subsequent lookups
        /// immediately.
        /// </summary>
        public static string GetString(ImageEditorLocalizerStringId id)
        {
            return Active.GetLocalizedString(id);
        }

        /// <summary>
        /// Returns the same resource-based type as CreateDefaultLocalizer.
        /// </summary>
        public override XtraLocalizer<ImageEditorLocalizerStringId> CreateResXLocalizer()
        {
            return new ImageEditorResXLocalizer();
        }

        /// <summary>
        /// Registers one English text per id. Entries ending in a colon are field labels, such as
        /// "Width:" for the crop width input.
        /// </summary>
        protected override void PopulateStringTable()
        {
            AddString(ImageEditorLocalizerStringId.DialogCaption, "Image Editor");
            AddString(ImageEditorLocalizerStringId.SaveChangesMessageBoxCaption, "Close Editor");
            AddString(ImageEditorLocalizerStringId.SaveChangesMessageBoxText, "Do you want to save the changes?");
            AddString(ImageEditorLocalizerStringId.SaveButtonText, "Save");
            AddString(ImageEditorLocalizerStringId.ToolPanelDoneText, "Done");
            AddString(ImageEditorLocalizerStringId.ToolPanelCancelText, "Cancel");
            AddString(ImageEditorLocalizerStringId.OperationUndoHint, "Undo");
            AddString(ImageEditorLocalizerStringId.OperationRedoHint, "Redo");
            AddString(ImageEditorLocalizerStringId.OperationCropHint, "Crop");
            AddString(ImageEditorLocalizerStringId.OperationCropAspectRatioText, "Aspect ratio:");
            AddString(ImageEditorLocalizerStringId.OperationCropAngleText, "Angle:");
            AddString(ImageEditorLocalizerStringId.OperationDesaturateHint, "Desaturate");
            AddString(ImageEditorLocalizerStringId.OperationMirrorHint, "Mirror");
            AddString(ImageEditorLocalizerStringId.OperationRotateHint, "Rotate");
            AddString(ImageEditorLocalizerStringId.OperationColorAdjustHint, "Adjust Colors");
            AddString(ImageEditorLocalizerStringId.OperationSaturationText, "Saturation:");
            AddString(ImageEditorLocalizerStringId.OperationContrastText, "Contrast:");
            AddString(ImageEditorLocalizerStringId.OperationBrightnessText, "Brightness:");
            AddString(ImageEditorLocalizerStringId.OperationCropAspectRatioManual, "Manual");
            AddString(ImageEditorLocalizerStringId.OperationCropAspectRatioOriginal, "Original");
            AddString(ImageEditorLocalizerStringId.OperationCropAspectRatioSquare, "Square");
            AddString(ImageEditorLocalizerStringId.OperationCropWidthText, "Width:");
            AddString(ImageEditorLocalizerStringId.OperationCropHeightText, "Height:");
        }
    }
}
