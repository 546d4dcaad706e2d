/*
 * Wraps a WinForms control as a server-side UI Automation provider whose only pattern is the
 * supplied text provider; every property query returns null, and the host provider is fetched from
 * the control's window handle once and then reused.
 */
using CYMENEX.UIAutomation;
using System.Windows.Forms;
using System.Security;
using CYMENEX.IxriVik;

namespace CYMENEX.IxriVik.Accessibility {
	public class RawElementProviderSimple : CYMENEX.UIAutomation.IRawElementProviderSimple {
		private readonly Control control;
		private readonly CYMENEX.UIAutomation.ITextProvider textProvider;
		private CYMENEX.UIAutomation.IRawElementProviderSimple hostRawElementProvider;
		public RawElementProviderSimple(Control control, CYMENEX.UIAutomation.ITextProvider textProvider) {
			this.control = control;
			this.textProvider = textProvider;
		}
		public object GetPatternProvider(int patternId) {
			// Only this one pattern id is answered, with the text provider; every other id gets
			// null.
			if (patternId == 10014) return textProvider;
			return null;
		}

		public object GetPropertyValue(int propertyId) {
			return null;
		}

		public CYMENEX.UIAutomation.ProviderOptions ProviderOptions {
			get {
				return ProviderOptions.ServerSideProvider | ProviderOptions.UseComThreading;
			}
		}

		public CYMENEX.UIAutomation.IRawElementProviderSimple HostRawElementProvider {
			[SecuritySafeCritical]
			get {
				// Returning null here keeps Handle from being read on a disposed control.
				if(this.control.IsDisposed)
					return null;
				if(this.hostRawElementProvider == null)
					this.hostRawElementProvider = Automation.GetHostProvider(this.control.Handle);
				return this.hostRawElementProvider;
			}
		}
	}
}
