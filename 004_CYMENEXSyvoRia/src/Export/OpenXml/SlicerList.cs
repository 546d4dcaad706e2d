using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region SlicerList
	/// <summary>
	/// A named list type for the slicers handed to the exporter.
	/// </summary>
	public class SlicerList : List<Slicer> {
	}
	#endregion
}
