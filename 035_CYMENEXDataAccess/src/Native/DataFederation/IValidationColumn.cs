/*
 * A minimal column description: a name and a CLR Type, both read-only.
 */
using System;
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface IValidationColumn {
		string Name { get; }
		Type Type { get; }
	}
}
