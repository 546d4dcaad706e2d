/*
 * Exposes a drawing object's click hyperlink properties through the public Hyperlink interface,
 * passing each value straight to the model.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeShapeHyperlink
	class NativeShapeHyperlink : ModelObjectWrapper<HyperlinkProperties>, Hyperlink {
		internal NativeShapeHyperlink(HyperlinkProperties properties) : base(properties) {
		}
		/// <summary>
		/// The owning drawing object compares this with the model's current Info to decide whether
		/// to rebuild this wrapper.
		/// </summary>
		internal HyperlinkInfo HyperlinkInfo { get { return this.ModelObject.Info; } }

		#region Hyperlink Members
		public DocumentRange Range {
			// Always null for a shape hyperlink.
			get { return null; }
		}
		public string Target {
			get { return this.ModelObject.TargetFrame; }
			set { this.ModelObject.TargetFrame = value; }
		}
		public string NavigateUri {
			get { return this.ModelObject.NavigateUri; }
			set { this.ModelObject.NavigateUri = value; }
		}
		public string Anchor {
			get { return this.ModelObject.Anchor; }
			set { this.ModelObject.Anchor = value; }
		}
		public string ToolTip {
			get { return this.ModelObject.Tooltip; }
			set {
				this.ModelObject.Tooltip = value;
			}
		}
		public bool Visited {
			// Visited maps to the model's History flag.
			get { return this.ModelObject.History; }
			set {
				this.ModelObject.History = value;
			}
		}
		#endregion
	}
	#endregion
}
