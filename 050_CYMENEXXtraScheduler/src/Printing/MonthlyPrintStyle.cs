/*
 * Defines the monthly print style on top of LayoutPrintStyle, adding three boolean settings held
 * in the inherited property store under static keys, each registered with a true default.
 * RegisterProperties calls the base first and then adds its own three keys. CreateInstance builds
 * a new instance with both constructor flags false, whereas the public constructors pass true for
 * registration. The preview bitmap name depends on the inherited Layout value.
 */
namespace CYMENEX.XtraScheduler.Printing {
	using CYMENEX.XtraScheduler.Localization;
	using System.ComponentModel;
	using CYMENEX.Utils.Serializing;
	using CYMENEX.XtraPrinting;
	using CYMENEX.XtraScheduler.Printing.Native;
	using CYMENEX.XtraScheduler.Native;
	using CYMENEX.XtraScheduler.Printing.Internal;
	public class MonthlyPrintStyle : LayoutPrintStyle {
		/// <summary>
		/// Each key is a distinct object compared by reference, so the three settings cannot
		/// collide in the shared store.
		/// </summary>
		static readonly object oneMonthPerPageProperty = new object();
		static readonly object printWeekendsProperty = new object();
		static readonly object compressWeekendProperty = new object();
		const string onePageBitmapName = "monthonepage";
		const string twoPageBitmapName = "monthtwopage";
		protected internal MonthlyPrintStyle(bool registerProperties, bool baseStyle)
			: base(registerProperties, baseStyle) {
		}
		public MonthlyPrintStyle(bool baseStyle)
			: this(true, baseStyle) {
		}
		public MonthlyPrintStyle()
			: this(true) {
		}
		public override SchedulerPrintStyleKind Kind { get { return SchedulerPrintStyleKind.Monthly; } }
		protected internal override string DefaultDisplayName { get { return SchedulerLocalizer.GetString(SchedulerStringId.PrintStyleDialog_MonthlyTitle); } }
		protected override string GetStyleBitmapName() {
			// Only PageLayout.OneColumn selects the one-page bitmap; any other Layout value falls
			// through to the two-page name.
			if (Layout == Native.PageLayout.OneColumn)
				return onePageBitmapName;
			return twoPageBitmapName;
		}
		[DefaultValue(true), XtraSerializableProperty(XtraSerializationFlags.Cloneable)]
		public bool OneMonthPerPage {
			get { return (bool)GetPropertyValue(oneMonthPerPageProperty); }
			set { SetPropertyValue(oneMonthPerPageProperty, value); }
		}
		[DefaultValue(true), XtraSerializableProperty(XtraSerializationFlags.Cloneable)]
		public bool PrintWeekends {
			get { return (bool)GetPropertyValue(printWeekendsProperty); }
			set { SetPropertyValue(printWeekendsProperty, value); }
		}
		[DefaultValue(true), XtraSerializableProperty(XtraSerializationFlags.Cloneable)]
		public bool CompressWeekend {
			get { return (bool)GetPropertyValue(compressWeekendProperty); }
			set { SetPropertyValue(compressWeekendProperty, value); }
		}
		protected internal override SchedulerPrintStyle CreateInstance() {
			return new MonthlyPrintStyle(false, false);
		}
		protected internal override void RegisterProperties() {
			base.RegisterProperties();
			RegisterProperty(oneMonthPerPageProperty, true);
			RegisterProperty(printWeekendsProperty, true);
			RegisterProperty(compressWeekendProperty, true);
		}
	}
}
