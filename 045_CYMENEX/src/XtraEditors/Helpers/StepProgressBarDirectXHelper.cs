/*
 * Decides whether a step progress bar paints through DirectX and turns off the owner's double
 * buffering when it does. DirectX is used only when both this helper's setting and the provider's
 * own setting are True. The provider is created lazily from the owner's DirectX client on first
 * access.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.DirectXPaint;

namespace CYMENEX.XtraEditors.Helpers {
	class StepProgressBarDirectXHelper {
		readonly IStepProgressBarDirectXOwner owner;
		DefaultBoolean useDirectXPaint;
		DirectXProvider directXProvider;

		public StepProgressBarDirectXHelper(IStepProgressBarDirectXOwner owner) {
			this.owner = owner;
			useDirectXPaint = DefaultBoolean.Default;
		}

		public DefaultBoolean UseDirectXPaint {
			get { return useDirectXPaint; }
			set {
				if(UseDirectXPaint == value) return;
				useDirectXPaint = value;
				OnUseDirectXPaintChanged();
			}
		}
		void OnUseDirectXPaintChanged() {
			if(GetUseDirectXPaint()) {
				owner.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, false);
				owner.DoubleBuffered = false;
			}
		}
		internal bool GetUseDirectXPaint() {
			if(UseDirectXPaint == DefaultBoolean.Default || DirectXProvider.UseDirectXPaint != DefaultBoolean.True) return false;
			return UseDirectXPaint == DefaultBoolean.True;
		}
		internal DirectXProvider DirectXProvider {
			get {
				if(directXProvider == null) directXProvider = new DirectXProvider(owner.DirectXClient);
				return directXProvider;
			}
		}
	}
}
