/*
 * Display settings for Timeline View appointments that add HTML text, stretching, status-strip
 * orientation and height bounds to the base options. Each setter of its own fields returns early
 * when the value is unchanged; otherwise it stores the value and reports the old and new values
 * through OnChanged. The constructor, Reset and the DefaultValue attributes use the same defaults:
 * Custom status display, a vertical status strip, interspacing -1, heights 0 and GrowOnly
 * stretching. Assign copies the base settings, then copies the extra ones only from a source of
 * this same type.
 */
using System.ComponentModel;
using System.Linq;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Text.Backport;
using CYMENEX.XtraScheduler.Text.Html;

namespace CYMENEX.XtraScheduler
{
	[
	TypeConverter("CYMENEX.XtraScheduler.Design.TimelineViewAppointmentDisplayOptionsExTypeConverter, CYMENEX.XtraScheduler.Design")
	]
	public class TimelineViewAppointmentDisplayOptionsEx : TimelineViewAppointmentDisplayOptions
	{
		#region Fields
		/// <summary>
		/// Set to true in the constructor, matching the DefaultValue(true) of its property.
		/// </summary>
		bool showAppointmentStatusVertically;
		bool stretchAppointments;
		/// <summary>
		/// Not set in the constructor; Reset sets it to GrowOnly explicitly.
		/// </summary>
		StretchAppointmentsMode stretchAppointmentsMode;
		bool allowHtmlText;
		/// <summary>
		/// Height bounds default to 0, and the setters reject negative values.
		/// </summary>
		int appointmentMinHeight;
		int appointmentMaxHeight;
		#endregion
		public TimelineViewAppointmentDisplayOptionsEx()
		{
			// Set through the property so the base stores Custom, the value the override's
			// DefaultValue attribute declares.
			this.StatusDisplayType = AppointmentStatusDisplayType.Custom;
			this.showAppointmentStatusVertically = true;
			this.AppointmentInterspacing = -1;
		}
		/// <summary>
		/// Overridden only to attach a DefaultValue of -1, matching the constructor and Reset, so
		/// designers and serialization treat -1 as unchanged.
		/// </summary>
		[DefaultValue(-1), AutoFormatEnable, XtraSerializableProperty, Category(SRCategoryNames.Appearance), NotifyParentProperty(true), Description("")]
		public override int AppointmentInterspacing
		{
			get { return base.AppointmentInterspacing; }
			set { base.AppointmentInterspacing = value; }
		}
		[DefaultValue(false), XtraSerializableProperty, Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets whether Timeline View appointments should draw truncated images when these appointments are too small to display their images entirely.")]
		public bool ShowClippedImages
		{
			// Exposes the base's internal clipped-image flag and adds no change check or event of
			// its own.
			get { return base.ShowClippedImagesInternal; }
			set { base.ShowClippedImagesInternal = value; }
		}
		[DefaultValue(false), XtraSerializableProperty, Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets whether Timeline View appointments should draw their text strings even when there is not enough space to do that.")]
		public bool ShowClippedText
		{
			get { return base.ShowClippedTextInternal; }
			set { base.ShowClippedTextInternal = value; }
		}
		[DefaultValue(false), XtraSerializableProperty, Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets whether to parse HTML tags that allow you to format the text in appointments.")]
		public bool AllowHtmlText
		{
			get { return allowHtmlText; }
			set
			{
				if (allowHtmlText == value)
					return;
				allowHtmlText = value;
				// The field has already been flipped, so !allowHtmlText is the old value. Going
				// from false to true reports old false and new true.
				OnChanged(new BaseOptionChangedEventArgs("AllowHtmlText", !allowHtmlText, allowHtmlText));
			}
		}
		[DefaultValue(true), XtraSerializableProperty, Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets whether to display appointment status strip vertically on the left or horizontally at the top.")]
		public virtual bool ShowAppointmentStatusVertically
		{
			get { return showAppointmentStatusVertically; }
			set
			{
				// Compares through the property getter, which reads the same backing field.
				if (ShowAppointmentStatusVertically == value)
					return;
				bool oldValue = showAppointmentStatusVertically;
				showAppointmentStatusVertically = value;
				OnChanged(new BaseOptionChangedEventArgs("ShowAppointmentStatusVertically", oldValue, showAppointmentStatusVertically));
			}
		}
		[DefaultValue(false), XtraSerializableProperty, Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets whether Timeline View appointments should automatically stretch to occupy the entire time cell height. " +
		"When this property is enabled, you can also use the " +
		"AppointmentDisplayOptions.StretchAppointmentsMode property to specify whether appointments can also shrink to prevent the “More Appointments” button from being displayed.")]
		public bool StretchAppointments
		{
			get { return stretchAppointments; }
			set
			{
				if (StretchAppointments == value)
					return;
				bool oldValue = stretchAppointments;
				stretchAppointments = value;
				OnChanged(new BaseOptionChangedEventArgs("StretchAppointments", oldValue, stretchAppointments));
			}
		}
		[DefaultValue(StretchAppointmentsMode.GrowOnly), XtraSerializableProperty, Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("When a Scheduler cell has too many appointments, the Scheduler hides some of them under the “More Appointments” button to maintain readability. This property allows you to force the Scheduler cells to display all of their appointments. This property is in effect only when the AppointmentDisplayOptions.StretchAppointments setting is on.")]
		public StretchAppointmentsMode StretchAppointmentsMode
		{
			get { return stretchAppointmentsMode; }
			set
			{
				if (stretchAppointmentsMode == value)
					return;
				StretchAppointmentsMode oldValue = stretchAppointmentsMode;
				stretchAppointmentsMode = value;
				// Both values are enum members, passed as the old and new values for listeners of
				// OnChanged.
				OnChanged(new BaseOptionChangedEventArgs("StretchAppointmentsMode", oldValue, stretchAppointmentsMode));
			}
		}
		[DefaultValue(0), XtraSerializableProperty, Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets the minimum appointment height. This property is in effect when appointments can automatically resize based on their content (the AppointmentDisplayOptions.AppointmentAutoHeight property is enabled).")]
		public int AppointmentMinHeight
		{
			get { return appointmentMinHeight; }
			set
			{
				// The range check runs before the equality check, so a negative value throws even
				// when it would change nothing.
				if (value < 0)
					Exceptions.ThrowArgumentException("AppointmentMinHeight", value);
				if (appointmentMinHeight == value)
					return;
				int oldValue = appointmentMinHeight;
				appointmentMinHeight = value;
				OnChanged(new BaseOptionChangedEventArgs("AppointmentMinHeight", oldValue, appointmentMinHeight));
			}
		}
		[DefaultValue(0), XtraSerializableProperty, Category(SRCategoryNames.Appearance), NotifyParentProperty(true),
		Description("Gets or sets the maximum appointment height. This property is in effect when appointments can automatically resize based on their content (the AppointmentDisplayOptions.AppointmentAutoHeight property is enabled).")]
		public int AppointmentMaxHeight
		{
			get { return appointmentMaxHeight; }
			set
			{
				// Same non-negative rule as AppointmentMinHeight.
				if (value < 0)
					Exceptions.ThrowArgumentException("AppointmentMaxHeight", value);
				if (appointmentMaxHeight == value)
					return;
				int oldValue = appointmentMaxHeight;
				appointmentMaxHeight = value;
				OnChanged(new BaseOptionChangedEventArgs("AppointmentMaxHeight", oldValue, appointmentMaxHeight));
			}
		}
		/// <summary>
		/// Redeclared to carry a DefaultValue of Custom, the value the constructor sets.
		/// </summary>
		[DefaultValue(AppointmentStatusDisplayType.Custom)]
		public override AppointmentStatusDisplayType StatusDisplayType { get { return base.StatusDisplayType; } set { base.StatusDisplayType = value; } }
		/// <summary>
		/// Both defaults the base relies on are Custom for this view.
		/// </summary>
		internal override AppointmentStatusDisplayType DefaultStatusDisplayType { get { return AppointmentStatusDisplayType.Custom; } }
		protected internal override AppointmentTimeDisplayType DefaultTimeDisplayType { get { return AppointmentTimeDisplayType.Custom; } }
		public override void Reset()
		{
			// base.Reset runs first, then each extra setting is restored through its setter, which
			// raises OnChanged only for a value that actually changes.
			base.Reset();
			this.AppointmentInterspacing = -1;
			this.AppointmentMinHeight = 0;
			this.AppointmentMaxHeight = 0;
			this.AllowHtmlText = false;
			this.StretchAppointments = false;
			this.StretchAppointmentsMode = StretchAppointmentsMode.GrowOnly;
			this.ShowAppointmentStatusVertically = true;
		}
		public override void Assign(BaseOptions options)
		{
			// EndUpdate sits in finally, so it runs even if a setter throws, for example on a
			// negative height read from the source.
			this.BeginUpdate();
			try
			{
				base.Assign(options);
				// A source of another options type copies only the base settings. AllowHtmlText,
				// stretching and status orientation are copied only from a source of this type.
				TimelineViewAppointmentDisplayOptionsEx from = options as TimelineViewAppointmentDisplayOptionsEx;
				if (from != null)
				{
					// AutoAdjustForeColor and both height bounds are also taken from the source
					// here.
					this.AutoAdjustForeColor = from.AutoAdjustForeColor;
					this.AppointmentMinHeight = from.AppointmentMinHeight;
					this.AppointmentMaxHeight = from.AppointmentMaxHeight;
					this.AllowHtmlText = from.AllowHtmlText;
					this.StretchAppointments = from.StretchAppointments;
					this.StretchAppointmentsMode = from.StretchAppointmentsMode;
					this.ShowAppointmentStatusVertically = from.ShowAppointmentStatusVertically;
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
	}
}
