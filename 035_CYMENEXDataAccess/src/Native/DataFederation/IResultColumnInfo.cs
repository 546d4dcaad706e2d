/*
 * Describes a result column by its CLR Type, its data source object and its data member string.
 */
using System;
using System.Linq.Expressions;
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface IResultColumnInfo {
		Type Type { get; }
		object DataSource { get; }
		string DataMember { get; }
	}
}
