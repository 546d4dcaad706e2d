/*
 * Names two field kinds, Address and Database, as a plain enumeration.
 */
namespace CYMENEX.IxriVik.Forms {
	#region Using Directives

	using System.Resources;
	using System.Windows.Forms;

	using CYMENEX.XtraEditors;
	using CYMENEX.IxriVik.API.Native;
	#endregion
	public enum FieldsType { Address, Database }
}
