/*
 * Dialog that links its preview, add and remove buttons to an embedded parameters grid; Initialize
 * must run before the grid and the buttons react.
 */
namespace CYMENEX.DataAccess.UI.Native.EntityFramework
{
	using CYMENEX.DataAccess.Native.ParametersGrid;
	using CYMENEX.DataAccess.UI.Native.ParametersGrid;
	using CYMENEX.LookAndFeel;
	using System;
	using System.ComponentModel.Design;

	public class EFParametersForm : ParametersGridFormBase
	{
		public EFParametersForm(
			UserLookAndFeel lookAndFeel,
			CYMENEX.DataAccess.Wizard.Services.IParameterService parameterService,
			Wizard.Services.IRepositoryItemsProvider repositoryItemsProvider)
			: base(lookAndFeel, parameterService, repositoryItemsProvider)
		{
		}
		private EFParametersForm()
			: base(DataAccess.UI.Wizard.Services.DefaultRepositoryItemsProvider.Instance)
		{
		}

		public void Initialize(
			ParametersGridViewModel viewModel,
			IServiceProvider propertyGridServices,
			Wizard.Services.IRepositoryItemsProvider repositoryItemsProvider,
			bool legacyExpressionEditor)
		{
			// The grid gets the service this form was built with.
			parametersGrid.Initialize(viewModel, propertyGridServices, this.ParameterService, legacyExpressionEditor);

			// Without preview support the button is hidden and no click handler is attached.
			if (!viewModel.IsPreviewAvailable)
				this.HidePreview();
			else
				btnPreview.Click += (_, __) => parametersGrid.ShowPreview();

			// Fixed parameter sets hide add and remove, so those handlers are attached only when
			// the list is editable.
			if (viewModel.IsFixedParameters)
				this.HideAddRemove();
			else
			{
				btnAdd.Click += (_, __) => parametersGrid.ClickAdd();
				btnRemove.Click += (_, __) => parametersGrid.ClickRemove();
			}

			// Each call to Initialize attaches its handlers again.
			parametersGrid.RemoveButtonEnabledChanged += (_, args) => btnRemove.Enabled = args.NewValue;
		}
	}
}
