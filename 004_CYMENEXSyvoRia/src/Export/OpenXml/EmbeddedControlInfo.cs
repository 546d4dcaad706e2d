/*
 * Holds the two result lists filled by a drawing-object walk: form controls to export, and
 * pictures driven by a formula.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Export.OpenXml {
	#region EmbeddedControlInfo
	public class EmbeddedControlInfo {
		public EmbeddedControlInfo() {
			FormControls = new List<FormControlBase>();
			CameraTools = new List<Picture>();
		}
		public List<FormControlBase> FormControls { get; private set; }
		public List<Picture> CameraTools { get; private set; }
	}
	#endregion
}
