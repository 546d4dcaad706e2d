/*
 * Contract through which a tab control raises its custom-draw events. One event covers tab headers
 * and the other covers header buttons, and each passes an args object that handlers can work on
 * during painting.
 */
using CYMENEX.Utils;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using CYMENEX.XtraTab;
using CYMENEX.XtraTab.Registrator;
using System.ComponentModel.Design;
using System.Drawing.Design;
using CYMENEX.XtraTab.ButtonPanel;

namespace CYMENEX.XtraTab {
	public interface IXtraTabCustomDraw {
		void RaiseCustomDrawTabHeader(TabHeaderCustomDrawEventArgs args);
		void RaiseCustomDrawHeaderButton(HeaderButtonCustomDrawEventArgs args);
	}
}
