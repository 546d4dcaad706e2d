namespace CYMENEX.Utils.DPI.Internal {
	using System.ComponentModel;
	using System.Drawing;
	using CYMENEX.Skins;

	/// <summary>
	/// This class is not suppose to be used by user code.
	/// </summary>
	[DXBrowsableAttribute(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
#pragma warning disable DX0020 // Public Types API
	public class DpiProviderWrapper : IScaleDpiProvider {
#pragma warning restore DX0020 // Public Types API
		IScaleHelperStrategy activeStrategy;

		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="DpiProviderWrapper" /> class.
		/// This callled creates Default strategy taking global Skins settings and 'Primary monitor DPI' for creating ScaleHelper
		/// </summary>
		public DpiProviderWrapper() {
			this.activeStrategy = new DefaultStrategy();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DpiProviderWrapper" /> class.
		/// This callled creates usual strategy with elegating call of ScaleHelper creation to dpiProvider
		/// </summary>
		/// <param name="dpiProvider">The dpi provider.</param>
		public DpiProviderWrapper(IScaleDpiProvider dpiProvider) : this() {
			// Chaining to the parameterless constructor installs the default strategy first, and
			// that strategy remains whenever SetRealDpiProvider returns early.
			SetRealDpiProvider(dpiProvider);
		}

		#endregion .ctor

		#region IScaleHelperStrategy internal interface

		/// <summary>
		/// Defines a strategy for retrieving ScaleHelpers.
		/// </summary>
		interface IScaleHelperStrategy {
			ScaleHelper GetHelper();
		}

		#endregion IScaleHelperStrategy internal interface

		#region Exposing scale helper/factor via strategy pattern

		/// <summary>
		/// Gets the scale helper of the active strategy.
		/// </summary>
		/// <value>The scale DPI.</value>
		public ScaleHelper ScaleDPI {
			get {
				return activeStrategy.GetHelper();
			}
		}

		/// <summary>
		/// Gets the horizontal scale factor of the active strategy.
		/// </summary>
		/// <value>The scale factor.</value>
		public float ScaleFactor {
			get {
				// Only the horizontal factor is exposed.
				return activeStrategy.GetHelper().ScaleFactorHorz;
			}
		}
		#endregion Exposing scale helper/factor via strategy pattern

		public IScaleDpiProvider DpiProvider {
			get {
				return this;
			}
		}

		#region DefaultStrategy

		class DefaultStrategy : IScaleHelperStrategy {
			private readonly ScaleHelper scaleHelper;

			public DefaultStrategy() {
				var monitorDpi = new SizeF(CYMENEX.Skins.DpiProvider.Default.DpiScaleFactor, CYMENEX.Skins.DpiProvider.Default.DpiScaleFactor);
				// The helper is built once, so the primary monitor scale is captured when the
				// strategy is created and not read again.
				scaleHelper = new ScaleHelper(monitorDpi, null);
			}

			public ScaleHelper GetHelper() {
				return scaleHelper;
			}
		}

		#endregion DefaultStrategy

		#region DpiProviderStrategy

		class DpiProviderStrategy : IScaleHelperStrategy {
			private readonly IScaleDpiProvider provider;

			public DpiProviderStrategy(IScaleDpiProvider provider) {
				this.provider = provider;
			}

			public ScaleHelper GetHelper() {
				// Nothing is cached here; each call asks the provider again.
				return provider.ScaleDPI;
			}
		}


		#endregion
		public void SetRealDpiProvider(IScaleDpiProvider dpiProvider) {
			// Without per-monitor awareness the supplied provider is ignored and the current
			// strategy stays, so the wrapper keeps the primary monitor scale.
			if(!DpiAwarenessHelper.Default.IsPerMonitor()) {
				return;
			}

			if(dpiProvider == null) {
				// A null provider falls back to the primary monitor scale.
				activeStrategy = new DefaultStrategy();
			}
			else {
				activeStrategy = new DpiProviderStrategy(dpiProvider);
			}
		}
	}
}
