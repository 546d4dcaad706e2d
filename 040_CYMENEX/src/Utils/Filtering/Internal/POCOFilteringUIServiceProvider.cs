namespace CYMENEX.Utils.Filtering.Internal {
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Reflection.Emit;

	using CYMENEX.Utils.MVVM.Internal;

	/// <summary>
	/// <para>Provides services to the <see cref="FilteringUIControl"/> and <see cref="FilteringUIPopup"/> controls for plain CLR object models.</para>
	/// </summary>
	public class POCOFilteringUIServiceProvider : FilteringUIServiceProvider {
		/// <summary>
		/// <para>Returns the factory that creates filter view models for plain CLR objects.</para>
		/// </summary>
		/// <returns>The view model factory.</returns>
		protected override IViewModelFactory GetViewModelFactory() { return new POCOViewModelFactory(); }
	}

	/// <summary>
	/// <para>Provides Excel-style filtering services for plain CLR object models.</para>
	/// </summary>
	public class POCOExcelFilteringUIServiceProvider : ExcelFilteringUIServiceProvider {
		/// <summary>
		/// <para>Returns the factory that creates filter view models for plain CLR objects.</para>
		/// </summary>
		/// <returns>The view model factory.</returns>
		protected override IViewModelFactory GetViewModelFactory() { return new POCOViewModelFactory(); }
	}

	/// <summary>
	/// <para>Provides data client filtering services for plain CLR object models.</para>
	/// </summary>
	public class POCODataClientFilteringUIServiceProvider : DataClientFilteringUIServiceProvider {
		/// <summary>
		/// <para>Returns the factory that creates filter view models for plain CLR objects.</para>
		/// </summary>
		/// <returns>The view model factory.</returns>
		protected override IViewModelFactory GetViewModelFactory() { return new POCOViewModelFactory(); }
	}

	/// <summary>
	/// All three providers share this factory. Generic arguments are validated before any type is
	/// created.
	/// </summary>
	sealed class POCOViewModelFactory : IViewModelFactory {
		#region UnableToCreateFilterModelException
		/// <summary>
		/// The constructor is private, so Throw is the only way to raise this exception. The
		/// POCOException is kept as the inner exception.
		/// </summary>
		sealed class UnableToCreateFilterModelException : TypeAccessException {
			const string message = "Unable to create a filter model. The class that represents values in a column must be public.";

			UnableToCreateFilterModelException(POCOSource.POCOException inner) : base(message, inner) { }
			public static void Throw(POCOSource.POCOException inner) {
				throw new UnableToCreateFilterModelException(inner);
			}
		}
		#endregion
		public object Create(Type viewModelType, IViewModelBuilder builder) {
			ValidateFilteringModelType(viewModelType);
			return POCOTypesFactory.Create(viewModelType, builder.TypeNameModifier, builder.ForceBindableProperty, builder.BuildBindablePropertyAttributes, true);
		}

		static void ValidateFilteringModelType(Type viewModelType) {
			try {
				// Walks the type arguments depth-first with a stack, so nested ones are checked
				// too. For Foo<List<Bar>> it validates List<Bar> and then Bar. viewModelType
				// itself is not passed to ValidateType, and a non-generic type checks nothing.
				Stack<Type> customGenericTypes = new Stack<Type>(viewModelType.GetGenericArguments());
				while(customGenericTypes.Count > 0) {
					Type customGeneticType = customGenericTypes.Pop();
					POCOSource.ValidateType(customGeneticType, false);
					if(customGeneticType.IsGenericType) {
						Type[] nestedGenericTypes = customGeneticType.GetGenericArguments();
						for(int i = 0; i < nestedGenericTypes.Length; i++) {
							customGenericTypes.Push(nestedGenericTypes[i]);
						}

					}
				}
			} catch(POCOSource.POCOException ex) {
				// Only POCOException is rewrapped with the message about public value classes. Any
				// other exception propagates unchanged.
				UnableToCreateFilterModelException.Throw(ex);
			}
		}
	}

}
