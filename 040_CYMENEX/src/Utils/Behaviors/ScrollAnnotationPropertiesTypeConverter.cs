/*
 * Universal type converter for scroll annotation properties whose AllowBinaryType override returns
 * false.
 */
namespace CYMENEX.Utils.Behaviors {
	public sealed class ScrollAnnotationPropertiesTypeConverter : Design.UniversalTypeConverter {
		protected sealed override bool AllowBinaryType { get { return false; } }
		public ScrollAnnotationPropertiesTypeConverter()
			: base() { }
	}
}
