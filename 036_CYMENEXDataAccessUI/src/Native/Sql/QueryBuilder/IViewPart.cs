/*
 * Base contract for query-builder view parts: Initialize, plus the part as a WinForms control.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	public interface IViewPart : ISupportInitialize{
		void Initialize();
		Control AsControl { get; }
	}
}
