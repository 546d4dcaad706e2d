/*
 * View contract with five change events and five parameterless methods whose names mirror them,
 * covering operation, correspondent posting, finance source, selected posting and KBK. All events
 * share LoadFinSourceEventArgs, so a handler tells them apart only by which event it subscribed
 * to.
 */
using Allabex.Budget.Views.Service;
using Allabex.Core.Data;
using Allabex.Core.DomainObjects.SqlAdmin;
using Allabex.Core.Logging;
using Allabex.Core.Tree;
using Allabex.Core.Utils;
using Allabex.Core.Utils.Extensions;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Controls.Buttons;
using Allabex.Core.Views.Controls.Common;
using Allabex.Core.Views.Controls.Grids;
using Allabex.Core.Views.Controls.Panels;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.Service;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views.Controls.Forms;
using Allabex.Meta.Views.DictHolders;
using Allabex.Meta.Views.Events;
using Allabex.Meta.Views.Objects;
using Allabex.Meta.Views.Services;
using Allabex.Meta.Views.UI.Abstract;
using Allabex.Smeta.Controls;
using Allabex.Smeta.Controls.User.UI;
using Allabex.Smeta.DomainObjects;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Smeta.DomainObjects.Items;
using Allabex.Smeta.DomainObjects.Outcomes;
using Allabex.Smeta.Services;
using Allabex.Smeta.Views.Descriptors;
using Allabex.Smeta.Views.Events;
using Allabex.Smeta.Views.Services;
using Allabex.Smeta.Views.UI.Abstract;
using Allabex.Smeta.Views.UI.Infrastructure;
using Allabex.Smeta.DomainObjects.Services;
using Allabex.Smeta.Common.DomainModels.Handbooks;

#pragma warning disable 1591

namespace Allabex.Smeta.Views.UI
{
    public interface ISelectDictHOView : IView
    {
        /// <summary>
        /// Shares its argument type with the four events below.
        /// </summary>
        event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> OnChangeCorrProv;

        event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> ChangeSelectHozOperation;

        event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> OnChangeFinSource;

        event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> OnChangeSelectProv;

        event ViewEventHandler<ISelectDictHOView, LoadFinSourceEventArgs> OnChangeKBK;

        /// <summary>
        /// Like the other four methods, it takes no arguments, so anything it needs must already be
        /// held by the view.
        /// </summary>
        void ChangeHozOperation();

        void ChangeCorrProv();

        void ChangeFinSource();

        void ChangeSelectProv();

        void ChangeKBK();
    }
}
