/*
 * Adds a page-layout setting, defaulting to one page, to the appointment-height print style. It is
 * stored in the shared property bag under a private static key and registered after the base class
 * registers its own properties.
 */
namespace CYMENEX.XtraScheduler.Printing {
	using System.ComponentModel;
	using CYMENEX.Utils.Serializing;

	#region LayoutPrintStyle (abstract class)
	public abstract class LayoutPrintStyle : PrintStyleWithAppointmentHeight {
		static readonly object layoutProperty = new object();
		protected internal LayoutPrintStyle(bool registerProperties, bool baseStyle)
			: base(registerProperties, baseStyle) {
		}
		[DefaultValue(PageLayout.OnePage), XtraSerializableProperty(XtraSerializationFlags.AllowDefault)]
		public PageLayout Layout {
			get { return (PageLayout)GetPropertyValue(layoutProperty); }
			set { SetPropertyValue(layoutProperty, value); }
		}
		protected internal override void RegisterProperties() {
			base.RegisterProperties();
			RegisterProperty(layoutProperty, PageLayout.OnePage);
		}
	}
	#endregion
}
