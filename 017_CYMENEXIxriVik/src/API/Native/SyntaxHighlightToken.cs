/*
 * Describes one highlighted stretch of a document: a token holds a start offset, a length and an
 * optional set of formatting values. SyntaxHighlightProperties keeps underline, strikeout and
 * three colors as nullable values, so any of them can be left unset. ApplyTo writes only the
 * values that are set onto a text run, turning colors into indexes through the run's document
 * model color cache.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Model;

namespace CYMENEX.IxriVik.API.Native
{
	#region SyntaxHighlightToken
	[ComVisible(true)]
	public class SyntaxHighlightToken
	{
		int start;
		int length;
		SyntaxHighlightProperties properties;

		/// <summary>
		/// Leaves start and length at zero and properties null until the setters fill them in.
		/// </summary>
		public SyntaxHighlightToken()
		{
		}
		public SyntaxHighlightToken(int start, int length, SyntaxHighlightProperties properties)
		{
			this.start = start;
			this.length = length;
			this.properties = properties;
		}
		[System.ComponentModel.DescriptionAttribute("Gets the start position of the document range corresponding to a token.")]
		public int Start { get { return start; } set { start = value; } }
		[System.ComponentModel.DescriptionAttribute("Gets the final position of the document range corresponding to a token.")]
		public int End { get { return start + length; } }
		[System.ComponentModel.DescriptionAttribute("Gets the length of the document range that the token represents.")]
		public int Length { get { return length; } set { length = value; } }
		[System.ComponentModel.DescriptionAttribute("Provides access to format settings used to highlight the token text.")]
		public SyntaxHighlightProperties Properties { get { return properties; } set { properties = value; } }
	}

	[ComVisible(true)]
	public class SyntaxHighlightProperties
	{
		UnderlineType? underline;
		StrikeoutType? strikeout;
		Color? underlineColor;
		Color? foreColor;
		Color? backColor;

		public SyntaxHighlightProperties()
		{
		}

		[System.ComponentModel.DescriptionAttribute("Gets or sets the type of underline applied to the character(s).")]
		public UnderlineType? Underline { get { return underline; } set { underline = value; } }
		[System.ComponentModel.DescriptionAttribute("Gets or sets a value indicating whether characters are strikeout.")]
		public StrikeoutType? Strikeout { get { return strikeout; } set { strikeout = value; } }
		[System.ComponentModel.DescriptionAttribute("Gets or sets the color of the underline for the specified characters.")]
		public Color? UnderlineColor { get { return underlineColor; } set { underlineColor = value; } }
		[System.ComponentModel.DescriptionAttribute("Gets or sets the foreground color of characters.")]
		public Color? ForeColor { get { return foreColor; } set { foreColor = value; } }
		[System.ComponentModel.DescriptionAttribute("Gets or sets the background color of a character(s).")]
		public Color? BackColor { get { return backColor; } set { backColor = value; } }
		/// <summary>
		/// A null value leaves the run's existing setting untouched, so a token that sets only
		/// ForeColor keeps the run's underline, strikeout and other colors.
		/// </summary>
		internal void ApplyTo(TextRunBase textRunBase)
		{
			// The underline and strikeout values are cast into the Model enums by their underlying
			// numeric values.
			if (Underline.HasValue)
				textRunBase.FontUnderlineType = (Model.UnderlineType)Underline.Value;
			if (Strikeout.HasValue)
				textRunBase.FontStrikeoutType = (Model.StrikeoutType)Strikeout.Value;
			if (ForeColor.HasValue)
				textRunBase.ForeColorIndex = ColorModelInfo.GetColorIndex(textRunBase.DocumentModel.Cache.ColorModelInfoCache, ForeColor.Value);
			// The background color is written to the run's highlight color index.
			if (BackColor.HasValue)
				textRunBase.HighlightColorIndex = ColorModelInfo.GetColorIndex(textRunBase.DocumentModel.Cache.ColorModelInfoCache, BackColor.Value);
			if (UnderlineColor.HasValue)
				textRunBase.UnderlineColorIndex = ColorModelInfo.GetColorIndex(textRunBase.DocumentModel.Cache.ColorModelInfoCache, UnderlineColor.Value);
		}
		public override bool Equals(object obj)
		{
			if (obj == this)
				return true;
			SyntaxHighlightProperties info = obj as SyntaxHighlightProperties;
			if (info == null)
				return false;
			// Lifted nullable == treats two nulls as equal, so two property sets with nothing set
			// compare equal.
			return ForeColor == info.ForeColor && BackColor == info.BackColor && Underline == info.Underline && Strikeout == info.Strikeout && UnderlineColor == info.UnderlineColor;
		}
		public override int GetHashCode()
		{
			// Uses ForeColor, then BackColor if ForeColor is null, else 0; objects equal under
			// Equals share both colors, so their hashes match.
			return ForeColor != null ? ForeColor.GetHashCode() : BackColor != null ? BackColor.GetHashCode() : 0;
		}
	}
	#endregion
}
