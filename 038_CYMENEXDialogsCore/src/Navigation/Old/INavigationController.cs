/*
 * Folder navigation in the old layer: set or type a path; go back, forward or up with Can checks;
 * roll back; search. It keeps typed paths and recent locations, and reports changes of folder and
 * of search text through events.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.Items.Old;

namespace CYMENEX.Dialogs.Core.Navigation.Old
{
    internal interface INavigationController
    {
        void SetCurrentPath(string path);

        IShellObjectFolder CurrentFolder { get; set; }

        event EventHandler CurrentFolderChanged;

        /// <summary>
        /// Returns a bool; ShowWrongPathMessageBox is set alongside it.
        /// </summary>
        bool TryNavigateByPath(string path);

        bool ShowWrongPathMessageBox { get; set; }

        bool CanForward { get; }

        bool CanBackward { get; }

        bool CanUp { get; }

        void Forward();

        void Backward();

        void Up();

        void Rollback();

        string[] TypedPaths { get; }

        IEnumerable<RecentLocationInfo> RecentLocations { get; }

        /// <summary>
        /// RecentLocationsCount and CurrentInfo sit next to this setter.
        /// </summary>
        void SetRecentLocationInfo(RecentLocationInfo info);

        int RecentLocationsCount { get; }

        RecentLocationInfo CurrentInfo { get; }

        void Search(string text);

        event EventHandler<SearchTextChangeEventArgs> SearchTextChanged;
    }
}
