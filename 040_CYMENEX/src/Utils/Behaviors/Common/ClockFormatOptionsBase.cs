/*
 * Defines the format options for the clock's time part and date part: font style, .NET format
 * string, color and font size delta. The base Assign runs the inherited copy first and then copies
 * all four values. ExpandableObjectConverter lets a property grid expand the object.
 * TimeFormatOptions defaults to the long time pattern "T" with a delta of 4, and DateFormatOptions
 * to the long date pattern "D" with a delta of 0. Both treat Color.Empty as the unset color.
 */
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.Utils.Behaviors.Common {
	#region clockBehavior.cs
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class ClockFormatOptionBase : Controls.BaseOptions {
		public abstract FontStyle FontStyle { get; set; }
		public abstract string FormatString { get; set; }
		public abstract Color Color { get; set; }
		public abstract int FontSizeDelta { get; set; }
		public override void Assign(Controls.BaseOptions options) {
			base.Assign(options);
			ClockFormatOptionBase clockOptions = options as ClockFormatOptionBase;
			// Options of any other type get only the base copy, and the four clock values stay
			// unchanged.
			if (clockOptions == null) return;
			FormatString = clockOptions.FormatString;
			Color = clockOptions.Color;
			FontSizeDelta = clockOptions.FontSizeDelta;
			FontStyle = clockOptions.FontStyle;
		}
		/// <summary>
		/// Color.Empty counts as the default: ResetColor restores it, and ShouldSerializeColor
		/// reports only other colors.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetColor() { Color = Color.Empty; }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeColor() { return Color != Color.Empty; }
	}
	public class TimeFormatOptions : ClockFormatOptionBase {
		const string DefaultTimeFormat = "T";
		const int DefaultFontSizeDelta = 4;
		int fontSizeDelta = DefaultFontSizeDelta;
		/// <summary>
		/// Left at 0, which is FontStyle.Regular, so it matches the DefaultValue attribute.
		/// </summary>
		FontStyle fontStyle;
		Color color = Color.Empty;
		string formatString = DefaultTimeFormat;
		public override Color Color {
			get { return color; }
			set { color = value; }
		}
		[DefaultValue(DefaultFontSizeDelta)]
		public override int FontSizeDelta {
			get { return fontSizeDelta; }
			set { fontSizeDelta = value; }
		}
		[DefaultValue(FontStyle.Regular)]
		public override FontStyle FontStyle {
			get { return fontStyle; }
			set { fontStyle = value; }
		}
		[DefaultValue(DefaultTimeFormat)]
		public override string FormatString {
			get { return formatString; }
			set { formatString = value; }
		}
	}
	public class DateFormatOptions : ClockFormatOptionBase {
		const string DefaultDateFormat = "D";
		const int DefaultFontSizeDelta = 0;
		/// <summary>
		/// Not initialized, so it starts at 0, which equals DefaultFontSizeDelta.
		/// </summary>
		int fontSizeDelta;
		FontStyle fontStyle;
		Color color = Color.Empty;
		string formatString = DefaultDateFormat;
		public override Color Color {
			get { return color; }
			set { color = value; }
		}
		[DefaultValue(DefaultFontSizeDelta)]
		public override int FontSizeDelta {
			get { return fontSizeDelta; }
			set { fontSizeDelta = value; }
		}
		[DefaultValue(FontStyle.Regular)]
		public override FontStyle FontStyle {
			get { return fontStyle; }
			set { fontStyle = value; }
		}
		[DefaultValue(DefaultDateFormat)]
		public override string FormatString {
			get { return formatString; }
			set { formatString = value; }
		}
	}
	#endregion

}
