/*
 * Declares the list view for smeta documents. It adds to the document list view: a filtered data
 * source, node loading, row activation by link, search results and freeze/unfreeze calls. Its
 * events pass row activation, dictionary calls, sub-dictionary loads, operation toggling and
 * parent closing to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Allabex.Core.Views.Events;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Objects;

namespace Allabex.Smeta.Views.UI
{
    public interface ISmetaDocumentListView : IDocumentListView
    {
        /// <summary>
        /// Takes the filter text, a server-filter flag and parent group links as a map from int
        /// keys to lists of strings.
        /// </summary>
        void SetFilterDataSource(string filter, bool useServerFilter, bool subdiv,
            Dictionary<int, List<string>> parentGroupLinks,
            int nodeType, string rightLink, bool isSelecting);

        event ViewEventHandler<ISmetaDocumentListView, ActivateRightRowEventArgs> ActivateRowEH;
        event ViewEventHandler<ISmetaDocumentListView, DictionaryArguments> DictionaryCallEvent;
        event ViewEventHandler<ISmetaDocumentListView, LoadSubEventArgs> LoadSubDict;
        event ViewEventHandler<ISmetaDocumentListView, EventArgs> ToggleOperation;
        event ViewEventHandler<ISmetaDocumentListView, EventArgs> SubDictLoaded;
        event ViewEventHandler<ISmetaDocumentListView, ActivateRightRowEventArgs> CloseParentView;

        void Loaded(string link, int nodeType, bool subDiv,
            bool refreshToolbar, string rightLink, bool isSelecting);

        void ToggleOperationEdit();
        void SetFilterStatusBar();

        void ActivateRowByLink(string link, bool isSelecting);

        void SearchCompleted(DataTable dataTable, string searchText);
        void SetNodeNonLoaded(int nodeType, string link);

        bool AllDepButtonActive();

        void FreezeView();
        void UnFreezeView();
        /// <summary>
        /// Returns an untyped object array, so callers must rely on the implementation for its
        /// layout.
        /// </summary>
        object[] ShowCopyOs();
    }
}
