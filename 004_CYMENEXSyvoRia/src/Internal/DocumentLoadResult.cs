/*
 * Internal load outcomes numbered 0 to 2; the zero default is Success.
 */
namespace CYMENEX.SyvoRia.Internal {
	enum DocumentLoadResult {
		Success,
		Cancel,
		Exception
	}
}
