using System;
namespace CYMENEX.Utils.MVVM {
	/// <summary>
	/// Represents arguments of the <see cref="MVVMContext.ViewModelReleasing"/> event.
	/// </summary>
	public class ViewModelReleaseEventArgs : EventArgs {
		/// <summary>
		/// Initializes a new <see cref="ViewModelReleaseEventArgs"/> class.
		/// </summary>
		/// <param name="viewModel">An object that represents a ViewModel.</param>
		public ViewModelReleaseEventArgs(object viewModel) {
			// Fixed at construction; handlers can read it but not replace it.
			ViewModel = viewModel;
		}
		/// <summary>
		/// Gets an object that represents a released ViewModel.
		/// </summary>
		public object ViewModel { get; private set; }
	}
}
