/*
 * Declares an internal, parameterless marker attribute that may be applied to classes only.
 */
namespace System.Drawing {
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class BitmapSuffixInSameAssemblyAttribute : Attribute {
		public BitmapSuffixInSameAssemblyAttribute() {
		} 
	}
}
