/*
 * Holds what a checkbox needs for export: a unit converter, a line color and the checked state.
 * The BrickExporter attribute binds it to CheckBoxBrickExporter, which reads these values through
 * the internal properties.
 */
using System.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.BrickExporters;

#region CYMENEX.IxriVik.Layout.Export
namespace CYMENEX.IxriVik.Layout.Export {
	#region CheckBoxBrick
	[BrickExporter(typeof(CheckBoxBrickExporter))]
	public class CheckBoxBrick : VisualBrick {
		#region Fields
		readonly DocumentLayoutUnitConverter unitConverter;
		readonly Color color;
		readonly bool checkBoxChecked;
		#endregion
		public CheckBoxBrick(DocumentLayoutUnitConverter unitConverter, Color color, bool checkBoxChecked) {
			// A null converter is rejected here because the exporter uses it for every size and
			// coordinate conversion.
			Guard.ArgumentNotNull(unitConverter, "unitConverter");
			this.unitConverter = unitConverter;
			this.color = color;
			this.checkBoxChecked = checkBoxChecked;
		}
		internal Color LineColor { get { return color; } }
		internal bool CheckBoxChecked { get { return checkBoxChecked; } }
		internal DocumentLayoutUnitConverter UnitConverter { get { return unitConverter; } }
	}
	#endregion
}
#endregion
