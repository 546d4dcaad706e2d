/*
 * Declares resettable picture sizing and cropping, plus an enum that chooses whether cropping
 * happens before or after the size is applied.
 */
using System.Drawing;

namespace CYMENEX.RichEdit.Export {
    /// <summary>
    /// The numeric values are set explicitly: 0 crops before size and 1 crops after.
    /// </summary>
    public enum CropMode {
        CropBeforeApplySize = 0,
        CropAfterApplySize = 1
    }
	 public interface IPictureProperties : IResettable {
		PictureSize Size { get; set; }
		ImageCrop ImageCrop { get; set; }
		CropMode CropMode { get; set; }
	}
}
