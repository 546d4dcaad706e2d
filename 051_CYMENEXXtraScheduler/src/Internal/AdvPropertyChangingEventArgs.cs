/*
 * Describes a property change before it happens: the old and new values, a Cancel flag that
 * handlers may set, and an internal ShouldRaiseEvent switch that starts out true.
 */
using System;
using System.ComponentModel;
namespace CYMENEX.XtraScheduler.Internal {
	public class AdvPropertyChangingEventArgs : PropertyChangingEventArgs { 
		#region Public Properties
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
		public bool Cancel { get; set; }
		#endregion
		#region Constructors
		public AdvPropertyChangingEventArgs(String propertyName, Object oldValue, Object newValue) : base(propertyName) { 
			NewValue = newValue; 
			OldValue = oldValue; 
			Cancel = false; 
			ShouldRaiseEvent = true; 
		}
		#endregion
		internal bool ShouldRaiseEvent { get; set; }
	} 
}
