/*
 * Defines a command that reuses the bookmark-form behaviour of ShowBookmarkFormCommand and
 * overrides only its caption, description and command identifier.
 */
#region Using Directives

using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;

#endregion

namespace CYMENEX.IxriVik.Commands {
	#region CreateBookmarkContextMenuItemCommand
	/// <summary>
	/// Adds no logic of its own, so running it behaves like the inherited form command; only the
	/// three identifiers below differ.
	/// </summary>
	public class CreateBookmarkContextMenuItemCommand : ShowBookmarkFormCommand {
		public CreateBookmarkContextMenuItemCommand(IRichEditControl control)
			: base(control) {
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_Bookmark; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_BookmarkDescription; } }
		public override RichEditCommandId Id { get { return RichEditCommandId.CreateBookmark; } }
	}
	#endregion

}
