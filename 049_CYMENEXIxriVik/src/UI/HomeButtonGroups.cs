/*
 * Declares eight public static string fields, each holding a braced GUID that identifies one home
 * button group: font name and size, font style, font colour, paragraph alignment, indent, reading
 * direction, shading, and numbering lists.
 */
namespace CYMENEX.IxriVik.UI {
	#region HomeButtonGroups
	public static class HomeButtonGroups {
		public static string FontNameAndSizeButtonGroup = "{97BBE334-159B-44d9-A168-0411957565E8}";
		public static string FontStyleButtonGroup = "{433DA7F0-03E2-4650-9DB5-66DD92D16E39}";
		public static string FontColorButtonGroup = "{DF8C5334-EDE3-47c9-A42C-FE9A9247E180}";
		public static string ParagraphAlignmentButtonGroup = "{8E89E775-996E-49a0-AADA-DE338E34732E}";
		public static string ParagraphIndentButtonGroup = "{4747D5AB-2BEB-4ea6-9A1D-8E4FB36F1B40}";
		public static string ParagraphReadingDirectionButtonGroup = "{0fcf074c-ab07-4dd9-92b6-bd17e6d83140}";
		public static string ParagraphShadingButtonGroup = "{9A8DEAD8-3890-4857-A395-EC625FD02217}";
		public static string NumberingListButtonGroup = "{0B3A7A43-3079-4ce0-83A8-3789F5F6DC9F}";
	}
	#endregion
}
