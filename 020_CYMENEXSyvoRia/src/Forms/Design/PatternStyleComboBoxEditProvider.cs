/*
 * Shared hatch foreground color read by both pattern-drawing classes.
 */
namespace CYMENEX.SyvoRia.Forms.Design {
	using System.Drawing;

	static public class PatternStyleComboBoxEditProvider {
		public static Color DrawComboBoxEditColor { get; set; }
	}

}
