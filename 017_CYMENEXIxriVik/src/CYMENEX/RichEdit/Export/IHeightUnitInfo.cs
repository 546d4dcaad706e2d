/*
 * Declares a resettable height value paired with its HeightUnitType.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface IHeightUnitInfo : IResettable {
        HeightUnitType Type { get; set; }
        int Value { get; set; }
    }
}
