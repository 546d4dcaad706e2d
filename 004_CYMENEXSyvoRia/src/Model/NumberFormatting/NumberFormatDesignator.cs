namespace CYMENEX.SyvoRia.Model.NumberFormatting {
	#region NumberFormattingDesignator
	/// <summary>
	/// Apart from Default, each member is a distinct bit, so one value can combine many
	/// designators. Default is zero and therefore never passes a bit test.
	/// </summary>
	public enum NumberFormatDesignator {
		/// <summary>
		/// (General) e.g. 001 #.##
		/// </summary>
		Default = 0x00000000,
		/// <summary>
		/// (AM/PM image) e.g. AM/PM
		/// </summary>
		AmPm = 0x00000001,
		/// <summary>
		/// (Character) e.g. *@
		/// </summary>
		Asterisk = 0x00000002,
		/// <summary>
		/// (Character) e.g.  @ (Text placeholder) 
		/// </summary>
		At = 0x00000004,
		/// <summary>
		/// (Character) e.g. \01\000 (using a backslash to prefix each character) 
		/// </summary>
		Backslash = 0x00000008,
		/// <summary>
		/// (Character) e.g. [red] 
		/// </summary>
		Bracket = 0x00000010,
		/// <summary>
		/// (Date) e.g. / 
		/// </summary>
		DateSeparator = 0x00000020,
		/// <summary>
		/// (Date) e.g. d dd (Day) 
		/// </summary>
		Day = 0x00000040,
		/// <summary>
		/// (Date) e.g. ddd dddd (Weekday) 
		/// </summary>
		DayOfWeek = 0x00000080,
		/// <summary>
		/// (Numeric) e.g. ? (Digit place holder) 
		/// </summary>
		DigitEmpty = 0x00000100,
		/// <summary>
		/// (Numeric) e.g. # (Digit placeholder) 
		/// </summary>
		DigitSpace = 0x00000200,
		/// <summary>
		/// (Numeric) e.g. 0 (Digit placeholder) 
		/// </summary>
		DigitZero = 0x00000400,
		/// <summary>
		/// (Numeric) e.g. . (Decimal placeholder)
		/// </summary>
		DecimalSeparator = 0x00000800,
		/// <summary>
		/// (Part) e.g. ;
		/// </summary>
		EndOfPart = 0x00001000,
		/// <summary>
		/// (Numeric) e.g. E-, E+, e-, e+ 
		/// </summary>
		Exponent = 0x00002000,
		/// <summary>
		/// (Date) e.g. / 
		/// </summary>
		FractionOrDateSeparator = 0x00004000,
		/// <summary>
		/// (Reserved) e.g. General 
		/// </summary>
		General = 0x00008000,
		/// <summary>
		/// (Numeric) e.g. , 
		/// </summary>
		GroupSeparator = 0x00010000,
		/// <summary>
		/// (Date) e.g. h hh (hours)
		/// </summary>
		Hour = 0x00020000,
		/// <summary>
		/// (Date) e.g. ggg 
		/// </summary>
		InvariantYear = 0x00040000,
		/// <summary>
		/// (Date) e.g. e 
		/// </summary>
		JapaneseEra = 0x00080000,
		/// <summary>
		/// (Date) e.g. m mm (minutes)
		/// </summary>
		Minute = 0x00100000,
		/// <summary>
		/// (Date) e.g. m (month)
		/// </summary>
		Month = 0x00200000,
		/// <summary>
		/// (Numeric) e.g. % 
		/// </summary>
		Percent = 0x00400000,
		/// <summary>
		/// Quote occupies bit 0x00800000, between Percent and Second.
		/// </summary>
		Quote = 0x00800000,
		/// <summary>
		/// (Date) e.g. s ss (seconds) 
		/// </summary>
		Second = 0x01000000,
		/// <summary>
		/// (Date) e.g. g (Thai year) 
		/// </summary>
		ThaiYear = 0x02000000,
		/// <summary>
		/// (Date) e.g. : (Time separator) 
		/// </summary>
		TimeSeparator = 0x04000000,
		/// <summary>
		/// (Character) e.g. _x 
		/// </summary>
		Underline = 0x08000000,
		/// <summary>
		/// (Date) e.g. y yy yyy yyyy 
		/// </summary>
		Year = 0x10000000,
		/// <summary>
		/// This is the highest single bit in use, and it belongs to TimeMask, not DateMask.
		/// </summary>
		AmPmChinese = 0x20000000,
		/// <summary>
		/// DateMask is the OR of seven date bits; value &amp; DateMask is nonzero when any of them
		/// is present. DateSeparator is not among them.
		/// </summary>
		DateMask = Day | DayOfWeek | Month | Year | InvariantYear | JapaneseEra | ThaiYear,
		/// <summary>
		/// TimeMask includes both AM/PM bits alongside hours, minutes and seconds; TimeSeparator is
		/// in neither mask.
		/// </summary>
		TimeMask = Hour | Minute | Second | AmPm | AmPmChinese
	}
	#endregion
}
