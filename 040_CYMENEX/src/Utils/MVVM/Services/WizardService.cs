/*
 * Wizard-style navigation over documents supplied by an adapter factory. Navigate reuses a
 * matching document or creates one, then moves forward to it. GoForward and GoBack move through
 * history only when the base class allows it, and they ignore their parameter.
 */
namespace CYMENEX.Utils.MVVM.Services {
	using CYMENEX.Utils;
	using System;

	public class WizardService: NavigationServiceBase {
		protected WizardService(Func<IDocumentAdapter> factoryMethod): base(factoryMethod) { }
		/// <summary>
		/// factory.Create is called each time the base class asks for a new adapter.
		/// </summary>
		public static WizardService Create(IDocumentAdapterFactory factory) {
			return Create(() => factory.Create());
		}
		public static WizardService Create(Func<IDocumentAdapter> factoryMethod) {
			IMVVMServiceTypesResolver resolver = MVVMTypesResolver.Instance as IMVVMServiceTypesResolver;
			return DynamicServiceSource.Create<WizardService, Func<IDocumentAdapter>>(new Type[] { resolver.GetIWizardServiceType(), resolver.GetIDocumentOwnerType() }, factoryMethod);
		}
		public void GoForward(object parameter) {
			if(CanGoForwardBase)
				NavigateCore(NavigationServiceBase.NavigateMode.Forward, null, true, null);
		}
		public void GoBack(object parameter) {
			if(CanGoBackBase)
				NavigateCore(NavigationServiceBase.NavigateMode.Back, null, true, null);
		}
		public void Navigate(string viewType, object viewModel, object parameter, object parentViewModel) {
			// A created document that is not a DocumentManagerService.Document becomes null
			// through the as cast.
			DocumentManagerService.Document document = this.FindDocument(viewType, viewModel, parameter) ?? this.CreateDocument(viewType, viewModel, parameter, parentViewModel) as DocumentManagerService.Document;
			NavigateCore(NavigationServiceBase.NavigateMode.Forward, document, true, null);
		}
		/// <summary>
		/// Left empty, so changes in forward or back availability trigger nothing here.
		/// </summary>
		protected override void OnCanGoForwardChanged(object sender, EventArgs e) { }
		protected override void OnCanGoBackChanged(object sender, EventArgs e) { }
	}
}
