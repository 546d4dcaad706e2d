/*
 * Gathers small shared scheduler types: mapping kinds for label and status columns, scroll and
 * split indicator kinds, and event handler delegates. It also holds a flag set of actions for a
 * week days check editor, embedded resource names for SVG images and icons, XML name constants for
 * label and status collections, and contracts for an in-place subject editor and context items.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Utils.Drawing.Design;
using System.ComponentModel.Design;
using CYMENEX.XtraEditors.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;
using System.Security.Principal;
#endregion
namespace CYMENEX.XtraScheduler.Native {
	#region AppointmentLabelMappingType
	/// <summary>
	/// Members mirror the LabelSR names Id, DisplayName, MenuCaption and Color, while the status
	/// variant below swaps Color for Brush.
	/// </summary>
	public enum AppointmentLabelMappingType {
		Id,
		DisplayName,
		MenuCaption,
		Color
	}
	#endregion
	#region AppointmentStatusMappingType
	public enum AppointmentStatusMappingType {
		Id,
		DisplayName,
		MenuCaption,
		Brush
	}
	#endregion
}
namespace CYMENEX.XtraScheduler.Native {
	#region ScrollType
	/// <summary>
	/// None is the last member, so its value is 2, not 0; a default ScrollType value is Resources.
	/// </summary>
	public enum ScrollType {
		Resources,
		DateTime,
		None
	}
	#endregion
	#region DateTimeScrollEventHandler
	public delegate void DateTimeScrollEventHandler(object sender, DateTimeScrollEventArgs e);
	#endregion
	#region SplitIndicatorType
	public enum SplitIndicatorType {
		Vertical,
		Horizontal
	}
	#endregion
	#region SchedulerPrintStylePropertyValidationCallback
	public delegate void SchedulerPrintStylePropertyValidationCallback(object property, object value);
	#endregion
	#region WeekDaysCheckEditActions
	/// <summary>
	/// Each action is a separate bit from 0x01 to 0x40, so several combine with bitwise OR and are
	/// tested with a mask or HasFlag; None is 0 and matches no action.
	/// </summary>
	[Flags]
	public enum WeekDaysCheckEditActions {
		None = 0x00,
		ClearCheckControls = 0x01,
		CreateCheckControls = 0x02,
		UpdateCheckControls = 0x04,
		UpdateCheckControlsState = 0x08,
		RecalcLayout = 0x10,
		RaiseWeekDaysChanged = 0x20,
		UpdateCheckWeekDays = 0x40
	}
} 
#endregion
namespace CYMENEX.XtraScheduler.Native {
	#region SchedulerSvgImageNames
	public static class SchedulerSvgImageNames {
		/// <summary>
		/// ResourceImagePath is the common prefix of every other name here; each full name adds the
		/// image name and the .svg extension.
		/// </summary>
		public const string ResourceImagePath = "CYMENEX.XtraScheduler.SvgImages";
		public const string NewAppointment = @"CYMENEX.XtraScheduler.SvgImages.NewAppointment.svg";
		public const string RecurringAppointment = @"CYMENEX.XtraScheduler.SvgImages.RecurringAppointment.svg";
		public const string NewRecurringAppointment = @"CYMENEX.XtraScheduler.SvgImages.NewRecurringAppointment.svg";
		public const string GoToDate = @"CYMENEX.XtraScheduler.SvgImages.GoToDate.svg";
		public const string Reminder = @"CYMENEX.XtraScheduler.SvgImages.Reminder.svg";
	}
	#endregion
	#region SchedulerIconNames
	public static class SchedulerIconNames {
		/// <summary>
		/// Icon names follow the same prefix pattern with the .ico extension; this list has
		/// Appointment and Delete and lacks NewRecurringAppointment, unlike the SVG list.
		/// </summary>
		public const string ResourceImagePath = "CYMENEX.XtraScheduler.Images";
		public const string Appointment = @"CYMENEX.XtraScheduler.Images.Appointment.ico";
		public const string RecurringAppointment = @"CYMENEX.XtraScheduler.Images.RecurringAppointment.ico";
		public const string GoToDate = @"CYMENEX.XtraScheduler.Images.GoToDate.ico";
		public const string Reminder = @"CYMENEX.XtraScheduler.Images.Reminder.ico";
		public const string Delete = @"CYMENEX.XtraScheduler.Images.Delete.ico";
	}
	#endregion
	#region SchedulerViewEventHandler
	public delegate void SchedulerViewEventHandler(object sender, SchedulerViewEventArgs e);
	#endregion
	#region SchedulerViewCancelEventHandler
	public delegate void SchedulerViewCancelEventHandler(object sender, SchedulerViewCancelEventArgs e);
	#endregion
}
namespace CYMENEX.XtraScheduler.Native {
	#region AppointmentLabelSR
	public static class LabelSR {
		#region Members
		/// <summary>
		/// XmlCollectionName is Items here and in StatusSR, so only XmlElementName differs between
		/// label and status XML.
		/// </summary>
		public const string XmlCollectionName = "Items";
		public const string XmlElementName    = "AppointmentLabel";
		public const string Id                = "Id";
		public const string DisplayName       = "DisplayName";
		public const string MenuCaption       = "MenuCaption";
		public const string Color             = "Color";
		#endregion
	}
	#endregion
	#region AppointmentStatusSR
	public static class StatusSR {
		#region Members
		public const string XmlCollectionName = "Items";
		public const string XmlElementName    = "AppointmentStatus";
		public const string Id                = "Id";
		public const string DisplayName       = "DisplayName";
		public const string MenuCaption       = "MenuCaption";
		public const string Brush             = "Brush";
		#endregion
	}
	#endregion
	#region IInplaceEditor
	/// <summary>
	/// Dispose is declared directly rather than through IDisposable, so a using statement cannot
	/// take an IInplaceEditor without a cast.
	/// </summary>
	public interface IInplaceEditor {
		void Initialize(SchedulerInplaceEditorEventArgs inplaceEditorArgs);
		void Activate(string subject, bool isNewAppointment);
		void Deactivate();
		void Dispose();
		void SetBounds(Rectangle bounds);
		string GetSubject();
		event EventHandler LostFocus;
		event KeyEventHandler KeyDown;
		event MouseEventHandler CloseButtonClick;
	}
	#endregion
}
namespace CYMENEX.XtraScheduler.Native {
	#region ISchedulerSupportContextItems
	/// <summary>
	/// Lets a scheduler object carry a settable context item object.
	/// </summary>
	public interface ISchedulerSupportContextItems {
		SupportContextItemObject SupportContextItemObject { get; set; }
	}
	#endregion
}
