using System;
using System.Linq.Expressions;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.Data.Filtering;
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface IResultColumnInfo {
		Type Type { get; }
		object DataSource { get; }
		string DataMember { get; }
	}
}
