/*
 * Defines the memo print style, a SchedulerPrintStyle variant whose only added setting is a
 * page-break flag. That flag lives in the base class's property store under a static key and is
 * registered with a false default. The public constructors pass true for the registration flag,
 * while CreateInstance passes false for both flags.
 */
namespace CYMENEX.XtraScheduler.Printing {
	using CYMENEX.XtraScheduler.Localization;
	using System.ComponentModel;
	using CYMENEX.Utils.Serializing;
	using CYMENEX.XtraPrinting;
	using CYMENEX.XtraScheduler.Printing.Native;
	using CYMENEX.XtraScheduler.Native;
	using CYMENEX.XtraScheduler.Printing.Internal;
	public class MemoPrintStyle : SchedulerPrintStyle {
		const string bitmapName = "memo";
		/// <summary>
		/// Key object, compared by reference, under which every instance stores its
		/// BreakPageAfterEachItem value.
		/// </summary>
		static readonly object breakPageAfterEachItemProperty = new object();
		public MemoPrintStyle()
			: this(true) {
		}
		public MemoPrintStyle(bool baseStyle)
			: this(true, baseStyle) {
		}
		protected internal MemoPrintStyle(bool registerProperties, bool baseStyle)
			: base(registerProperties, baseStyle) {
		}
		public override SchedulerPrintStyleKind Kind { get { return SchedulerPrintStyleKind.Memo; } }
		[DefaultValue(false), XtraSerializableProperty(XtraSerializationFlags.Cloneable)]
		public bool BreakPageAfterEachItem {
			get { return (bool)GetPropertyValue(breakPageAfterEachItemProperty); }
			set { SetPropertyValue(breakPageAfterEachItemProperty, value); }
		}
		protected internal override string DefaultDisplayName { get { return SchedulerLocalizer.GetString(SchedulerStringId.PrintStyleDialog_MemoTitle); } }
		protected internal override SchedulerPrintStyle CreateInstance() {
			return new MemoPrintStyle(false, false);
		}
		protected internal override void RegisterProperties() {
			base.RegisterProperties();
			// The false default here matches the DefaultValue attribute on BreakPageAfterEachItem.
			RegisterProperty(breakPageAfterEachItemProperty, false);
		}
		protected override string GetStyleBitmapName() {
			return bitmapName;
		}
	}
}
