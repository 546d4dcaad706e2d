/*
 * ImageOptions extended with a small and a large image. Both are hidden from the property grid and
 * excluded from designer serialization.
 */
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.Utils.Design.ImagePickerAddon {
    public class DropImageOptions : ImageOptions {
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image SmallImage { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image LargeImage { get; set; }
    }
}
