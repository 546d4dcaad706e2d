/*
 * Declares what an autocorrect info creator asks of its owner: the document server, plus checks on
 * a candidate info, on trigger characters and on initial text.
 */
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Services.Implementation
{
    public interface IAutoCorrectInfoCreatorOwner
    {
        InnerRichEditDocumentServer DocumentServer { get; }

        bool IsAutoCorrectAllowed(AutoCorrectInfo info);
        bool IsTriggerChar(char ch);
        bool IsValidInitialText(string text);
    }
}
