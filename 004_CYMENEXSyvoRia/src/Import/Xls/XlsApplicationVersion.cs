/*
 * Application version codes in ascending order; 0x000B and 0x000D are not defined here.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsApplicationVersion
	public enum XlsApplicationVersion {
		Excel2000 = 0x0009,
		Excel2002OfficeExcel2003 = 0x000A,
		OfficeExcel2007 = 0x000C,
		Excel2010 = 0x000E,
		Excel2013 = 0x000F
	}
	#endregion
}
