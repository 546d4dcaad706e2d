/*
 * Two wrapping choices: Never, which is the default, or Around.
 */
namespace CYMENEX.IxriVik.Model {
	public enum TextWrapping {
		Never,
		Around
	}
}
