/*
 * View contract that joins two document edit contracts and adds one event for opening the real
 * document.
 */
using System;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.SqlAdmin;
using Allabex.Core.ExchangeIO;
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
using Allabex.Core.Views.Services.WaitCursor;
using Allabex.Core.Views.UI;
using Allabex.Meta.DomainModels;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Common.Adapters;
using Allabex.Meta.Views.Controls.Buttons;
using Allabex.Meta.Views.Controls.Forms;
using Allabex.Meta.Views.Descriptors;
using Allabex.Meta.Views.Library;
using Allabex.Meta.Views.Objects;
using Allabex.Meta.Views.Services;
using Allabex.Meta.Views.UI.Abstract;
using Allabex.Smeta.Common;
using Allabex.Smeta.Controls.User.UI;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Smeta.DomainObjects.EventArgs;
using Allabex.Smeta.DomainObjects.Items;
using Allabex.Smeta.DomainObjects.Outcomes;
using Allabex.Smeta.DomainObjects.Services;
using Allabex.Smeta.Services;
using Allabex.Smeta.Views.Descriptors;
using Allabex.Smeta.Views.Services;
using Allabex.Smeta.Views.UI.Abstract;
using Allabex.Smeta.Common.Services;
using Allabex.Core.Utils.Extensions;

#pragma warning disable 1591

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Combines IDocumentEditView and IDocumentEditViewSimple, so an implementation must provide
    /// both sets of members.
    /// </summary>
    public interface INewDictionaryView : IDocumentEditView, IDocumentEditViewSimple
    {
        /// <summary>
        /// Raised with plain EventArgs, so the handler gets no data beyond the sender view and must
        /// read any document details from it.
        /// </summary>
        event ViewEventHandler<INewDictionaryView, EventArgs> OpenRealDocument;
    }
}
