/*
 * Gets or sets the style controller attached to an object.
 */
namespace CYMENEX.XtraEditors {
	public interface ISupportStyleController {
		IStyleController StyleController { get; set; }
	}
}
