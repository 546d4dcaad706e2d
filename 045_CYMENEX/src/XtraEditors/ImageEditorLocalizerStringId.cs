/*
 * Keys for the image editor's localized strings: dialog and save-prompt texts, tool panel buttons,
 * operation hints, and crop, contrast, brightness and saturation labels.
 */
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Values are implicit, so reordering members changes them.
	/// </summary>
	public enum ImageEditorLocalizerStringId { DialogCaption, SaveChangesMessageBoxText, SaveChangesMessageBoxCaption, SaveButtonText, ToolPanelDoneText, ToolPanelCancelText, OperationUndoHint, OperationRedoHint, OperationCropHint, OperationDesaturateHint, OperationColorAdjustHint, OperationMirrorHint, OperationRotateHint, OperationCropAspectRatioText, OperationCropAngleText, OperationContrastText, OperationBrightnessText, OperationSaturationText, OperationCropAspectRatioManual, OperationCropAspectRatioOriginal, OperationCropAspectRatioSquare, OperationCropWidthText, OperationCropHeightText }
}
