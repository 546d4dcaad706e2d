/*
 * Hit-test results for a breadcrumb selector's node buttons and empty client space.
 */
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.ViewInfo
{
	public enum BreadCrumbSelectorHitTest {
		None, NodeButton, NodeDropDownButton, ClientEmptySpace
	}
}
