/*
 * View contract for a document list with linked grids. The view raises events with
 * GridDocListViewEventArgs to request postings, history details and their fields, printing and
 * updates of operation rests. The presenter drives it back by binding grids to a document link,
 * finishing the operation state update and accepting data changes.
 */
using System;
using Allabex.Budget.Views.Services;
using Allabex.Core.Data;
using Allabex.Core.DomainObjects;
using Allabex.Core.Logging;
using Allabex.Core.Utils;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Controls.Buttons;
using Allabex.Core.Views.Controls.Forms;
using Allabex.Core.Views.Controls.Grids;
using Allabex.Core.Views.Controls.Panels;
using Allabex.Core.Views.Data;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.Presenters;
using Allabex.Core.Views.Service;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views.Descriptors;
using Allabex.Meta.Views.Library;
using Allabex.Meta.Views.Objects;
using Allabex.Meta.Views.Services;
using Allabex.Smeta.Common;
using Allabex.Smeta.Common.Services;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Smeta.Views.Descriptors;
using Allabex.Smeta.Views.Events;
using Allabex.Meta.Views.UI.Abstract;
using Allabex.Core.Views.Controls.Common;
using Allabex.Budget.Views.UI.Abstract;
using Allabex.Core.Utils.Extensions;
using Allabex.Meta.Views.Services.UserSettings;

#pragma warning disable 1591

namespace Allabex.Smeta.Views.UI
{
    public interface IGridDocListView : IView
    {
        event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> LoadProv;

        event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> LoadHistoryDetails;

        event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> PrintList;

        event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> UpdateOperRests;

        /// <summary>
        /// The only event with plain EventArgs, so handlers get no data beyond the sender view.
        /// </summary>
        event ViewEventHandler<IGridDocListView, EventArgs> DocumentChanged;

        event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> LoadHistoryDetailsFields;

        /// <summary>
        /// linkDoc is the integer link of the document whose grids are bound; BindingGridsHist
        /// takes the same link for the history grids.
        /// </summary>
        void BindingGrids(int linkDoc);

        void BindingGridsHist(int linkDoc);

        void FinishUpdateOperState();

        void AcceptDataChanges();

        /// <summary>
        /// Takes a document link together with an operation code string.
        /// </summary>
        void LoadHistoryDetailsField(int linkDoc, string hozCode);
    }
}
