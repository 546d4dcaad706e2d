/*
 * Connects a preview panel adapter to a PreviewPanelViewModel, with the adapter also acting as the
 * view model's preview-handler factory. When the view model reports a loaded preview, the
 * adapter's surface is set to that state, and only an available preview is shown on the surface by
 * the current handler.
 */
using CYMENEX.Dialogs.Core.Preview;
using CYMENEX.Dialogs.Core.SystemLayer;
using CYMENEX.Dialogs.Core.ViewModel;
using CYMENEX.Dialogs.Core.WindowsSystem;

namespace CYMENEX.Dialogs.Core.Controllers
{
	public class PreviewPanelViewController : BaseViewModelController<PreviewPanelViewModel, IPreviewPanelAdapter>
	{

		public PreviewPanelViewController(IPreviewPanelAdapter adapter)
			: base(adapter)
		{
			// ViewModel is already usable here, after the base constructor, and the adapter is
			// handed to it as the source of preview handlers.
			ViewModel.PreviewHandlerFactory = adapter;
		}

		#region BaseViewModelController overriden methods

		protected override void SubscribeViewModelEvents()
		{
			base.SubscribeViewModelEvents();

			ViewModel.PreviewLoaded += ViewModel_PreviewLoaded;
		}

		protected override void UnsubscribeViewModelEvents()
		{
			ViewModel.PreviewLoaded -= ViewModel_PreviewLoaded;
			base.UnsubscribeViewModelEvents();
		}

		protected override void SubscribeAdapterEvents()
		{
			base.SubscribeAdapterEvents();
		}

		protected override void UnsubscribeAdapterEvents()
		{
			base.UnsubscribeAdapterEvents();
		}

		private void ViewModel_PreviewLoaded(object sender, Preview.PreviewState previewState)
		{
			// The surface state is set for every outcome; Show runs only for PreviewAvailable and
			// is skipped when no current handler exists.
			Adapter.Surface.SetState(previewState);

			if (previewState == Preview.PreviewState.PreviewAvailable)
			{
				ViewModel.CurrentPreviewHandler?.Show(Adapter.Surface);
			}
		}

		#endregion

		#region IDispose

		protected override void DisposeManagedResources()
		{
			base.DisposeManagedResources();
		}

		#endregion

		protected override PreviewPanelViewModel CreateViewModelCore()
		{
			return new PreviewPanelViewModel();
		}

		protected override void InitAfterUpdateViewModel()
		{
		}

		protected override void UnInitAfterUpdateViewModel()
		{
		}
	}
}
