/*
 * Bit flags naming the selectable SQL providers. Each member is a distinct power of two, so a set
 * of providers is built with bitwise OR.
 */
using CYMENEX.DataAccess.UI.Wizard;
using System;

namespace CYMENEX.DataAccess.UI.Wizard {
	/// <summary>
	/// Enumerates available data providers.
	/// </summary>
	[Flags]
	public enum SqlDataProviders {
		None = 0,
		CustomConnectionString = 0x1,
		MSSqlServer = 0x2,
		/// <summary>
		/// Takes bit 0x20000, out of declaration order, because the lower bits are already used.
		/// </summary>
		MSSqlServerCE = 0x20000,
		Access = 0x4,
		Oracle = 0x8,
		Redshift = 0x10,
		BigQuery = 0x20,
		Teradata = 0x40,
		Hana = 0x80,
		Firebird = 0x100,
		DB2 = 0x200,
		MySql = 0x400,
		Pervasive = 0x800,
		Postgres = 0x1000,
		Advantage = 0x2000,
		Ase = 0x4000,
		Asa = 0x8000,
		SQLite = 0x10000,
		VistaDB = 0x40000,
		XmlFile = 0x80000,
		/// <summary>
		/// 0xFFFFF sets all twenty bits from 0x1 to 0x80000, one for each named provider.
		/// </summary>
		All = 0xFFFFF
	}
}
