/*
 * Keeps two table-layout flags for a view. Each setter returns early on an unchanged value and
 * otherwise reports the property name with the old and new values through OnChanged. Subclasses
 * supply the defaults through two abstract methods, and ResetCore assigns those defaults through
 * the public setters, so a reset notifies only for flags that actually change.
 */
using System.Runtime.InteropServices;
namespace CYMENEX.IxriVik {
	#region ViewLayoutOptionsBase
	[ComVisible(true)]
	public abstract class ViewLayoutOptionsBase : RichEditNotificationOptions {		
		internal static readonly string AllowTablesToExtendIntoMarginsPropertyName = "AllowTablesToExtendIntoMargins";
		bool allowTablesToExtendIntoMargins;
		internal static readonly string MatchHorizontalTableIndentsToTextEdgePropertyName = "MatchHorizontalTableIndentsToTextEdge";
		bool matchHorizontalTableIndentsToTextEdge;
		/// <summary>
		/// The constructor sets nothing, so both flags start false; in this class only ResetCore
		/// applies the subclass defaults.
		/// </summary>
		protected ViewLayoutOptionsBase() {
		}
		protected internal abstract bool GetDefaultAllowTablesToExtendIntoMargins();
		protected internal abstract bool GetDefaultMatchHorizontalTableIndentsToTextEdge();
		protected internal abstract bool DependsOnCompatibility { get; }
		public virtual bool AllowTablesToExtendIntoMargins {
			get { return allowTablesToExtendIntoMargins; }
			set {
				if (allowTablesToExtendIntoMargins == value)
					return;
				// The old value is captured before the field is overwritten so that OnChanged can
				// receive both values.
				bool oldAllowTablesToExtendIntoMargins = allowTablesToExtendIntoMargins;
				allowTablesToExtendIntoMargins = value;
				OnChanged(AllowTablesToExtendIntoMarginsPropertyName, oldAllowTablesToExtendIntoMargins, value);
			}
		}
		public virtual bool MatchHorizontalTableIndentsToTextEdge {
			get { return matchHorizontalTableIndentsToTextEdge; }
			set {
				if (matchHorizontalTableIndentsToTextEdge == value)
					return;
				bool oldMatchHorizontalTableIndentsToTextEdge = matchHorizontalTableIndentsToTextEdge;
				matchHorizontalTableIndentsToTextEdge = value;
				OnChanged(MatchHorizontalTableIndentsToTextEdgePropertyName, oldMatchHorizontalTableIndentsToTextEdge, value);
			}
		}
		protected internal override void ResetCore() {
			AllowTablesToExtendIntoMargins = GetDefaultAllowTablesToExtendIntoMargins();
			MatchHorizontalTableIndentsToTextEdge = GetDefaultMatchHorizontalTableIndentsToTextEdge();
		}
	}
	#endregion
}
