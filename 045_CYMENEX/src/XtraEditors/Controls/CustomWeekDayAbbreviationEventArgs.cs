/*
 * Event data holding a read-only day and default day abbreviation, plus a settable Value that
 * starts as the constructor's third argument.
 */
using System;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraEditors.Controls {
	public class CustomWeekDayAbbreviationEventArgs : EventArgs {
		string defaultDayAbbreviation, valueCore, day;
		public CustomWeekDayAbbreviationEventArgs(string day, string defaultDayAbbreviation, string valueCore) {
			this.defaultDayAbbreviation = defaultDayAbbreviation;
			this.valueCore = valueCore;
			this.day = day;
		}
		public string Day { get { return day; } }
		public string DefaultDayAbbreviation { get { return defaultDayAbbreviation; } }
		public string Value { get { return valueCore; } set { valueCore = value; } }
	}
}
