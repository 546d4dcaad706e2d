/*
 * Bit flags: None is 0, AddSelect is 2 and AddTransform is 4, so both flags together give 6.
 */
using System;
using System.ComponentModel.Design;
using CYMENEX.Data;
namespace CYMENEX.DataAccess.Native.DataFederation {
	[Flags]
	internal enum QueryNodeSelectSqlSerializerMode {
		None = 0,
		AddSelect = 1 << 1,
		AddTransform = 1 << 2
	}
}
