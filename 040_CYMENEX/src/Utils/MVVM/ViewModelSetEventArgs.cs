using System;
namespace CYMENEX.Utils.MVVM {
	/// <summary>
	/// Represents arguments of the <see cref="MVVMContext.ViewModelSet"/> event.
	/// </summary>
	public class ViewModelSetEventArgs : EventArgs {
		/// <summary>
		/// Initializes a new <see cref="ViewModelSetEventArgs"/> class.
		/// </summary>
		/// <param name="viewModel">An object that represents an established ViewModel.</param>
		public ViewModelSetEventArgs(object viewModel) {
			// Fixed at construction; handlers can read it but not replace it.
			ViewModel = viewModel;
		}
		/// <summary>
		/// Gets an object that represents the established ViewModel.
		/// </summary>
		public object ViewModel { get; private set; }
	}
}
