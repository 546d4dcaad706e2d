/*
 * Resolves a document variable for a calculation event through the target model's variable
 * collection, and passes the event's formatting flags in and back out through an
 * AdditionalCalculateArguments object. If the result converts to an internal document server and
 * the sender is a DocumentModel, the sender's mail-merge KeepLastParagraph option is copied from
 * that server's model.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.API.Native.Implementation;

namespace CYMENEX.IxriVik.Model
{
    public class CalculateDocumentVariableEventRouter
    {
        readonly DocumentModel targetModel;

        public CalculateDocumentVariableEventRouter(DocumentModel targetModel)
        {
            Guard.ArgumentNotNull(targetModel, "targetModel");
            this.targetModel = targetModel;
        }

        public void OnCalculateDocumentVariable(object sender, CalculateDocumentVariableEventArgs e)
        {
            // The flags are copied in before GetVariableValue so the calculation can read them,
            // and written back to the event afterwards so any change it makes reaches the caller.
            DocumentVariableCollection.AdditionalCalculateArguments additionalArguments = new DocumentVariableCollection.AdditionalCalculateArguments(e.Field);
            additionalArguments.PreserveInsertedContentFormatting = e.PreserveInsertedContentFormatting;
            additionalArguments.KeepLastParagraph = e.KeepLastParagraph;
            e.Value = targetModel.Variables.GetVariableValue(e.VariableName, e.Arguments, additionalArguments, e.UnhandledValue);
            InternalRichEditDocumentServer documentServer = InternalRichEditDocumentServer.TryConvertInternalRichEditDocumentServer(e.Value);
            DocumentModel sourceModel = sender as DocumentModel;
            if (documentServer != null && sourceModel != null)
                sourceModel.MailMergeOptions.KeepLastParagraph = documentServer.DocumentModel.MailMergeOptions.KeepLastParagraph;
            e.PreserveInsertedContentFormatting = additionalArguments.PreserveInsertedContentFormatting;
            e.KeepLastParagraph = additionalArguments.KeepLastParagraph;
            // Handled is set whatever value was produced.
            e.Handled = true;
        }
    }
}
