/*
 * Wraps the inline picture resize command for a rich edit control that is paired with a comment
 * control. The bounds and the target object are forwarded to Command only, so the comment-side
 * command never receives them. When the command executes, the comment step instead regenerates the
 * main document's comments.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;
using System.Drawing;

namespace CYMENEX.IxriVik.Services.Implementation {
    #region #RichEditWithCommentsResizeInlinePictureCommand
    public class RichEditWithCommentsResizeInlinePictureCommand : RichEditWithCommentsSharedCommand, IResizeInlinePictureCommand {
        public RichEditWithCommentsResizeInlinePictureCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service) {
        }
        #region IResizeInlinePictureCommand Members
        /// <summary>
        /// The getter and the setter both reach only Command, unlike the wrappers that mirror
        /// values into CommentCommand.
        /// </summary>
        public Rectangle ObjectActualBounds {
            get { return ((IResizeInlinePictureCommand)Command).ObjectActualBounds; }
            set { ((IResizeInlinePictureCommand)Command).ObjectActualBounds = value; }
        }
        public IRectangularObject RectangularObject {
            get { return ((IResizeInlinePictureCommand)Command).RectangularObject; }
            set { ((IResizeInlinePictureCommand)Command).RectangularObject = value; }
        }
        #endregion
        /// <summary>
        /// Replaces the inherited comment-side step with a call that rebuilds the main document's
        /// comments, passing true.
        /// </summary>
        protected internal override void CommentCommandExecute() {
            CommentControl.GenerateMainDocumentComments(true);
        }
    }
    #endregion #RichEditWithCommentsResizeInlinePictureCommand
}
