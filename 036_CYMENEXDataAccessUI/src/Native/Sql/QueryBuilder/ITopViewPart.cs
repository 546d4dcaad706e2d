/*
 * Top view part with an AllowEditSql flag and a cancelable Changed event.
 */
using System.ComponentModel;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	public interface ITopViewPart : IViewPart, ISupportInitialize {
		event CancelEventHandler Changed;
		bool AllowEditSql { get; set; }
	}
}
