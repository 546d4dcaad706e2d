/*
 * Ribbon page category kind: default or custom.
 */
namespace CYMENEX.Diagram.Core.Native.Ribbon {
	public enum PageCategoryType {
		Default,
		Custom
	}
}
