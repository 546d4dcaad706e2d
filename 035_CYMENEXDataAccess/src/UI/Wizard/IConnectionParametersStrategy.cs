/*
 * Describes one provider's behaviour over the shared control: which edits it uses or disables,
 * their default text and index, its file filter, and how control values become a
 * DataConnectionParametersBase. InitializeControl fills the control from existing parameters.
 */
using CYMENEX.DataAccess.ConnectionParameters;
using CYMENEX.DataAccess.Sql;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.UI.Wizard {
	public interface IConnectionParametersStrategy {
		ConnectionParameterEdits Subscriptions { get; }
		string FileNameFilter { get; }
		bool CanGetDatabases { get; }
		ConnectionParameterEdits GetEditsSet(IConnectionParametersControl control);
		ConnectionParameterEdits GetDisabledEdits(IConnectionParametersControl control);
		string GetDefaultText(ConnectionParameterEdits edit);
		int GetDefaultIndex(ConnectionParameterEdits edit);
		DataConnectionParametersBase GetConnectionParameters(IConnectionParametersControl control);
		string GetConnectionName(IConnectionParametersControl control);
		/// <summary>
		/// CanGetDatabases is exposed alongside this so callers can test it before asking for a
		/// database list.
		/// </summary>
		IEnumerable<string> GetDatabases(IConnectionParametersControl control);
		void InitializeControl(IConnectionParametersControl control, DataConnectionParametersBase value);
	}
}
