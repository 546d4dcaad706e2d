/*
 * Plain settable record for one font: its name index and name, theme font type, associated
 * keyword, prefix and suffix, slot and slot mask, and a flag for writing as legacy.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.Rtf {
	public class AssociatedFontInfo {
		public int FontNameIndex { get; set; }
		public string FontName { get; set; }
		public ThemeFontType ThemeFontType { get; set; }
		public string AssociatedFontKeyword { get; set; }
		public string Prefix { get; set; }
		public string Suffix { get; set; }
		public FontSlot Slot { get; set; }
		public FontSlotMask SlotMask { get; set; }
		public bool WriteAsLegacy { get; set; }
	}
}
