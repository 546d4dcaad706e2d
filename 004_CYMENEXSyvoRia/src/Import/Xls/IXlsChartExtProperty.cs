/*
 * Chart extension properties in the binary format: each reads and writes itself, reports its size,
 * and is dispatched to an IXlsChartExtPropertyVisitor through Visit.
 */
#region Using Directives

using System.IO;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	/// Int-backed codes for the chart part an extension property belongs to; the values are sparse,
	/// from 0x0001 up to 0x0037.
	/// </summary>
	public enum XlsChartExtPropParent : int {
		ValueAxis = 0x0001,
		Chart = 0x0002,
		CategoryAxis = 0x0004,
		ChartSpace = 0x0005,
		Legend = 0x000F,
		DataFormat = 0x0013,
		PlotArea = 0x0016,
		AttachedLabel = 0x0019,
		View3D = 0x0037
	}
	#region IXlsChartExtProperty
	public interface IXlsChartExtProperty {
		int GetSize(); 
		void Read(BinaryReader reader);
		void Write(BinaryWriter writer);
		void Visit(IXlsChartExtPropertyVisitor visitor);
	}
	#endregion
}
