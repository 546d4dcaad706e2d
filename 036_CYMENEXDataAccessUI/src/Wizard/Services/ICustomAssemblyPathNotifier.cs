/*
 * Obsolete contract, hidden from editor browsing, that asks approval for an assembly path and
 * takes an owner form; because the Obsolete flag is false, use gives warnings, not errors.
 */
using System;
using System.ComponentModel;
using CYMENEX.XtraEditors;

namespace CYMENEX.DataAccess.UI.Wizard.Services {
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DXHelpExcludeAttribute(true)]
	[Obsolete("This API member is no longer used. To learn more, see  bcid=BC3872.", false)]
	public interface ICustomAssemblyPathNotifier {
		bool RequestApproval(string assemblyPath, XtraForm owner);
	}
}
