/*
 * Converts a bound value and can then validate it, recording each failure per property name in an
 * error dictionary. A change notification is raised whenever that property's stored error changes.
 * Conversion first offers the value to a Convert event handler, then to a supplied delegate, and
 * falls back to the input itself. The error store and the event handlers come from the owner when
 * it implements the provider interfaces, and from this instance otherwise. Subclasses supply the
 * handlers, the property names, the event target and whether validation runs.
 */
namespace CYMENEX.Utils.MVVM
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	public abstract class BindingBehaviorBase: IBindingBehavior, IBindingConvertBehavior, IBindingErrorsProvider, IBindingEventsProvider
	{
		/// <summary>
		/// Nested store that exposes the same dictionary as a read-only view, as the mutable map
		/// used during conversion, and as IDataErrorInfo.
		/// </summary>
		readonly IBindingErrors errors = new BindingErrors();

		protected readonly object owner;

		protected BindingBehaviorBase(object owner)
		{
			this.owner = owner;
			// With Default, ShouldThrow treats ThrowOnError like False, so failures are swallowed
			// unless an Error handler asks otherwise.
			ThrowOnError = DefaultBoolean.Default;
		}

		#region IBindingBehavior implementation

		bool IBindingBehavior.HasErrors
		{
			get { return errors.Count > 0; }
		}

		IBindingErrors IBindingBehavior.Errors
		{
			get { return errors; }
		}

		[DefaultValue(DefaultBoolean.Default)]
		public virtual DefaultBoolean ThrowOnError { get; set; }

		protected virtual bool ShouldThrow(bool? defaultThrow)
		{
			// An Error handler's answer wins. When no handler ran (null), only ThrowOnError ==
			// True rethrows, so Default and False both swallow the failure.
			return defaultThrow ?? ThrowOnError == DefaultBoolean.True;
		}

		protected abstract object GetTarget();

		#endregion

		#region IBindingConvertBehavior implementation

		bool IBindingConvertBehavior.TryConvert<TValue>(object value, Func<object, TValue> convert, out TValue result, Type valueType)
		{
			var errorProvider = owner as IBindingErrorsProvider ?? this;
			var propertyName = GetPropertyName();
			var errors = errorProvider.GetErrors();
			Exception oldError = null;
			Exception newError = null;

			// The old entry is removed before conversion so a success leaves no stale error.
			// oldError is kept so the finally block can tell whether anything changed.
			if (!String.IsNullOrEmpty(propertyName) && errors.TryGetValue(propertyName, out oldError))
				errors.Remove(propertyName);

			try
			{
				if (RaiseConvert(value, out result, valueType))
					return RaiseValidating(propertyName, result, valueType, errors, out newError);

				// When convert is null, result keeps the fallback set by RaiseConvert: the input
				// itself if it is already a TValue, otherwise default.
				if (convert != null)
					result = convert(value);

				return RaiseValidating(propertyName, result, valueType, errors, out newError);
			}
			catch (Exception e)
			{
				newError = e;

				if (!String.IsNullOrEmpty(propertyName))
					errors.Add(propertyName, e);

				if (ShouldThrow(RaiseError(e)))
					throw;

				// The caller still gets a usable value. For example, a boxed 5 with TValue int
				// returns 5, while "5" returns 0.
				result = GetDefault<TValue>(value);

				return false;
			}
			finally
			{
				// The comparison is by reference. With no old error and success, both are null and
				// nothing is raised. Any new exception or validation error differs from the old
				// one, so the event fires.
				if (!ReferenceEquals(oldError, newError))
					errorProvider.RaiseErrorChanged(propertyName);
			}
		}

		static TValue GetDefault<TValue>(object value)
		{
			return (value is TValue) ? (TValue)value : default(TValue);
		}

		#endregion

		#region IBindingEventsProvider implementation

		object IBindingEventsProvider.GetEventTarget()
		{
			return GetTarget();
		}

		BindingConvertEventHandler IBindingEventsProvider.GetConvertHandler()
		{
			return GetConvertHandler();
		}

		BindingValidatingEventHandler IBindingEventsProvider.GetValidatingHandler()
		{
			return GetValidatingHandler();
		}

		BindingErrorEventHandler IBindingEventsProvider.GetErrorHandler()
		{
			return GetErrorHandler();
		}

		#endregion

		protected virtual string GetPropertyName()
		{
			// An empty name still raises the events, but no error is stored in the dictionary.
			return string.Empty;
		}

		protected virtual string GetTargetPropertyName()
		{
			return string.Empty;
		}

		#region Convert

		protected virtual BindingConvertEventArgs CreateConvertArgs(object value, Type valueType)
		{
			return new BindingConvertEventArgs(GetPropertyName(), GetTargetPropertyName(), value, valueType);
		}

		bool RaiseConvert<TValue>(object value, out TValue result, Type valueType)
		{
			// Preset so the out parameter is assigned even when no handler exists or the handler
			// leaves e.Value unusable.
			result = GetDefault<TValue>(value);

			var eventsProvider = owner as IBindingEventsProvider ?? this;
			var handler = eventsProvider.GetConvertHandler();

			if (handler != null)
			{
				var e = CreateConvertArgs(value, valueType ?? typeof(TValue));
				handler(eventsProvider.GetEventTarget(), e);

				// A null e.Value never passes this test, so a handler cannot produce null as a
				// converted result.
				if (e.Value is TValue)
				{
					result = (TValue)e.Value;
					return true;
				}
			}

			return false;
		}

		public abstract event BindingConvertEventHandler Convert;

		protected abstract BindingConvertEventHandler GetConvertHandler();

		#endregion

		#region Validating

		protected virtual BindingValidatingEventArgs CreateValidatingArgs(object value, Type valueType)
		{
			return new BindingValidatingEventArgs(GetPropertyName(), GetTargetPropertyName(), value, valueType);
		}

		bool RaiseValidating<TValue>(string propertyName, TValue value, Type valueType, IDictionary<string, Exception> errors, out Exception validationError)
		{
			validationError = null;

			// CanValidate is false by default, so validation is skipped and every converted value
			// is accepted.
			if (!CanValidate)
				return true;

			var eventsProvider = owner as IBindingEventsProvider ?? this;
			var handler = eventsProvider.GetValidatingHandler();

			if (handler != null)
			{
				var e = CreateValidatingArgs(value, valueType ?? typeof(TValue));
				handler(eventsProvider.GetEventTarget(), e);

				if (!e.IsValid)
				{
					// Invalid input does not throw: the handler's ErrorText is wrapped, recorded
					// under the property, and false is returned.
					validationError = new ValidationError(e.ErrorText);

					if (!String.IsNullOrEmpty(propertyName))
						errors.Add(propertyName, validationError);
				}
				else
				{
					validationError = null;
				}

				return e.IsValid;
			}

			return true;
		}

		public abstract event BindingValidatingEventHandler Validating;

		protected abstract BindingValidatingEventHandler GetValidatingHandler();

		protected virtual bool CanValidate
		{
			get { return false; }
		}

		#endregion

		#region Error

		protected virtual BindingErrorEventArgs CreateErrorArgs(Exception e)
		{
			return new BindingErrorEventArgs(GetPropertyName(), GetTargetPropertyName(), e);
		}

		bool? RaiseError(Exception e)
		{
			var eventsProvider = owner as IBindingEventsProvider ?? this;
			var handler = eventsProvider.GetErrorHandler();

			if (handler != null)
			{
				var args = CreateErrorArgs(e);
				handler(eventsProvider.GetEventTarget(), args);
				// The handler's Throw value is passed to ShouldThrow, where it overrides
				// ThrowOnError.
				return args.Throw;
			}

			return null;
		}

		public abstract event BindingErrorEventHandler Error;

		protected abstract BindingErrorEventHandler GetErrorHandler();

		#endregion

		#region IBindingErrorsProvider implementation

		IDictionary<string, Exception> IBindingErrorsProvider.GetErrors()
		{
			return ((IBindingErrorsProvider)errors).GetErrors();
		}

		void IBindingErrorsProvider.RaiseErrorChanged(string propertyName)
		{
			((IBindingErrorsProvider)errors).RaiseErrorChanged(propertyName);
		}

		sealed class BindingErrors: IBindingErrors, IBindingErrorsProvider, IDataErrorInfo, INotifyPropertyChanged
		{
			readonly IDictionary<string, Exception> errors = new Dictionary<string, Exception>();

			#region IBindingErrors implementation

			public int Count
			{
				get { return errors.Count; }
			}
			
			public Exception this[string propertyName]
			{
				get 
				{ 
					Exception exception;
					return errors.TryGetValue(propertyName, out exception) ? exception : null; 
				}
			}

			public IEnumerator<KeyValuePair<string, Exception>> GetEnumerator()
			{
				return errors.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return errors.GetEnumerator();
			}

			IDictionary<string, Exception> IBindingErrorsProvider.GetErrors()
			{
				return errors;
			}

			#endregion

			#region IDataErrorInfo implementation

			string IDataErrorInfo.Error
			{
				// Only a generic text is reported at object level. Per-property lookups below
				// return the stored exception's Message.
				get { return errors.Count == 0 ? null : "Error"; }
			}

			string IDataErrorInfo.this[string columnName]
			{
				get
				{
					if (String.IsNullOrEmpty(columnName))
						return errors.Count == 0 ? null : "Error";

					Exception exception;
					return errors.TryGetValue(columnName, out exception) ? exception.Message : null;
				}
			}

			#endregion

			#region IBindingErrorsProvider explicit implementation

			void IBindingErrorsProvider.RaiseErrorChanged(string propertyName)
			{
				// Error changes surface as PropertyChanged on the store, named after the affected
				// property.
				RaisePropertyChanged(propertyName);
			}

			#endregion

			#region INotifyPropertyChanged implementation

			public event PropertyChangedEventHandler PropertyChanged;

			void RaisePropertyChanged(string propertyName)
			{
				var handler = PropertyChanged;

				if (handler != null)
					handler(this, new PropertyChangedEventArgs(propertyName));
			}
			#endregion
		}

		#endregion
	}
}
