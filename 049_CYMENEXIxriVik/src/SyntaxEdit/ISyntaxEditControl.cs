/*
 * Defines the contracts for a syntax-highlighting editor. ISyntaxEditControl joins a rich edit
 * control with batch updates and command handling, adding a replaceable syntax helper and a
 * read-only color set. ISyntaxHelper, also a content change notification and syntax check service,
 * exposes parsed tokens, picks a text color for a position starting from a token index, draws
 * matching bracket highlights and marks errors. ISyntaxColors lists colors per element.
 */
namespace CYMENEX.IxriVik.SyntaxEdit {
	#region Using Directives

	using CYMENEX.Utils.Commands;
	using CYMENEX.IxriVik.Commands;
	using CYMENEX.Data.Utils;
	using CYMENEX.IxriVik.Services;
	using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils;
    using System.Drawing;

    #endregion
    public interface ISyntaxEditControl : IRichEditControl, IBatchUpdateable, ICommandAwareControl<RichEditCommandId> {
		#region Properties

		ISyntaxHelper SyntaxHelper { get; set; }
		ISyntaxColors SyntaxColors { get; }

		#endregion
	}
    public interface ISyntaxHelper : IContentChangedNotificationService, ISyntaxCheckService {
        CYMENEX.CodeParser.ITokenCollection Tokens { get; }
        Color GetTextColor(int position, int startTokenIndex);
        void DrawHighlightMatchingBrackets(GraphicsCache cache);
        void MarkErrors(System.Collections.Generic.IList<ISyntaxError> errors);
    }

}
namespace CYMENEX.IxriVik.SyntaxEdit {
	#region Using Directives

	using System.Drawing;

	#endregion

	public interface ISyntaxColors {
		#region Properties
		Color BackgroundColor { get; }
		Color ControlColor { get; }
		Color CommentColor { get; }
		Color KeywordColor { get; }
		Color ErrorColor { get; }
		Color TextColor { get; }
		Color XmlCommentColor { get; }
		Color StringColor { get; }
		Color LineNumbersColor { get; }
		Color LineColor { get; }
		Color BracketHighlightColor { get; }
		#endregion
	}
}
