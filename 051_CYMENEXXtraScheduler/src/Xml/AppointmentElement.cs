/*
 * Converts scheduler appointments to and from XML. AppointmentXmlPersistenceHelper writes one
 * appointment as an attribute and element context, and AppointmentXmlLoader reads such a node back
 * into a new appointment inside a BeginUpdate/EndUpdate batch. For whole collections,
 * AppointmentCollectionXmlPersistenceHelper writes the base appointments together with each
 * pattern's exceptions. On reading, it hands the child nodes to AppointmentLoaderXmlProvider and
 * lets AppointmentCollectionLoaderRecurrence fill the storage's Items by node index. Writing and
 * reading both shift Start and End according to the storage's DateTimeSavingMode whenever a time
 * zone engine is present.
 */
using System;
using System.Xml;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Data;
using CYMENEX.XtraScheduler.Native;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Data.Common;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler.Xml {
	#region AppointmentContextElement
	public class AppointmentContextElement : XmlContextItem {
		IAppointmentStorageBase storage;
		public AppointmentContextElement(Appointment appointment, IAppointmentStorageBase storage)
			: base("Appointment", appointment, null) {
			this.storage = storage;
		}
		protected Appointment Appointment { get { return (Appointment)Value; } }
		protected IAppointmentStorageBase Storage { get { return storage; } }
		public override string ValueToString() {
			AppointmentXmlPersistenceHelper helper = new AppointmentXmlPersistenceHelper(Appointment, Storage);
			return helper.ToXml();
		}
	}
	#endregion
	#region AppointmentXmlPersistenceHelper
	public class AppointmentXmlPersistenceHelper : SchedulerXmlPersistenceHelper {
		IAppointmentStorageBase storage;
		Appointment appointment;
		public AppointmentXmlPersistenceHelper(Appointment appointment, IAppointmentStorageBase storage) {
			this.appointment = appointment;
			this.storage = storage;
		}
		public IAppointmentStorageBase Storage { get { return storage; } }
		protected Appointment Appointment { get { return appointment; } }
		/// <summary>
		/// Without a storage, Storage mode is assumed, so Start and End are written exactly as the
		/// appointment holds them.
		/// </summary>
		DateTimeSavingMode DateTimeSavingMode { get { return storage != null ? storage.Mappings.DateTimeSavingMode : DateTimeSavingMode.Storage; } }
		protected override IXmlContext GetXmlContext() {
			XmlContext result = new XmlContext("Appointment");
			result.Attributes.Add(new SchedulerObjectContextAttribute("Id", Appointment.Id, null));
			result.Attributes.Add(new IntegerContextAttribute("Version", 1, 0));
			// Type is written as its integer value, and the loader casts it back with 0 as the
			// fallback.
			result.Attributes.Add(new IntegerContextAttribute("Type", (int)Appointment.Type, 0));
			TimeZoneEngine tze = ((IInternalAppointment)Appointment).TimeZoneEngine;
			DateTimeSavingMode dateTimeSavingMode = DateTimeSavingMode;
			// In Storage mode, or with no time zone engine, times are written unchanged. Otherwise
			// they are converted out of operation time into UTC for Utc mode, or into the
			// appointment's own TimeZoneId for any other mode. AppointmentXmlLoader reverses this
			// with ToOperationTime.
			if(tze == null || dateTimeSavingMode == DateTimeSavingMode.Storage) {
				result.Attributes.Add(new DateTimeContextAttribute("Start", Appointment.Start, DateTime.MinValue));
				result.Attributes.Add(new DateTimeContextAttribute("End", Appointment.End, DateTime.MinValue + TimeInterval.DefaultDuration));
			} else {
				string tzID = dateTimeSavingMode == DateTimeSavingMode.Utc ? TimeZoneInfo.Utc.Id : Appointment.TimeZoneId;
				result.Attributes.Add(new DateTimeContextAttribute("Start", tze.FromOperationTime(Appointment.Start, tzID), DateTime.MinValue));
				result.Attributes.Add(new DateTimeContextAttribute("End", tze.FromOperationTime(Appointment.End, tzID), DateTime.MinValue + TimeInterval.DefaultDuration));
			}
			result.Attributes.Add(new StringContextAttribute("TimeZoneId", Appointment.TimeZoneId, string.Empty));
			result.Attributes.Add(new BooleanContextAttribute("AllDay", Appointment.AllDay, false));
			result.Attributes.Add(new StringContextAttribute("Description", Appointment.Description, string.Empty));
			// Label and Status go through CreateObjectIdContextItem so that a null key can still
			// be written and later read back as null.
			result.Attributes.Add(CreateObjectIdContextItem("Label", Appointment.LabelKey));
			result.Attributes.Add(new StringContextAttribute("Location", Appointment.Location, string.Empty));
			result.Attributes.Add(new IntegerContextAttribute("PercentComplete", Appointment.PercentComplete, 0));
			// A pattern writes its full recurrence info. Any other recurring appointment writes
			// only a reference made of the pattern's recurrence id and its own recurrence index,
			// which the loader reads back from a RecurrenceInfo child.
			if(Appointment.IsRecurring) {
				if(Appointment.Type == AppointmentType.Pattern)
					result.Elements.Add(CreateRecurrenceInfoContextElement());
				else
					result.Elements.Add(CreatePatternReferenceContextElement());
			}
			if(Appointment.HasReminder)
				result.Elements.Add(CreateReminderCollectionContextElement());
			// Resource ids are written only for base appointments. More than one id becomes a
			// child collection, and zero or one id becomes a single ResourceId attribute.
			if(Appointment.IsBase) {
				if(Appointment.ResourceIds.Count > 1)
					result.Elements.Add(CreateAppointmentResourceIdCollectionContextElement());
				else
					result.Attributes.Add(new SchedulerObjectContextAttribute("ResourceId", Appointment.ResourceId, EmptyResourceId.Id));
			}
			result.Attributes.Add(CreateObjectIdContextItem("Status", Appointment.StatusKey));
			result.Attributes.Add(new StringContextAttribute("Subject", Appointment.Subject, string.Empty));
			// Custom fields need the storage's actual mappings, so they are left out entirely when
			// there is no storage.
			if(Storage != null)
				AddCustomFieldsToContext(result, Appointment.CustomFields, ((IInternalAppointmentStorage)Storage).ActualMappings);
			return result;
		}
		XmlContextItem CreateObjectIdContextItem(string name, object id) {
			// With Base64 object serialization switched on, a null id is written as the literal
			// string "{NULL}". ReadObjectId in the loader turns that marker back into null.
			if(SchedulerCompatibility.Base64XmlObjectSerialization && id == null)
				return new StringContextAttribute(name, "{NULL}", null);
			return new SchedulerObjectContextAttribute(name, id, null);
		}
		public override ObjectXmlLoader CreateObjectXmlLoader(XmlNode root) {
			return new AppointmentXmlLoader(root, Storage);
		}
		protected virtual IXmlContextItem CreateReminderCollectionContextElement() {
			return new ReminderCollectionContextElement(Appointment);
		}
		protected virtual IXmlContextItem CreateAppointmentResourceIdCollectionContextElement() {
			return new AppointmentResourceIdCollectionContextElement(Appointment.ResourceIds);
		}
		protected virtual IXmlContextItem CreateRecurrenceInfoContextElement() {
			return new RecurrenceInfoContextElement(Appointment);
		}
		protected virtual IXmlContextItem CreatePatternReferenceContextElement() {
			return new PatternReferenceContextElement(new PatternReference(Appointment.RecurrenceInfo.Id, Appointment.RecurrenceIndex));
		}
		public static Appointment ObjectFromXml(IAppointmentStorageBase storage, string xml) {
			return ObjectFromXml(storage, SchedulerXmlUnsafeReader.GetDocumentElement(xml));
		}
		public static Appointment ObjectFromXml(IAppointmentStorageBase storage, XmlNode root) {
			// The helper is built with a null appointment because reading only needs the storage.
			// The result of FromXmlNode is cast to Appointment.
			AppointmentXmlPersistenceHelper helper = new AppointmentXmlPersistenceHelper(null, storage);
			return (Appointment)helper.FromXmlNode(root);
		}
	}
	#endregion
	#region AppointmentCollectionXmlPersistenceHelper
	public class AppointmentCollectionXmlPersistenceHelper : CollectionXmlPersistenceHelper {
		IAppointmentStorageBase storage;
		/// <summary>
		/// storage must not be null, because its Items collection is passed to the base constructor
		/// before the field is set.
		/// </summary>
		public AppointmentCollectionXmlPersistenceHelper(IAppointmentStorageBase storage)
			: base(storage.Items) {
			this.storage = storage;
		}
		protected override string XmlCollectionName { get { return "Items"; } }
		protected IAppointmentStorageBase Storage { get { return storage; } }
		protected AppointmentBaseCollection Appointments { get { return Storage.Items; } }
		public static AppointmentBaseCollection ObjectFromXml(IAppointmentStorageBase storage, string xml) {
			return ObjectFromXml(storage, SchedulerXmlUnsafeReader.GetDocumentElement(xml));
		}
		public static AppointmentBaseCollection ObjectFromXml(IAppointmentStorageBase storage, XmlNode root) {
			AppointmentCollectionXmlPersistenceHelper helper = new AppointmentCollectionXmlPersistenceHelper(storage);
			return (AppointmentBaseCollection)helper.FromXmlNode(root);
		}
		protected override ObjectCollectionXmlLoader CreateObjectCollectionXmlLoader(XmlNode root) {
			return null;
		}
		protected override IXmlContext CreateXmlContext() {
			IXmlContext result = base.CreateXmlContext();
			((XmlContext)result).XmlDocumentHeader = true;
			return result;
		}
		/// <summary>
		/// Non-base appointments are skipped at the top level. A pattern with exceptions is written
		/// first, followed by each of its exceptions taken from PatternExceptions, so exceptions
		/// reach the output only through their pattern.
		/// </summary>
		protected override void AddItemToContext(object item, IXmlContext context) {
			Appointment apt = (Appointment)item;
			if(!apt.IsBase)
				return;
			base.AddItemToContext(item, context);
			if(apt.Type == AppointmentType.Pattern && apt.HasExceptions) {
				foreach(Appointment exceptionApt in ((IInternalAppointment)apt).PatternExceptions)
					base.AddItemToContext(exceptionApt, context);
			}
		}
		protected override IXmlContextItem CreateXmlContextItem(object obj) {
			return new AppointmentContextElement((Appointment)obj, Storage);
		}
		/// <summary>
		/// Parsing takes the root's child nodes as the object list and loads them into the storage.
		/// It returns the storage's own Items collection rather than a new one.
		/// </summary>
		public override object ParseXmlDocument(XmlNode root) {
			IAppointmentLoaderProvider provider = CreateProvider(XmlDocumentHelper.GetChildren(root));
			AppointmentCollectionLoader loader = CreateLoader(provider);
			// The exception handler is attached only while loading runs. Removing it with a new
			// delegate instance works because delegates compare equal by target and method.
			loader.OnException += new SchedulerUnhandledExceptionEventHandler(OnLoaderException);
			try {
				loader.LoadAppointments();
			} finally {
				loader.OnException -= new SchedulerUnhandledExceptionEventHandler(OnLoaderException);
			}
			return Appointments;
		}
		protected virtual AppointmentCollectionLoaderRecurrence CreateLoader(IAppointmentLoaderProvider provider) {
			return new AppointmentCollectionLoaderRecurrence(provider, Storage);
		}
		protected virtual AppointmentLoaderXmlProvider CreateProvider(DXXmlNodeCollection nodes) {
			return new AppointmentLoaderXmlProvider(nodes);
		}
		void OnLoaderException(object sended, SchedulerUnhandledExceptionEventArgs e) {
			// With no storage, load exceptions stay unhandled. Otherwise RaiseLoadException on the
			// storage decides whether each one counts as handled.
			if(Storage == null) return;
			e.Handled = ((IInternalAppointmentStorage)Storage).RaiseLoadException(e.Exception);
		}
	}
	#endregion
	#region AppointmentLoaderXmlProvider
	public class AppointmentLoaderXmlProvider : IAppointmentLoaderProvider {
		DXXmlNodeCollection items;
		public AppointmentLoaderXmlProvider(DXXmlNodeCollection items) {
			this.items = items;
		}
		protected DXXmlNodeCollection Items { get { return items; } }
		public int TotalObjectCount { get { return Items.Count; } }
		/// <summary>
		/// objectIndex indexes the child node list. It is also stored as RowHandle so that
		/// GetPatternId can later find the same node again.
		/// </summary>
		public virtual Appointment LoadAppointment(IAppointmentStorageBase storage, int objectIndex) {
			XmlNode objApt = Items[objectIndex];
			if(objApt == null)
				return null;
			Appointment apt = AppointmentXmlPersistenceHelper.ObjectFromXml(storage, objApt);
			if(apt != null)
				apt.RowHandle = objectIndex;
			return apt;
		}
		/// <summary>
		/// Only exceptions are looked up: the node is found again through RowHandle and the pattern
		/// id is read from its RecurrenceInfo child. Every other case, including a missing node or
		/// child, yields Guid.Empty.
		/// </summary>
		public object GetPatternId(IAppointmentStorageBase storage, Appointment apt) {
			if(apt.IsException) {
				XmlNode objApt = Items[(int)apt.RowHandle];
				if(objApt != null)
					return LoadPatternId(GetChildNode(objApt.ChildNodes, "RecurrenceInfo"));
			}
			return Guid.Empty;
		}
		protected object LoadPatternId(XmlNode patternReferenceNode) {
			if(patternReferenceNode != null) {
				PatternReference patternReference = PatternReferenceXmlPersistenceHelper.ObjectFromXml(patternReferenceNode);
				if(patternReference != null)
					return patternReference.Id;
			}
			return Guid.Empty;
		}
		/// <summary>
		/// Names are matched case-insensitively under the current culture, and the first matching
		/// node wins.
		/// </summary>
		XmlNode GetChildNode(XmlNodeList nodes, string name) {
			for(int i = 0; i < nodes.Count; i++)
				if(string.Compare(nodes[i].Name, name, StringComparison.CurrentCultureIgnoreCase) == 0)
					return nodes[i];
			return null;
		}
	}
	#endregion
	#region AppointmentXmlLoader
	public class AppointmentXmlLoader : PersistentObjectXmlLoader {
		IAppointmentStorageBase storage;
		public AppointmentXmlLoader(XmlNode root, IAppointmentStorageBase storage)
			: base(root) {
			this.storage = storage;
		}
		protected IAppointmentStorageBase Storage { get { return storage; } }
		DateTimeSavingMode DateTimeSavingMode { get { return storage != null ? storage.Mappings.DateTimeSavingMode : DateTimeSavingMode.Storage; } }
		public override object ObjectFromXml() {
			// Type is read before anything else because it decides which kind of appointment
			// instance gets created.
			AppointmentType type = (AppointmentType)ReadAttributeAsInt("Type", 0);
			Appointment apt = CreateAppointmentInstance(type);
			IInternalAppointment iApt = (IInternalAppointment)apt;
			((IBatchUpdateable)apt).BeginUpdate();
			try {
				// TimeZoneId is read before Start and End, because for modes other than Storage
				// and Utc the conversion uses the appointment's own zone.
				apt.TimeZoneId = ReadAttributeAsString("TimeZoneId", string.Empty);
				TimeZoneEngine tze = iApt.TimeZoneEngine;
				DateTimeSavingMode dateTimeSavingMode = DateTimeSavingMode;
				if(dateTimeSavingMode == DateTimeSavingMode.Storage || tze == null) {
					apt.Start = ReadAttributeAsDateTime("Start", DateTime.MinValue);
					apt.End = ReadAttributeAsDateTime("End", DateTime.MinValue);
				}
				else {
					string tzID = dateTimeSavingMode == DateTimeSavingMode.Utc ? TimeZoneInfo.Utc.Id : apt.TimeZoneId;
					apt.Start = tze.ToOperationTime(ReadAttributeAsDateTime("Start", DateTime.MinValue), tzID);
					apt.End = tze.ToOperationTime(ReadAttributeAsDateTime("End", DateTime.MinValue), tzID);
				}
				apt.SetId(ReadAttributeAsObject("Id", typeof(object), null));
				apt.AllDay = ReadAttributeAsBoolean("AllDay", false);
				apt.Description = ReadAttributeAsString("Description", string.Empty);
				apt.Subject = ReadAttributeAsString("Subject", string.Empty);
				apt.Location = ReadAttributeAsString("Location", string.Empty);
				// A missing Label or Status falls back to the first item's id. These lines
				// dereference Storage.Labels and Storage.Statuses directly, so both must hold at
				// least one item.
				apt.LabelKey = ReadObjectId("Label", Storage.Labels.GetByIndex(0).Id);
				apt.StatusKey = ReadObjectId("Status", Storage.Statuses.GetByIndex(0).Id);
				apt.PercentComplete = ReadAttributeAsInt("PercentComplete", 0);
				// Only base appointments read a single ResourceId, which matches how they were
				// written.
				if(apt.IsBase)
					apt.ResourceId = ReadAttributeAsObject("ResourceId", typeof(object), EmptyResourceId.Id);
				if(apt.Type == AppointmentType.Pattern)
					iApt.SetRecurrenceInfo(RecurrenceInfoFromXml(tze, apt.TimeZoneId, Storage.Mappings.DateTimeSavingMode));
				else if(apt.IsException)
					RecurrenceIndexAndIdFromXml(iApt);
				// A ResourceIds child, written when there was more than one resource, is read
				// after the single attribute.
				ResourceIdsFromXml(apt.ResourceIds);
				ReminderFromXml(apt);
				if(Storage != null)
					CustomFieldsFromXml(apt, ((IInternalAppointmentStorage)Storage).ActualMappings);
			} finally {
				((IBatchUpdateable)apt).EndUpdate();
			}
			return apt;
		}
		object ReadObjectId(string name, object defaultIdValue) {
			object id = ReadAttributeAsObject(name, typeof(object), null);
			if(id == null)
				return defaultIdValue;
			// Example: Label="{NULL}" is returned as the object "{NULL}" and also reads back as
			// that exact string, so the id becomes null. A missing attribute instead falls back to
			// defaultIdValue.
			if(id as string == "{NULL}" && ReadAttributeAsString(name, null) == "{NULL}") id = null;
			return id;
		}
		protected virtual void ResourceIdsFromXml(ResourceIdCollection resourceIds) {
			DXXmlNodeCollection childrenNodes = GetChildNodes("ResourceIds");
			if(childrenNodes.Count > 0) AppointmentResourceIdCollectionXmlPersistenceHelper.ObjectFromXml(resourceIds, childrenNodes[0]);
		}
		/// <summary>
		/// A Reminders collection takes precedence. Only when it is absent is a single Reminder
		/// element read into a newly created reminder, which is then added to the appointment.
		/// </summary>
		protected virtual void ReminderFromXml(Appointment apt) {
			DXXmlNodeCollection childrenNodes = GetChildNodes("Reminders");
			if(childrenNodes.Count > 0) {
				ReminderCollectionXmlPersistenceHelper.ObjectFromXml(apt, childrenNodes[0]);
				return;
			}
			childrenNodes = GetChildNodes("Reminder");
			if(childrenNodes.Count > 0) {
				Reminder reminder = apt.CreateNewReminder();
				ReminderXmlPersistenceHelper.ObjectFromXml(reminder, childrenNodes[0], ((IInternalAppointment)apt).TimeZoneEngine);
				apt.Reminders.Add(reminder);
			}
		}
		/// <summary>
		/// Returns null when there is no RecurrenceInfo child. The conversion arguments are passed
		/// through so the recurrence times match the appointment's saving mode.
		/// </summary>
		protected virtual IRecurrenceInfo RecurrenceInfoFromXml(TimeZoneEngine tze, string tzid, DateTimeSavingMode dateTimeSavingMode) {
			DXXmlNodeCollection childrenNodes = GetChildNodes("RecurrenceInfo");
			if(childrenNodes.Count > 0)
				return RecurrenceInfoXmlPersistenceHelper.ObjectFromXml(childrenNodes[0], tze, tzid, dateTimeSavingMode);
			return null;
		}
		protected virtual void RecurrenceIndexAndIdFromXml(IInternalAppointment apt) {
			if(apt == null)
				return;
			DXXmlNodeCollection childrenNodes = GetChildNodes("RecurrenceInfo");
			if(childrenNodes.Count <= 0)
				return;
			// The reference gives an exception both its recurrence index and the id of the pattern
			// it belongs to.
			PatternReference pr = PatternReferenceXmlPersistenceHelper.ObjectFromXml(childrenNodes[0]);
			apt.SetRecurrenceIndex(pr.RecurrenceIndex);
			apt.RecurrenceInfoId = pr.Id;
		}
		protected internal virtual Appointment CreateAppointmentInstance(AppointmentType type) {
			return SchedulerUtils.CreateAppointmentInstance(Storage, type);
		}
	}
	#endregion
	#region AppointmentDependencyContextElement
	public class AppointmentDependencyContextElement : XmlContextItem {
		IAppointmentDependencyStorage storage;
		public AppointmentDependencyContextElement(AppointmentDependency dependency, IAppointmentDependencyStorage storage)
			: base("AppointmentDependency", dependency, null) {
			this.storage = storage;
		}
		protected AppointmentDependency AppointmentDependency { get { return (AppointmentDependency)Value; } }
		protected IAppointmentDependencyStorage Storage { get { return storage; } }
		public override string ValueToString() {
			// Dependencies are serialized by their own helper, which is given the dependency and
			// its storage.
			var helper = new AppointmentDependencyXmlPersistenceHelper(AppointmentDependency, Storage);
			return helper.ToXml();
		}
	}
	#endregion
}
