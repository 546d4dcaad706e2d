/*
 * Declares the scheduler's core enumerations: appointment kind, daylight-saving handling, color
 * and date-time saving modes, and custom field value types. It also declares a cancellable
 * property-changing delegate and the appointment dependency contract.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Xml;
using CYMENEX.XtraScheduler.Xml.Native;
using System;
using System.Drawing;

namespace CYMENEX.XtraScheduler {
	public enum DstBehaviorType {
		AlertAfterDstShift = 0,
		Update = 1,
		Dismiss = 2,
		Alert = 3
	};
	/// <summary>
	/// These numeric values are persisted: AppointmentTypeMapping writes the type as an integer, so
	/// a Pattern is stored as 1.
	/// </summary>
	public enum AppointmentType {
		Normal = 0,
		Pattern = 1,
		Occurrence = 2,
		ChangedOccurrence = 3,
		DeletedOccurrence = 4
	}
	public enum ColorSavingType {
		OleColor = 0,
		ArgbColor = 1,
		Color = 2
	}
	public enum DateTimeSavingMode {
		Appointment = 0,
		Storage = 1,
		Utc = 2
	}
	public enum FieldValueType {
		Integer = 1,
		Decimal = 2,
		DateTime = 3,
		String = 4,
		Boolean = 5,
		Object = 6
	}
    public delegate void CancellablePropertyChangingEventHandler(object sender, CancellablePropertyChangingEventArgs e);
	/// <summary>
	/// A dependency links two appointments by id. ParentId and DependentId are read-only, while the
	/// link Type can be changed.
	/// </summary>
	public interface AppointmentDependency : IPersistentObject, CYMENEX.Utils.IBatchUpdateable, IDisposable, IIdProvider {
		AppointmentDependencyType Type { get; set; }
		object ParentId { get; }
		object DependentId { get; }
	}
	public enum AppointmentDependencyType {
		FinishToStart,
		StartToStart,
		FinishToFinish,
		StartToFinish
	}
}
