/*
 * Design-link bounds and hit testing for HTML content controls, plus the best size for a preferred
 * width.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.XtraEditors.Helpers;

namespace CYMENEX.XtraEditors {
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public interface IHtmlContentControlInternal {
		Rectangle DesignLinkBounds { get; }
		bool CheckHitInDesignLink(Point point);
		Size CalcBestSize(int preferredWidth);
	}
}
