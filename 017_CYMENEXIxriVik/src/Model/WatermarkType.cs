/*
 * Kind of watermark content: none, text, image or mixed.
 */
namespace CYMENEX.IxriVik.Model {
	public enum WatermarkType {
		None,
		Text,
		Image,
		Mixed
	}
}
