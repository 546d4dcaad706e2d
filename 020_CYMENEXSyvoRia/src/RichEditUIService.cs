/*
 * Declares internal contracts: a parameterless Subscribe/Unsubscribe pair, read-only access to an
 * INavigatableControl, and a two-member enum naming dock panel kinds.
 */
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia {
    #region forVCS
    #region IEFDataSourceGlobalEventSubscriber
    interface IEFDataSourceGlobalEventSubscriber {
        void Subscribe();
        void Unsubscribe();
    }
    #endregion
    #endregion

    #region IGetNavigatableControl
    interface IGetNavigatableControl {
        INavigatableControl Control { get; }
    }
    #endregion

    enum DockPanelDesignType {
        FieldListDockPanel,
        MailMergeParametersDockPanel
    }
}
