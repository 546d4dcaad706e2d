/*
 * Join kinds for SQL queries, shown in designers through their own type converter.
 */
using System.ComponentModel;
using CYMENEX.DataAccess.Native.Sql;

namespace CYMENEX.DataAccess.Sql {
	[TypeConverter(typeof(SqlJoinTypeTypeConverter))]
	public enum SqlJoinType {
		Inner,
		LeftOuter,
		RightOuter,
		FullOuter
	}
}
