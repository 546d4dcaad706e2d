/*
 * Base for adorner appearance sets; converting any instance to text yields the fixed string
 * "Appearances".
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.VisualEffects;

namespace CYMENEX.Utils.VisualEffects{
	public class AdornerAppearanceCollection : BaseAppearanceCollection {
		public override string ToString() {
			return "Appearances";
		}
	}
}
