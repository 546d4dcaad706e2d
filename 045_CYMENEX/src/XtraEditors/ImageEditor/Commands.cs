/*
 * Defines the editor's toolbar commands, each pairing an icon looked up by key in EditorToolImages
 * with a localized tooltip and an Execute action on an ImageEditorControl. Undo and Redo delegate
 * straight to the control. Desaturate, Mirror and Rotate submit one finished operation through
 * EditController.DoOperation. Crop and AdjustColor instead make a tool control active so the user
 * can set options before anything is applied.
 */
namespace CYMENEX.XtraEditors.ImageEditor {
	using CYMENEX.Drawing;
	using System;
	using System.Drawing;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Svg;

	/// <summary>
	/// Default command with no icon, an empty tooltip and an Execute that does nothing; subclasses
	/// override only what they need.
	/// </summary>
	public class BaseGraphicCommand : IGraphicCommand {
		public virtual SvgImage Image {
			get { return null; }
		}
		public virtual String ToolTip {
			get { return String.Empty; }
		}
		public virtual void Execute(ImageEditorControl editorControl) { }
	}

	public class UndoGraphicOperationCommand : BaseGraphicCommand {
		public override SvgImage Image {
			// Casts the shared collection to the generic ImageCollection type so the image can be
			// fetched by its string key.
			get { return ((ImageCollection<SvgImage, SvgImageInfo>)EditorToolImages.Images)["Undo"]; }
		}
		public override String ToolTip {
			get { return ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.OperationUndoHint); }
		}
		public override void Execute(ImageEditorControl editorControl) {
			editorControl.Undo();
		}
	}

	public class RedoGraphicOperationCommand : BaseGraphicCommand {
		public override SvgImage Image {
			get { return ((ImageCollection<SvgImage, SvgImageInfo>)EditorToolImages.Images)["Redo"]; }
		}
		public override String ToolTip {
			get { return ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.OperationRedoHint); }
		}
		public override void Execute(ImageEditorControl editorControl) {
			editorControl.Redo();
		}
	}

	public class DesaturateGraphicOperationCommand : BaseGraphicCommand {
		public override SvgImage Image {
			get { return ((ImageCollection<SvgImage, SvgImageInfo>)EditorToolImages.Images)["BlackAndWhite"]; }
		}
		public override String ToolTip {
			get { return ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.OperationDesaturateHint); }
		}
		public override void Execute(ImageEditorControl editorControl) {
			editorControl.EditController.DoOperation(new ColorAdjustOperation(0, 0, -100));
		}
	}

	public class MirrorGraphicOperationCommand : BaseGraphicCommand {
		public override SvgImage Image {
			get { return ((ImageCollection<SvgImage, SvgImageInfo>)EditorToolImages.Images)["Reflect"]; }
		}
		public override String ToolTip {
			get { return ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.OperationMirrorHint); }
		}
		public override void Execute(ImageEditorControl editorControl) {
			// RotateNoneFlipX mirrors the image horizontally without rotating it.
			editorControl.EditController.DoOperation(new RotateFlipOperation(RotateFlipType.RotateNoneFlipX));
		}
	}

	public class RotateGraphicOperationCommand : BaseGraphicCommand {
		public override SvgImage Image {
			get { return ((ImageCollection<SvgImage, SvgImageInfo>)EditorToolImages.Images)["Rotate"]; }
		}
		public override String ToolTip {
			get { return ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.OperationRotateHint); }
		}
		public override void Execute(ImageEditorControl editorControl) {
			// Rotate270FlipNone turns the image 270 degrees clockwise, which is one quarter turn
			// counter-clockwise.
			editorControl.EditController.DoOperation(new RotateFlipOperation(RotateFlipType.Rotate270FlipNone));
		}
	}

	public class CropGraphicOperationCommand : BaseGraphicCommand {
		public override SvgImage Image {
			get { return ((ImageCollection<SvgImage, SvgImageInfo>)EditorToolImages.Images)["Crop"]; }
		}
		public override String ToolTip {
			get { return ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.OperationCropHint); }
		}
		public override void Execute(ImageEditorControl editorControl) {
			CropToolControl control = new CropToolControl();
			CropOperationHandler handler = new CropOperationHandler();
			// The crop handler is registered as the controller's current UI operation before the
			// tool control is wired to it.
			editorControl.EditController.BeginUIOperation(handler);
			// The editor's handler stays subscribed only while SetHandler runs. Any
			// CustomizeCropOptions raised during that call reach the editor, and the control keeps
			// no reference to the editor afterwards.
			control.CustomizeCropOptions += editorControl.OnCustomizeCropOptions;
			control.SetHandler(handler);
			control.CustomizeCropOptions -= editorControl.OnCustomizeCropOptions;
			// Showing the control is the last step, so it appears already bound to the handler.
			editorControl.SetActiveTool(control);
		}
	}

	public class AdjustColorGraphicOperationCommand : BaseGraphicCommand {
		public override SvgImage Image {
			get { return ((ImageCollection<SvgImage, SvgImageInfo>)EditorToolImages.Images)["Contrast"]; }
		}
		public override String ToolTip {
			get { return ImageEditorLocalizer.GetString(ImageEditorLocalizerStringId.OperationColorAdjustHint); }
		}
		public override void Execute(ImageEditorControl editorControl) {
			// Unlike crop, no UI operation is begun on the controller here; the command only makes
			// a new AdjustColorControl the active tool.
			editorControl.SetActiveTool(new AdjustColorControl());
		}
	}
}
