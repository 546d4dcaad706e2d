/*
 * Defines a column with a name, a display name, an element Type and a row count. GetValue takes an
 * index Expression and returns an Expression rather than a value. Read takes input from a reader
 * at field i, and LightClone returns a copy under a new name. ITypedColumnWithDetails adds an
 * array of PropertyDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Collections;
using System.ComponentModel.Design;
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface ITypedColumn {
		string Name { get; set; }
		string DisplayName { get; set; }
		Type Type { get; }
		int RowCount { get; }
		Expression GetValue(Expression index);
		void Read(ITypedColumnarDataReader reader, int i);
		IList GetList();
		ITypedColumn LightClone(string cloneName);
	}

	public interface ITypedColumnWithDetails : ITypedColumn {
		PropertyDescriptor[] Details { get; }
	}
}
