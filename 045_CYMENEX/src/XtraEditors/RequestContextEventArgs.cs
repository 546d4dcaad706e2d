/*
 * Event data through which a handler can supply a type descriptor context.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	public class RequestContextEventArgs : EventArgs {
		public ITypeDescriptorContext Context {
			get;
			set;
		}
	}
}
