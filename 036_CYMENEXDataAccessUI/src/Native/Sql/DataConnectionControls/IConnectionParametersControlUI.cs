/*
 * Contract for a connection-parameters editor: Control exposes the hosted control, GetParameters
 * reads its values and SetParameters loads them.
 */
using CYMENEX.DataAccess.ConnectionParameters;
using CYMENEX.XtraEditors;

namespace CYMENEX.DataAccess.UI.Native.Sql.DataConnectionControls {
	public interface IConnectionParametersControlUI {
		XtraUserControl Control { get; }
		DataConnectionParametersBase GetParameters();
		void SetParameters(DataConnectionParametersBase parameters);
	}
}
