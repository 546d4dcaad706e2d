#pragma warning disable 1591

namespace CYMENEX.IxriVik.Services.Implementation {
    using CYMENEX.IxriVik.Commands;

    /// <summary>
    /// Creates the requested <see cref="RichEditCommand"/>.
    /// </summary>
    /// <param name="commentControl">The comment control instance for which the command will work.</param>
    /// <param name="richEdit">The rich edit control instance for which the command will work.</param>
    /// <param name="commandId">The <see cref="RichEditCommandId"/> command identifier.</param>
    /// <param name="service">The <see cref="IRichEditAndReviewingPaneCommandFactoryService"/>'s implementation instance.</param>
    /// <returns>The created command.</returns>
    public delegate RichEditCommand RichEditWithCommentCommandFactory(
            InnerCommentControl commentControl,
            RichEditControl richEdit,
            RichEditCommandId commandId,
            IRichEditAndReviewingPaneCommandFactoryService service);
}

#pragma warning restore 1591
