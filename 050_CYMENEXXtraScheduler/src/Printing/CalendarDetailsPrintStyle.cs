/*
 * Defines a print style that keeps two extra settings in the property bag of its resource-options
 * base style: whether to start a new page on a period boundary, and which period that is. Each
 * setting is stored under a private static key object and read back with a cast. A key must
 * therefore be registered with a value of the matching type before its getter is used.
 */
namespace CYMENEX.XtraScheduler.Printing {
	using System.Text;
	using CYMENEX.XtraScheduler.Localization;
	using System.ComponentModel;
	using CYMENEX.Utils.Serializing;

	public class CalendarDetailsPrintStyle : PrintStyleWithResourceOptions {
		const string bitmapName = "calendar";
		static readonly object useNewPagePeriodProperty = new object();
		static readonly object startNewPagePeriodProperty = new object();
		protected internal CalendarDetailsPrintStyle(bool registerProperties, bool baseStyle)
			: base(registerProperties, baseStyle) {
		}
		public CalendarDetailsPrintStyle(bool baseStyle)
			: this(true, baseStyle) {
		}
		public CalendarDetailsPrintStyle()
			: this(true) {
		}
		public override SchedulerPrintStyleKind Kind { get { return SchedulerPrintStyleKind.CalendarDetails; } }
		protected internal override SchedulerPrintStyle CreateInstance() {
			return new CalendarDetailsPrintStyle(false, false);
		}
		protected internal override string DefaultDisplayName {
			get { return SchedulerLocalizer.GetString(SchedulerStringId.PrintStyleCalendarDetails); }
		}
		protected override string GetStyleBitmapName() {
			return bitmapName;
		}
		/// <summary>
		/// This false default must stay equal to the value passed to RegisterProperty below, or the
		/// serializer's default and the registered initial value would differ.
		/// </summary>
		[DefaultValue(false), XtraSerializableProperty(XtraSerializationFlags.AllowDefault)]
		public bool UseNewPagePeriod {
			get { return (bool)GetPropertyValue(useNewPagePeriodProperty); }
			set { SetPropertyValue(useNewPagePeriodProperty, value); }
		}
		[DefaultValue(PeriodKind.Day), XtraSerializableProperty(XtraSerializationFlags.AllowDefault)]
		public PeriodKind StartNewPagePeriod {
			get { return (PeriodKind)GetPropertyValue(startNewPagePeriodProperty); }
			set { SetPropertyValue(startNewPagePeriodProperty, value); }
		}
		protected internal override void RegisterProperties() {
			base.RegisterProperties();
			RegisterProperty(useNewPagePeriodProperty, false);
			RegisterProperty(startNewPagePeriodProperty, PeriodKind.Day);
		}
	}
}
