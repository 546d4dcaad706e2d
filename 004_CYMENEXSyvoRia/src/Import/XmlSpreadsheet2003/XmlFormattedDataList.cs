/*
 * Callback shapes, one taking a string value and one taking no arguments.
 */
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	public delegate void AssignTextPropertyDelegate(string value);
	public delegate void AssignTogglePropertyDelegate();
}
