/*
 * Supplies a do-nothing DPI provider: one lazily created shared instance reports a 1×1 scale
 * factor and returns fonts unchanged.
 */
using System.Drawing;
using System.Security.Permissions;
using CYMENEX.Drawing;

namespace CYMENEX.XtraTreeMap.Native {
	public class EmptyTreeMapDpiProvider : ITreeMapDpiProvider {
		static EmptyTreeMapDpiProvider instance;
		public static EmptyTreeMapDpiProvider Instance {
			get {
				if(instance == null)
					instance = new EmptyTreeMapDpiProvider();
				return instance;
			}
		}
		 readonly SizeF defaultSize = new SizeF(1f, 1f);
		/// <summary>
		/// The constructor is private, so callers can only get this provider through Instance.
		/// </summary>
		EmptyTreeMapDpiProvider() { }
		SizeF ITreeMapDpiProvider.DpiScaleFactor { get { return defaultSize; } }
		DXFont ITreeMapDpiProvider.ScaleFont(DXFont font) {
			return font;
		}
	}
}
