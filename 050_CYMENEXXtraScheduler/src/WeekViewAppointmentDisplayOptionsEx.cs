/*
 * Week View appointment display options that add an HTML-text switch and change defaults to Custom
 * status display, Custom time display and interspacing -1. The constant
 * DefaultAppointmentInterspacing feeds the constructor, the DefaultValue attribute and Reset,
 * which keeps the three in step. Most added properties forward to base members; only AllowHtmlText
 * has its own state and its own OnChanged notification.
 */
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraScheduler.Text.Backport;
using System.ComponentModel;
using CYMENEX.XtraScheduler.Text.Html;

namespace CYMENEX.XtraScheduler {
	public class WeekViewAppointmentDisplayOptionsEx : WeekViewAppointmentDisplayOptions {
		/// <summary>
		/// Used by the constructor, the attribute and Reset, so changing it changes all three.
		/// </summary>
		internal const int DefaultAppointmentInterspacing = -1;
		bool allowHtmlText;
		public WeekViewAppointmentDisplayOptionsEx()
			: base() {
			this.StatusDisplayType = AppointmentStatusDisplayType.Custom;
			this.AppointmentInterspacing = DefaultAppointmentInterspacing;
		}
		/// <summary>
		/// Overridden only so the attribute reports -1 as the default.
		/// </summary>
		[DefaultValue(DefaultAppointmentInterspacing), AutoFormatEnable, XtraSerializableProperty(), Category(SRCategoryNames.Appearance), NotifyParentProperty(true), Description("")]
		public override int AppointmentInterspacing {
			get { return base.AppointmentInterspacing; }
			set { base.AppointmentInterspacing = value; }
		}
		[DefaultValue(false), XtraSerializableProperty(), Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets whether Week View appointments should draw truncated images when these appointments are too small to display their images entirely.")]
		public bool ShowClippedImages {
			// Forwards to the base's internal flag with no extra change check or event.
			get { return base.ShowClippedImagesInternal; }
			set { base.ShowClippedImagesInternal = value; }
		}
		[DefaultValue(false), XtraSerializableProperty(), Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets whether Week View appointments should draw their text strings even when there is not enough space to do that.")]
		public bool ShowClippedText {
			get { return base.ShowClippedTextInternal; }
			set { base.ShowClippedTextInternal = value; }
		}
		[DefaultValue(false), XtraSerializableProperty(), Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets whether to parse HTML tags that allow you to format the text in appointments.")]
		public bool AllowHtmlText {
			get { return allowHtmlText; }
			set {
				if(allowHtmlText == value)
					return;
				allowHtmlText = value;
				// The field is already flipped, so !allowHtmlText is the old value. For example,
				// going from true to false reports old true and new false.
				OnChanged(new BaseOptionChangedEventArgs("AllowHtmlText", !allowHtmlText, allowHtmlText));
			}
		}
		/// <summary>
		/// Overridden to make the base property visible in property grids and designer
		/// serialization with a default of true; the value itself stays in the base.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(true), XtraSerializableProperty(), Category(SRCategoryNames.Appearance), NotifyParentProperty(true)]
		[Description("Gets or sets whether to display appointment status strip vertically on the left or horizontally at the top.")]
		public override bool ShowAppointmentStatusVertically {
			get { return base.ShowAppointmentStatusVertically; }
			set { base.ShowAppointmentStatusVertically = value; }
		}
		[DefaultValue(AppointmentStatusDisplayType.Custom)]
		public override AppointmentStatusDisplayType StatusDisplayType { get { return base.StatusDisplayType; } set { base.StatusDisplayType = value; } }
		/// <summary>
		/// Status and time display both default to Custom for this view.
		/// </summary>
		internal override AppointmentStatusDisplayType DefaultStatusDisplayType { get { return AppointmentStatusDisplayType.Custom; } }
		protected internal override AppointmentTimeDisplayType DefaultTimeDisplayType { get { return AppointmentTimeDisplayType.Custom; } }
		/// <summary>
		/// base.Reset may restore the base's own interspacing, so the -1 default is set again
		/// afterwards, and AllowHtmlText goes back to its false default.
		/// </summary>
		public override void Reset() {
			base.Reset();
			this.AppointmentInterspacing = DefaultAppointmentInterspacing;
			this.AllowHtmlText = false;
		}
		public override void Assign(BaseOptions options) {
			// Base settings are copied first. AllowHtmlText is taken only when the source is of
			// this type; otherwise it keeps its current value.
			base.Assign(options);
			WeekViewAppointmentDisplayOptionsEx from = options as WeekViewAppointmentDisplayOptionsEx;
			if(from != null)
				this.AllowHtmlText = from.AllowHtmlText;
		}
	}
}
