/*
 * Public string constants; callers in other assemblies embed the values when compiled.
 */
namespace CYMENEX.XtraPrinting.Native {
	public static class DOCVARIABLES {
		public const string PageNumber = "PAGE";
		public const string PageCount = "NUMPAGES";
		public const string UserName = "USER";
		public const string Date = "DATE";
	}
}
