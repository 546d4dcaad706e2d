/*
 * Shared string entry contract: content, run count, plain-text flag, integrity check and cloning
 * into another DocumentModel.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
    #region ISharedStringItem
    public interface ISharedStringItem {
        string Content { get; set; }
        int RunsCount { get; }
        void CheckIntegrity();
        ISharedStringItem CloneTo(DocumentModel targetModel);
        bool IsPlainText { get; }
    }

    #endregion
}
