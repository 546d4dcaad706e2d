/*
 * Resolves a display name for an operand property from its full path.
 */
using CYMENEX.Data.Filtering;
namespace CYMENEX.XtraEditors {
	public interface IDisplayNamesSource {
		string GetName(OperandProperty property, string fullPath);
	}
}
