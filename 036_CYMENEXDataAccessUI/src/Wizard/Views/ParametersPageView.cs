/*
 * Two wizard page views for editing parameter lists, one for object constructor parameters and one
 * for object member parameters, both built on ParametersPageViewBase. Each constructor wires the
 * page's Add, Remove and Preview buttons to the shared parameters grid, and keeps the Remove
 * button enabled only while the grid reports that removal is possible. The two classes differ only
 * in their localized header text and in which view interface their Initialize serves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.DataAccess;
using CYMENEX.DataAccess.UI.Native.ParametersGrid;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.DataAccess.Wizard.ViewModels;
using CYMENEX.DataAccess.Wizard.Views;
using CYMENEX.Utils;

namespace CYMENEX.DataAccess.UI.Wizard.Views
{
    public class ObjectConstructorParametersPageView : ParametersPageViewBase,
        IObjectConstructorParametersPageView
    {
        /// <summary>
        /// Passes null for both services, so only the default repository items provider is
        /// supplied.
        /// </summary>
        private ObjectConstructorParametersPageView() : this(null, null, DefaultRepositoryItemsProvider.Instance)
        {
        }

        public ObjectConstructorParametersPageView(IServiceProvider propertyGridServices,
            IParameterService parameterService, IRepositoryItemsProvider repositoryItemsProvider) : base(
            propertyGridServices, parameterService, repositoryItemsProvider)
        {
            buttonAdd.Click += (_, __) => parametersGrid.ClickAdd();
            buttonRemove.Click += (_, __) => parametersGrid.ClickRemove();
            // The grid raises this event with the new enabled state, and the button copies
            // NewValue, so its state is never computed here.
            parametersGrid.RemoveButtonEnabledChanged +=
                (_, args) => buttonRemove.Enabled = args.NewValue;
            buttonPreview.Click += (_, __) => parametersGrid.ShowPreview();
        }

        public override string HeaderDescription =>
            Localization.DataAccessUILocalizer.GetString(Localization.DataAccessUIStringId.ObjectConstructorParameters);

        /// <summary>
        /// Explicit interface member, reachable only through the interface; it forwards the
        /// parameters to the base Initialize.
        /// </summary>
        void IObjectConstructorParametersPageView.Initialize(IEnumerable<IParameter> parameters) => Initialize(parameters);
    }

    [ToolboxItem(false)]
    public class ObjectMemberParametersPageView : ParametersPageViewBase, IObjectMemberParametersPageView
    {
        /// <summary>
        /// Same null services and default provider as the constructor-parameters page.
        /// </summary>
        private ObjectMemberParametersPageView() : this(null, null, DefaultRepositoryItemsProvider.Instance)
        {
        }

        public ObjectMemberParametersPageView(IServiceProvider propertyGridServices,
            IParameterService parameterService, IRepositoryItemsProvider repositoryItemsProvider) : base(
            propertyGridServices, parameterService, repositoryItemsProvider)
        {
            buttonAdd.Click += (_, __) => parametersGrid.ClickAdd();
            buttonRemove.Click += (_, __) => parametersGrid.ClickRemove();
            parametersGrid.RemoveButtonEnabledChanged +=
                (_, args) => buttonRemove.Enabled = args.NewValue;
            buttonPreview.Click += (_, __) => parametersGrid.ShowPreview();
        }

        public override string HeaderDescription =>
            Localization.DataAccessUILocalizer.GetString(Localization.DataAccessUIStringId.ObjectMemberParameters);

        /// <summary>
        /// Forwards to the same base Initialize as the constructor-parameters page does.
        /// </summary>
        void IObjectMemberParametersPageView.Initialize(IEnumerable<IParameter> parameters) =>
            Initialize(parameters);
    }
}
