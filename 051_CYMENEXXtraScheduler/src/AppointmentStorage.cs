/*
 * Declares the contract of an appointment store. It extends the generic persistent-object storage
 * with label and status sub-storages, appointment-specific mappings, creation overloads and XML
 * load and save. Appointments come from CreateAppointment, and SetAppointmentFactory installs an
 * IAppointmentFactory to take over that creation. Dependencies are built by a separate factory.
 * IIdProvider lets mapping code assign an id after construction, as AppointmentIdMapping does.
 */
using System;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.StorageUtils;

using CYMENEX.Data.Filtering;
using CYMENEX.Data.Helpers;
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler.Localization.Internal;
using CYMENEX.XtraScheduler.Utils;
using CYMENEX.XtraScheduler.Xml;

#pragma warning disable 1591

namespace CYMENEX.XtraScheduler {
	using System.IO;



	public interface IAppointmentStorageBase : IPersistentObjectStorage<Appointment> {
		IAppointmentLabelStorage Labels { get; }
		IAppointmentStatusStorage Statuses { get; }

		/// <summary>
		/// These get-only members hide the base interface's Mappings and CustomFieldMappings with
		/// appointment-specific types. Code that holds only the base interface still sees the
		/// generic, settable ones.
		/// </summary>
		AppointmentMappingInfo Mappings { get; }
		AppointmentCustomFieldMappingCollection CustomFieldMappings { get; }

		bool ResourceSharing { get; set; }
        [
        Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Advanced)
        ]
		AppointmentCollection Items { get; }

		[
		Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Advanced)
		]
		bool SupportsRecurrence { get; }

		[
		Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Advanced)
		]
		bool SupportsReminders { get; }


		void SetAppointmentFactory(IAppointmentFactory factory);

		bool IsNewAppointment(Appointment appointment);

		int Add(Appointment appointment);
		void AddRange(Appointment[] items);
		void Remove(Appointment apt);

		bool Contains(Appointment apt);

		Appointment GetAppointmentById(Object id);

		/// <summary>
		/// Each overload starts from an AppointmentType. The others add either an end time or a
		/// duration, and optionally a subject.
		/// </summary>
		Appointment CreateAppointment(AppointmentType type);
		Appointment CreateAppointment(AppointmentType type, DateTime start, DateTime end);
		Appointment CreateAppointment(AppointmentType type, DateTime start, TimeSpan duration);
		Appointment CreateAppointment(AppointmentType type, DateTime start, DateTime end, string subject);
		Appointment CreateAppointment(AppointmentType type, DateTime start, TimeSpan duration, string subject);

		void LoadFromXml(Stream stream);
		void LoadFromXml(string fileName);
		void SaveToXml(Stream stream);
		void SaveToXml(string fileName);
		event SchedulerUnhandledExceptionEventHandler LoadException;
	}

	#region IAppointmentFactory
	public interface IAppointmentFactory {
		Appointment CreateAppointment(AppointmentType type);
	}
	#endregion

	#region IAppointmentDependencyFactory
	public interface IAppointmentDependencyFactory {
		AppointmentDependency CreateAppointmentDependency(object parentId, object dependentId);
		AppointmentDependency CreateAppointmentDependency(object parentId, object dependentId, AppointmentDependencyType type);
	}
	#endregion


    #region IIdProvider
    /// <summary>
    /// Lets an id be assigned after an object exists. AppointmentIdMapping casts an appointment to
    /// this interface to write the mapped Id.
    /// </summary>
    public interface IIdProvider {
        void SetId(object id);
    }
    #endregion
}
