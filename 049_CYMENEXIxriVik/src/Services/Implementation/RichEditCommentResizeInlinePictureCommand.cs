/*
 * Exposes a picture-resize command for a comment editor by forwarding its bounds and object
 * properties to the shared CommentCommand, cast to IResizeInlinePictureCommand. Running the
 * command does not use those properties; it passes ObjectType.InlineImage to a helper built from
 * both controls.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using CYMENEX;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Xml;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Export.Txt;
using CYMENEX.IxriVik.DocumentModel;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Html;
namespace CYMENEX.IxriVik.Services.Implementation {
	#region RichEditCommentResizeInlinePictureCommand
	public class RichEditCommentResizeInlinePictureCommand : RichEditCommentSharedCommand, IResizeInlinePictureCommand {
		public RichEditCommentResizeInlinePictureCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
			: base(commentControl, control, commandId, service) {
		}
		#region IResizeInlinePictureCommand Members
		public Rectangle ObjectActualBounds {
			// The explicit cast throws InvalidCastException whenever CommentCommand does not
			// implement IResizeInlinePictureCommand, and the setter has the same requirement.
			get { return ((IResizeInlinePictureCommand)CommentCommand).ObjectActualBounds; }
			set { ((IResizeInlinePictureCommand)CommentCommand).ObjectActualBounds = value; }
		}
		public IRectangularObject RectangularObject {
			get { return ((IResizeInlinePictureCommand)CommentCommand).RectangularObject; }
			set { ((IResizeInlinePictureCommand)CommentCommand).RectangularObject = value; }
		}
		#endregion
		protected internal override void CommandExecute() {
			// A new helper is built on every execution, so no helper state carries over between
			// runs.
			RichEditCommentCommandHelper helper = new RichEditCommentCommandHelper(CommentControl, MainControl);
			helper.CopyFloatingObjectLayoutOptionsFromCommentControl(ObjectType.InlineImage);
		}
	}
	#endregion
}
