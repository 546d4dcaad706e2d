namespace CYMENEX.LookAndFeel
{
	/// <summary>
	/// LookAndFeelProperties class provides properties with public access 
	/// that describe the LookAndFeel object.
	/// </summary>
	public class LookAndFeelProperties
	{
		/// <summary>
		/// Public fields copied one-to-one from UserLookAndFeel. Defaults apply only to a snapshot
		/// whose fields are set by hand.
		/// </summary>
		public LookAndFeelStyle Style = LookAndFeelStyle.Skin;
		public bool UseWindowsXPTheme;
		public bool UseDefaultLookAndFeel;
		public string SkinName = string.Empty;
		public bool TouchUI;

		/// <summary>
		/// Captures style, XP theme flag, default flag and skin name from lf.
		/// </summary>
		public LookAndFeelProperties(UserLookAndFeel lf)
		{
			Style = lf.Style;
			UseWindowsXPTheme = lf.UseWindowsXPTheme;
			UseDefaultLookAndFeel = lf.UseDefaultLookAndFeel;
			SkinName = lf.SkinName;
		}

		public void SetTo(UserLookAndFeel lf)
		{
			// All four values go to lf in one SetStyle call rather than through separate property
			// sets.
			lf.SetStyle(Style, UseWindowsXPTheme, UseDefaultLookAndFeel, SkinName);
		}
	}
}
