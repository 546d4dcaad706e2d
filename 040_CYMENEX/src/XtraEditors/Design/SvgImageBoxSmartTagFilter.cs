/*
 * Offers the Customize smart-tag action on an SvgImageBox only once it has an SvgImage. Other
 * actions go to the base filter, and AllowDock is reported as true.
 */
using CYMENEX.XtraEditors.Design;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors.Design {
	class SvgImageBoxSmartTagFilter : ControlFilter {
		protected override bool AllowDock { get { return true; } }
		public override bool FilterMethod(string MethodName, object actionMethodItem) {
			if(Control is SvgImageBox && MethodName == "Customize") {
				return ((SvgImageBox)Control).SvgImage != null;
			}
			return base.FilterMethod(MethodName, actionMethodItem);
		}
	}
}
