/*
 * Decides, per document model, whether horizontal table indents are matched to the text edge, with
 * one provider per view kind. The general provider returns the options' own setting unless those
 * options depend on compatibility. The breaks-free and floating-table providers return true
 * whatever the model or options.
 */
namespace CYMENEX.IxriVik.Native {
	using CYMENEX.Utils;
	using CYMENEX.IxriVik.Model;
	#region IViewLayoutOptionsProvider
	interface IViewLayoutOptionsProvider {
		bool MatchHorizontalTableIndentsToTextEdge(DocumentModel model);
	}
	#endregion
	#region ViewLayoutOptionsProviderBase
	abstract class ViewLayoutOptionsProviderBase : IViewLayoutOptionsProvider {
		readonly ViewLayoutOptionsBase options;
		public ViewLayoutOptionsProviderBase(ViewLayoutOptionsBase options) {
			// Null options are rejected here, so Options is never null in any subclass.
			Guard.ArgumentNotNull(options, "options");
			this.options = options;
		}
		protected ViewLayoutOptionsBase Options { get { return options; } }
		public abstract bool MatchHorizontalTableIndentsToTextEdge(DocumentModel model);
	}
	#endregion
	#region ViewLayoutOptionsProvider
	class ViewLayoutOptionsProvider : ViewLayoutOptionsProviderBase {
		public ViewLayoutOptionsProvider(ViewLayoutOptionsBase options) : base(options) { }
		public override bool MatchHorizontalTableIndentsToTextEdge(DocumentModel model) {
			// When compatibility decides, only Word2013 compatibility mode gives true; every other
			// mode gives false.
			if (!Options.DependsOnCompatibility)
				return Options.MatchHorizontalTableIndentsToTextEdge;
			return model.CompatibilitySettings.CompatibilityMode == WordCompatibilityMode.Word2013;
		}
	}
	#endregion
	#region BreaksFreeViewLayoutOptionsProvider
	class BreaksFreeViewLayoutOptionsProvider : ViewLayoutOptionsProviderBase {
		public BreaksFreeViewLayoutOptionsProvider(ViewLayoutOptionsBase options) : base(options) { }
		/// <summary>
		/// The options passed to the base are not read here; the answer is fixed.
		/// </summary>
		public override bool MatchHorizontalTableIndentsToTextEdge(DocumentModel model) { return true; }
	}
	#endregion
	#region FloatingTableViewLayoutOptionsProvider
	class FloatingTableViewLayoutOptionsProvider : ViewLayoutOptionsProviderBase {
		public FloatingTableViewLayoutOptionsProvider(ViewLayoutOptionsBase options) : base(options) { }
		public override bool MatchHorizontalTableIndentsToTextEdge(DocumentModel model) { return true; }
	}
	#endregion
}
