/*
 * Marks export objects whose right-to-left setting can be read and changed.
 */
namespace CYMENEX.IxriVik.Layout.Export {
	public interface IHasRtlSupport {
		bool RightToLeft { get; set; }
	}
}
