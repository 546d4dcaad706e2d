/*
 * Declares a view for editing master-detail relations. It is initialized with a presenter,
 * refreshes its data, shows errors, and shows a warning that returns a bool.
 */
using System;
using System.Collections.Generic;
using CYMENEX.DataAccess.Native.Presenting;

namespace CYMENEX.DataAccess.Native.Sql.MasterDetail {
    public interface IMasterDetailView {
        event EventHandler Ok;
        void Initialize(MasterDetailPresenter presenter);
        void RefreshData();
        void ShowError(IEnumerable<Error> errors);
        bool ShowWarning(Warning error);
    }
}
