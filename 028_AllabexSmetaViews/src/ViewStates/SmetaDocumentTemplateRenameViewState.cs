/*
 * Extends the template rename view state, passing templateName and disableButton straight to its
 * base, and adds GroupLink, GroupCode and GroupName strings that stay null until assigned.
 */
namespace Allabex.Smeta.Views.ViewStates
{
    using Budget.Views.ViewStates;

    public class SmetaDocumentTemplateRenameViewState : DocumentTemplateRenameViewState
    {
        public SmetaDocumentTemplateRenameViewState(string templateName, bool disableButton)
            : base(templateName, disableButton)
        {
        }

        public string GroupLink { get; set; }

        public string GroupCode { get; set; }

        public string GroupName { get; set; }
    }
}
