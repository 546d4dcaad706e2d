/*
 * COM-visible command factory that adds, to the inherited id-only CreateCommand, an overload that
 * builds a command for a given control.
 */
using System.Runtime.InteropServices; 
using CYMENEX.IxriVik.Commands;
namespace CYMENEX.IxriVik.Services {
    #region IRichEditAndReviewingPaneCommandFactoryService
    [ComVisible(true)]
    public interface IRichEditAndReviewingPaneCommandFactoryService : IRichEditCommandFactoryService {
        RichEditCommand CreateCommand(RichEditCommandId commandId, IRichEditControl control);
    }
    #endregion
}
