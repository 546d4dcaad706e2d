/*
 * Stores a string given at construction and returns it from ToString.
 */
namespace CYMENEX.XtraPrinting.Preview {
	public class ZoomComboBoxItemBase {
		private readonly string text;
		public ZoomComboBoxItemBase(string text) {
			this.text = text;
		}
		public override string ToString() {
			// A null text is returned as null.
			return text;
		}
	}
}
