/*
 * Transaction isolation choices stored as a byte, with None first and therefore the default zero
 * value, shown through an enum type converter.
 */
using System;
using System.ComponentModel;

using CYMENEX.Utils.Design;

namespace CYMENEX.DataAccess.Sql {
	[TypeConverter(typeof(EnumTypeConverter))]
	[ResourceFinder(typeof(ResFinder))]
	public enum SqlIsolationLevel : byte {
		None,
		ReadUncommitted,
		ReadCommitted,
		RepeatableRead,
		Serializable,
		Snapshot,
	}
}
