/*
 * Declares resettable page borders for a section: display, offset origin, z-order and four side
 * borders.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface ISectionPageBorders : IResettable {
        PageBordersDisplay Display { get; set; }
        PageBordersOffsetFrom OffsetFrom { get; set; }
        PageBordersZOrder ZOrder { get; set; }
        /// <summary>
        /// These borders are the model namespace's IBorderInfo, fully qualified to avoid the export
        /// interface with the same name.
        /// </summary>
        CYMENEX.IxriVik.Model.IBorderInfo LeftBorder { get; set; }
        CYMENEX.IxriVik.Model.IBorderInfo RightBorder { get; set; }
        CYMENEX.IxriVik.Model.IBorderInfo TopBorder { get; set; }
        CYMENEX.IxriVik.Model.IBorderInfo BottomBorder { get; set; }
    }
}
