using System;
namespace CYMENEX.Utils.MVVM {
	/// <summary>
	/// Represents arguments of the <see cref="IViewModelSource.ViewModelCreating"/> event.
	/// </summary>
	public class ViewModelCreateEventArgs : EventArgs {
		/// <summary>
		/// Lazy with the default mode, so the runtime type is computed once even under concurrent
		/// reads.
		/// </summary>
		readonly Lazy<Type> runtimeTypeCore;
		/// <summary>
		/// Initializes a new <see cref="ViewModelCreateEventArgs"/> class.
		/// </summary>
		/// <param name="viewModelSource">An <see cref="IViewModelSource"/> object that raised the event.</param>
		/// <param name="viewModelType">A <see cref="Type"/> object that represents a ViewModel type.</param>
		/// <param name="constryctorParameters">A set of parameters that are used when a ViewModel is created.</param>
		/// <param name="parentViewModel">An object that represents a parent ViewModel.</param>
		public ViewModelCreateEventArgs(IViewModelSource viewModelSource, Type viewModelType, object[] constryctorParameters, object parentViewModel) {
			ViewModelSource = viewModelSource;
			ViewModelType = viewModelType;
			// The array is stored by reference, so changes made through either reference show up
			// in the other.
			ConstructorParameters = constryctorParameters;
			ParentViewModel = parentViewModel;
			// Deferred so that CreateType runs only when RuntimeViewModelType is first read.
			runtimeTypeCore = new Lazy<Type>(CreateRuntimeType);
		}
		/// <summary>
		/// Gets an <see cref="IViewModelSource"/> object that raised the event.
		/// </summary>
		public IViewModelSource ViewModelSource { get; private set; }
		/// <summary>
		/// Gets the compile-time specified type of a created ViewModel.
		/// </summary>
		public Type ViewModelType { get; private set; }
		/// <summary>
		/// Gets a set of parameters that are used when a ViewModel is created.
		/// </summary>
		public object[] ConstructorParameters { get; private set; }
		/// <summary>
		/// Gets an object that represents a parent ViewModel.
		/// </summary>
		public object ParentViewModel { get; private set; }
		/// <summary>
		/// Gets the runtime type of a created ViewModel.
		/// </summary>
		public Type RuntimeViewModelType { get { return runtimeTypeCore.Value; } }
		Type CreateRuntimeType() {
			// With no source or no type, the runtime type stays null rather than throwing.
			if (ViewModelSource == null || ViewModelType == null)
				return null;
			return ViewModelSource.CreateType(ViewModelType);
		}
		/// <summary>
		/// Gets and sets an object that represents a created ViewModel.
		/// </summary>
		public object ViewModel { get; set; }
	}
}
