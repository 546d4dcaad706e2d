/*
 * View contract that extends the document list view with a LoadList event carrying
 * LoadListRestEventArgs, and two parameterless methods that the presenter or other callers invoke
 * on the view.
 */
using Allabex.Core.Data;
using Allabex.Core.DomainObjects;
using Allabex.Core.Logging;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Controls.Buttons;
using Allabex.Core.Views.Controls.Forms;
using Allabex.Core.Views.Controls.Grids;
using Allabex.Core.Views.Controls.Panels;
using Allabex.Core.Views.Data;
using Allabex.Core.Views.Presenters;
using Allabex.Core.Views.Service;
using Allabex.Core.Views.Services.WaitCursor;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Common.Presenters;
using Allabex.Meta.Views.Controls.Buttons;
using Allabex.Meta.Views.Data;
using Allabex.Meta.Views.Descriptors;
using Allabex.Meta.Views.Detail.Helpers;
using Allabex.Meta.Views.Objects;
using Allabex.Meta.Views.Presenters;
using Allabex.Meta.Views.Services;
using Allabex.Smeta.Common;
using Allabex.Smeta.DomainObjects.EventArgs;
using Allabex.Smeta.DomainObjects.Services;
using Allabex.Smeta.Services;
using Allabex.Smeta.Views.Descriptors;
using Allabex.Smeta.Views.Services;
using Allabex.Meta.Views.UI;
using Allabex.Meta.Views.UI.Abstract;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Meta.Views.Events;
using Allabex.Core.Views.Controls.Common;
using Allabex.Core.Utils.Extensions;
using Allabex.Core.Utils;
using Allabex.Budget.Views.UI.Abstract;
using Allabex.Budget.Views.Services;
using Allabex.Core.Logging.Base;
using Allabex.Core.Views.Service.Excel;
using Allabex.Core.Views.Events.Excel.ExportToFile;
using Allabex.Core.Views.Objects;
using Allabex.Meta.Views.QueueTasks;
using Allabex.Core.Data.Builders;
using Allabex.Core.DomainObjects.Builders;
using Allabex.Smeta.DomainObjects.Outcomes;
using Allabex.Core.Views.Events.ToolbarThinHost;
#pragma warning disable 1591

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Everything except the members below comes from IDocumentListView.
    /// </summary>
    public interface ISmetaDocListControlsView : IDocumentListView  
    {
        /// <summary>
        /// Handlers receive the view as sender and a LoadListRestEventArgs instance.
        /// </summary>
        event ViewEventHandler<ISmetaDocListControlsView, LoadListRestEventArgs> LoadList;

        /// <summary>
        /// Takes no arguments, so the view must already hold whatever state a rest-list request
        /// needs.
        /// </summary>
        void FireLoadListRest();

        /// <summary>
        /// Also parameterless, like FireLoadListRest; the two differ only in which request they
        /// name.
        /// </summary>
        void FireLoadListProvByJo();
    }
}
