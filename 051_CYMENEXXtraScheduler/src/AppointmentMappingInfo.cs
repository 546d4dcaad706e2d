/*
 * Describes how the fields of an Appointment are bound to members of a data source, one named
 * mapping per appointment field. Each mapping is addressed by a string key such as "Start", "End"
 * or "Id" and stores three things through the base class: a member name, a converter and a
 * conversion behavior. The constructor registers the keys. The public properties read and write
 * them by key. CreateMapping turns a key into a concrete mapping object and hands it the current
 * values of the internal flags that it needs. Assign copies every key's settings from another
 * instance, and GetRequiredMappingNames marks Start and End as the keys that must be bound.
 */
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Design;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace CYMENEX.XtraScheduler {
    #region AppointmentMappingInfo
    /// <summary>
    /// The designer edits the whole mapping object through the UITypeEditor type named here, which
    /// is resolved by name from the design assembly when the property grid needs it.
    /// </summary>
    [Editor("CYMENEX.XtraScheduler.Design.AppointmentMappingInfoTypeEditor,CYMENEX.XtraScheduler.Design", typeof(UITypeEditor))]
    public class AppointmentMappingInfo : MappingInfoBase<Appointment> {
        /// <summary>
        /// When a mapping is built for the "Id" key, this flag is handed to that mapping; it has no
        /// other use in this class.
        /// </summary>
        bool commitIdToDataSource;
        /// <summary>
        /// This flag decides which of the two ResourceId mapping classes CreateMapping builds.
        /// </summary>
        bool resourceSharing;
        /// <summary>
        /// This mode is read by CreateMapping and handed to every date- or time-related mapping:
        /// Start, End, RecurrenceInfo, the two OriginalOccurrence keys and TimeZoneId.
        /// </summary>
        DateTimeSavingMode dateTimeSavingMode;

        /// <summary>
        /// Every key starts registered with an empty member name, meaning unbound. These strings
        /// are the keys used by the property accessors and by CreateMapping, so all three places
        /// must spell a key the same way. For example, the AppointmentId property stores its value
        /// under "Id", not under its own name.
        /// </summary>
        public AppointmentMappingInfo() : base() {
            RegisterMappingProperty("Type", "");
            RegisterMappingProperty("TimeZoneId", "");
            RegisterMappingProperty("AllDay", "");
            RegisterMappingProperty("Start", "");
            RegisterMappingProperty("End", "");
            RegisterMappingProperty("Id", "");
            RegisterMappingProperty("Status", "");
            RegisterMappingProperty("Label", "");
            RegisterMappingProperty("Description", "");
            RegisterMappingProperty("Location", "");
            RegisterMappingProperty("RecurrenceInfo", "");
            RegisterMappingProperty("OriginalOccurrenceStart", "");
            RegisterMappingProperty("OriginalOccurrenceEnd", "");
            RegisterMappingProperty("ReminderInfo", "");
            RegisterMappingProperty("ResourceId", "");
            RegisterMappingProperty("Subject", "");
            // UsePercentComplete always returns true in this class, so the key is registered here.
            // A subclass that overrides it to return false leaves the key out of registration and
            // also skips copying its member name in Assign.
            if (UsePercentComplete)
                RegisterMappingProperty("PercentComplete", "");
        }

        /// <summary>
        /// The property is virtual so that a derived mapping can opt out of percent-complete
        /// binding. The attributes hide it from the property grid and from designer serialization.
        /// </summary>
        [DefaultValue(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal virtual bool UsePercentComplete {
            get { return true; }
        }
        /// <summary>
        /// The setter calls RaiseChanged on every assignment, even when the new value equals the
        /// old one. The value only takes effect when CreateMapping next builds the "Id" mapping.
        /// </summary>
        [DefaultValue(false), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool CommitIdToDataSource {
            get { return commitIdToDataSource; }
            set { commitIdToDataSource = value; ; RaiseChanged(); ; }
        }
        /// <summary>
        /// The property is hidden from the designer. Its DefaultValue attribute names the
        /// Appointment mode, but the backing field holds whatever value it received when the object
        /// was created.
        /// </summary>
        [DefaultValue(DateTimeSavingMode.Appointment), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DateTimeSavingMode DateTimeSavingMode {
            get { return dateTimeSavingMode; }
            set {
                // Assigning the current value returns before RaiseChanged, so listeners are
                // notified only on a real change.
                if (DateTimeSavingMode == value)
                    return;
                dateTimeSavingMode = value;
                RaiseChanged(); ; ;
            }
        }
        /// <summary>
        /// The public name differs from its key: the member name is stored under "Id". Because
        /// DefaultValue is the empty string, an unbound mapping is treated as the default and is
        /// not written out by the designer.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s PersistentObject.Id property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string AppointmentId { get { return base.GetMappingMember("Id", false); } set { base.SetMappingMember("Id", value); ; } }
        /// <summary>
        /// Stores a converter for the "Id" key through the base class. The property is hidden from
        /// the property grid and from designer serialization, so it must be set in code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter AppointmentIdConverter { get { return base.GetMappingConverter("Id", false); } set { base.SetMappingConverter("Id", value); ; } }
        /// <summary>
        /// Stores how the "Id" value is converted. Like the converter, it can only be set in code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior AppointmentIdConversionBehavior { get { return base.GetMappingConversionBehavior("Id"); } set { base.SetMappingConversionBehavior("Id", value); ; } }

        /// <summary>
        /// Stores the member name for the "AllDay" key. This and the following groups follow the
        /// same three-property pattern: member name, converter and conversion behavior, all
        /// addressed by one key string.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.AllDay property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string AllDay { get { return base.GetMappingMember("AllDay", false); } set { base.SetMappingMember("AllDay", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter AllDayConverter { get { return base.GetMappingConverter("AllDay", false); } set { base.SetMappingConverter("AllDay", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior AllDayConversionBehavior { get { return base.GetMappingConversionBehavior("AllDay"); } set { base.SetMappingConversionBehavior("AllDay", value); ; } }

        /// <summary>
        /// The key is "Status", although the property text refers to a status id on the
        /// appointment.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.StatusId property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string Status { get { return base.GetMappingMember("Status", false); } set { base.SetMappingMember("Status", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter StatusConverter { get { return base.GetMappingConverter("Status", false); } set { base.SetMappingConverter("Status", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior StatusConversionBehavior { get { return base.GetMappingConversionBehavior("Status"); } set { base.SetMappingConversionBehavior("Status", value); ; } }

        /// <summary>
        /// The key is "Label", although the property text refers to a label key on the appointment.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.LabelKey property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string Label { get { return base.GetMappingMember("Label", false); } set { base.SetMappingMember("Label", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter LabelConverter { get { return base.GetMappingConverter("Label", false); } set { base.SetMappingConverter("Label", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior LabelConversionBehavior { get { return base.GetMappingConversionBehavior("Label"); } set { base.SetMappingConversionBehavior("Label", value); ; } }

        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.Description property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string Description { get { return base.GetMappingMember("Description", false); } set { base.SetMappingMember("Description", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter DescriptionConverter { get { return base.GetMappingConverter("Description", false); } set { base.SetMappingConverter("Description", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior DescriptionConversionBehavior { get { return base.GetMappingConversionBehavior("Description"); } set { base.SetMappingConversionBehavior("Description", value); ; } }

        /// <summary>
        /// "End" is one of the two keys listed by GetRequiredMappingNames, so a working binding
        /// needs a member name here.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.End property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string End { get { return base.GetMappingMember("End", false); } set { base.SetMappingMember("End", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter EndConverter { get { return base.GetMappingConverter("End", false); } set { base.SetMappingConverter("End", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior EndConversionBehavior { get { return base.GetMappingConversionBehavior("End"); } set { base.SetMappingConversionBehavior("End", value); ; } }

        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.Location property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string Location { get { return base.GetMappingMember("Location", false); } set { base.SetMappingMember("Location", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter LocationConverter { get { return base.GetMappingConverter("Location", false); } set { base.SetMappingConverter("Location", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior LocationConversionBehavior { get { return base.GetMappingConversionBehavior("Location"); } set { base.SetMappingConversionBehavior("Location", value); ; } }

        /// <summary>
        /// The accessors use the "PercentComplete" key whether or not the constructor registered
        /// it; registration depends on UsePercentComplete.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field which an appointment’s Appointment.PercentComplete property is bound to."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string PercentComplete { get { return base.GetMappingMember("PercentComplete", false); } set { base.SetMappingMember("PercentComplete", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter PercentCompleteConverter { get { return base.GetMappingConverter("PercentComplete", false); } set { base.SetMappingConverter("PercentComplete", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior PercentCompleteConversionBehavior { get { return base.GetMappingConversionBehavior("PercentComplete"); } set { base.SetMappingConversionBehavior("PercentComplete", value); ; } }

        /// <summary>
        /// CreateMapping hands the current DateTimeSavingMode to the mapping built for this key.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.RecurrenceInfo property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string RecurrenceInfo { get { return base.GetMappingMember("RecurrenceInfo", false); } set { base.SetMappingMember("RecurrenceInfo", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter RecurrenceInfoConverter { get { return base.GetMappingConverter("RecurrenceInfo", false); } set { base.SetMappingConverter("RecurrenceInfo", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior RecurrenceInfoConversionBehavior { get { return base.GetMappingConversionBehavior("RecurrenceInfo"); } set { base.SetMappingConversionBehavior("RecurrenceInfo", value); ; } }

        /// <summary>
        /// Localizable(false) keeps the member name out of localized resources, so it is serialized
        /// as a plain value.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.OriginalOccurrenceStart property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable, Localizable(false)]
        public virtual string OriginalOccurrenceStart { get { return base.GetMappingMember("OriginalOccurrenceStart", false); } set { base.SetMappingMember("OriginalOccurrenceStart", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter OriginalOccurrenceStartConverter { get { return base.GetMappingConverter("OriginalOccurrenceStart", false); } set { base.SetMappingConverter("OriginalOccurrenceStart", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior OriginalOccurrenceStartConversionBehavior { get { return base.GetMappingConversionBehavior("OriginalOccurrenceStart"); } set { base.SetMappingConversionBehavior("OriginalOccurrenceStart", value); ; } }

        /// <summary>
        /// Like OriginalOccurrenceStart, this key is built with the current DateTimeSavingMode and
        /// is not localizable.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.OriginalOccurrenceEnd property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable, Localizable(false)]
        public virtual string OriginalOccurrenceEnd { get { return base.GetMappingMember("OriginalOccurrenceEnd", false); } set { base.SetMappingMember("OriginalOccurrenceEnd", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter OriginalOccurrenceEndConverter { get { return base.GetMappingConverter("OriginalOccurrenceEnd", false); } set { base.SetMappingConverter("OriginalOccurrenceEnd", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior OriginalOccurrenceEndConversionBehavior { get { return base.GetMappingConversionBehavior("OriginalOccurrenceEnd"); } set { base.SetMappingConversionBehavior("OriginalOccurrenceEnd", value); ; } }

        /// <summary>
        /// The key is "ReminderInfo", although the property text refers to the appointment's
        /// Reminder.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.Reminder property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string ReminderInfo { get { return base.GetMappingMember("ReminderInfo", false); } set { base.SetMappingMember("ReminderInfo", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter ReminderInfoConverter { get { return base.GetMappingConverter("ReminderInfo", false); } set { base.SetMappingConverter("ReminderInfo", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior ReminderInfoConversionBehavior { get { return base.GetMappingConversionBehavior("ReminderInfo"); } set { base.SetMappingConversionBehavior("ReminderInfo", value); ; } }

        /// <summary>
        /// One member name serves both resource mapping classes. ResourceSharing decides at
        /// creation time whether it is read as a single id or as shared ids.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which the Appointment.ResourceId or the Appointment.ResourceIds property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string ResourceId { get { return base.GetMappingMember("ResourceId", false); } set { base.SetMappingMember("ResourceId", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter ResourceIdConverter { get { return base.GetMappingConverter("ResourceId", false); } set { base.SetMappingConverter("ResourceId", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior ResourceIdConversionBehavior { get { return base.GetMappingConversionBehavior("ResourceId"); } set { base.SetMappingConversionBehavior("ResourceId", value); ; } }

        /// <summary>
        /// "Start" is the other required key. Together with End, it must be bound for
        /// GetRequiredMappingNames to be satisfied.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.Start property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string Start { get { return base.GetMappingMember("Start", false); } set { base.SetMappingMember("Start", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter StartConverter { get { return base.GetMappingConverter("Start", false); } set { base.SetMappingConverter("Start", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior StartConversionBehavior { get { return base.GetMappingConversionBehavior("Start"); } set { base.SetMappingConversionBehavior("Start", value); ; } }

        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.Subject property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string Subject { get { return base.GetMappingMember("Subject", false); } set { base.SetMappingMember("Subject", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter SubjectConverter { get { return base.GetMappingConverter("Subject", false); } set { base.SetMappingConverter("Subject", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior SubjectConversionBehavior { get { return base.GetMappingConversionBehavior("Subject"); } set { base.SetMappingConversionBehavior("Subject", value); ; } }

        /// <summary>
        /// The member name for the appointment's type is stored under the "Type" key.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which an appointment’s Appointment.Type property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable]
        public virtual string Type { get { return base.GetMappingMember("Type", false); } set { base.SetMappingMember("Type", value); ; } }
        /// <summary>
        /// Within this class the simple name TypeConverter refers to this property, which holds the
        /// converter for the "Type" key.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter TypeConverter { get { return base.GetMappingConverter("Type", false); } set { base.SetMappingConverter("Type", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior TypeConversionBehavior { get { return base.GetMappingConversionBehavior("Type"); } set { base.SetMappingConversionBehavior("Type", value); ; } }

        /// <summary>
        /// This key is created as a time-zone mapping that also receives DateTimeSavingMode, and
        /// like the occurrence keys it is not localizable.
        /// </summary>
        [TypeConverter(typeof(AppointmentColumnNameConverter)), Description("Gets or sets the data field to which the Appointment.TimeZoneId property is bound."), DefaultValue(""), NotifyParentProperty(true), AutoFormatDisable, Localizable(false)]
        public virtual string TimeZoneId { get { return base.GetMappingMember("TimeZoneId", false); } set { base.SetMappingMember("TimeZoneId", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISchedulerMappingConverter TimeZoneIdConverter { get { return base.GetMappingConverter("TimeZoneId", false); } set { base.SetMappingConverter("TimeZoneId", value); ; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MappingConversionBehavior TimeZoneIdConversionBehavior { get { return base.GetMappingConversionBehavior("TimeZoneId"); } set { base.SetMappingConversionBehavior("TimeZoneId", value); ; } }


        /// <summary>
        /// ResourceSharing is hidden from the designer. It selects between the two ResourceId
        /// mapping classes.
        /// </summary>
        [DefaultValue(false), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool ResourceSharing {
            get { return resourceSharing; }
            set {
                // Assigning the current value returns before RaiseChanged, so an unchanged value
                // raises no notification.
                if (resourceSharing == value)
                    return;
                resourceSharing = value;
                RaiseChanged(); ; ;
            }
        }
        /// <summary>
        /// CreateMapping maps a registered key to a new mapping object. The flag values are passed
        /// to constructors when the mapping is created, so a mapping built earlier keeps the mode
        /// or flag it was given. Any key added to the constructor needs a matching case here.
        /// </summary>
        protected internal override MappingBase CreateMapping(string mappingName) {
            switch (mappingName) {
                case "Id":
                    return new AppointmentIdMapping(CommitIdToDataSource);
                case "AllDay":
                    return new AppointmentAllDayMapping();
                case "Status":
                    return new AppointmentStatusMapping();
                case "Label":
                    return new AppointmentLabelMapping();
                case "End":
                    // End, Start, RecurrenceInfo, both OriginalOccurrence keys and TimeZoneId all
                    // receive the mode current at this call, so the date mappings of one build
                    // agree with each other.
                    return new AppointmentEndMapping(DateTimeSavingMode);
                case "Description":
                    return new AppointmentDescriptionMapping();
                case "Location":
                    return new AppointmentLocationMapping();
                case "RecurrenceInfo":
                    return new AppointmentRecurrenceInfoMapping(DateTimeSavingMode);
                case "OriginalOccurrenceStart":
                    return new AppointmentOriginalOccurrenceStartMapping(DateTimeSavingMode);
                case "OriginalOccurrenceEnd":
                    return new AppointmentOriginalOccurrenceEndMapping(DateTimeSavingMode);
                case "ReminderInfo":
                    return new AppointmentReminderInfoMapping();
                case "ResourceId":
                    // When ResourceSharing is false, the plain resource mapping is built. When it
                    // is true, the shared variant is built for the same member name.
                    if (!ResourceSharing)
                        return new AppointmentResourceIdMapping();
                    else
                        return new AppointmentSharedResourceIdMapping();
                case "Start":
                    return new AppointmentStartMapping(DateTimeSavingMode);
                case "Subject":
                    return new AppointmentSubjectMapping();
                case "Type":
                    return new AppointmentTypeMapping();
                case "PercentComplete":
                    return new AppointmentPercentCompleteMapping();
                case "TimeZoneId":
                    return new AppointmentTimeZoneInfoMapping(DateTimeSavingMode);
                // An unrecognized key yields null instead of an exception, so callers receive null
                // for any name outside this switch.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Start and End are the only keys this class treats as required. A new array is built on
        /// each call, so callers may change the result without affecting later calls.
        /// </summary>
        public override string[] GetRequiredMappingNames() {
            return new string[] { "Start", "End" };
        }

        /// <summary>
        /// Supplies the appointment-specific token information to the base class. A new instance is
        /// created on every call.
        /// </summary>
        protected internal override MappingsTokenInfos GetMappingsTokenInfos() {
            return new AppointmentMappingsTokenInfos();
        }
        /// <summary>
        /// The base part is copied first. The per-key values are then copied through the public
        /// setters, which store them through the base Set methods under their keys.
        /// </summary>
        protected internal override void Assign(MappingInfoBase<Appointment> source) {
            base.Assign(source);

            AppointmentMappingInfo appointmentMapping = source as AppointmentMappingInfo;
            // A source that is not an AppointmentMappingInfo only gets its base part copied. The
            // three internal flags are not among the values copied below in either case, so the
            // target keeps its own CommitIdToDataSource, DateTimeSavingMode and ResourceSharing.
            if (appointmentMapping == null)
                return;
            // The member names are copied first, one per key. The copy uses the property names, so
            // AppointmentId carries the "Id" key.
            AllDay = appointmentMapping.AllDay;
            AppointmentId = appointmentMapping.AppointmentId;
            Status = appointmentMapping.Status;
            Label = appointmentMapping.Label;
            Description = appointmentMapping.Description;
            End = appointmentMapping.End;
            Location = appointmentMapping.Location;
            // The percent-complete member name is copied only when this target's
            // UsePercentComplete is true, matching the constructor's conditional registration.
            if (UsePercentComplete)
                PercentComplete = appointmentMapping.PercentComplete;
            RecurrenceInfo = appointmentMapping.RecurrenceInfo;
            OriginalOccurrenceStart = appointmentMapping.OriginalOccurrenceStart;
            OriginalOccurrenceEnd = appointmentMapping.OriginalOccurrenceEnd;
            ReminderInfo = appointmentMapping.ReminderInfo;
            ResourceId = appointmentMapping.ResourceId;
            Start = appointmentMapping.Start;
            Subject = appointmentMapping.Subject;
            Type = appointmentMapping.Type;
            TimeZoneId = appointmentMapping.TimeZoneId;
            // After the member names, each key's converter and conversion behavior are copied in
            // pairs, in the same key order as above.
            AppointmentIdConverter = appointmentMapping.AppointmentIdConverter;
            AppointmentIdConversionBehavior = appointmentMapping.AppointmentIdConversionBehavior;
            AllDayConverter = appointmentMapping.AllDayConverter;
            AllDayConversionBehavior = appointmentMapping.AllDayConversionBehavior;
            StatusConverter = appointmentMapping.StatusConverter;
            StatusConversionBehavior = appointmentMapping.StatusConversionBehavior;
            LabelConverter = appointmentMapping.LabelConverter;
            LabelConversionBehavior = appointmentMapping.LabelConversionBehavior;
            DescriptionConverter = appointmentMapping.DescriptionConverter;
            DescriptionConversionBehavior = appointmentMapping.DescriptionConversionBehavior;
            EndConverter = appointmentMapping.EndConverter;
            EndConversionBehavior = appointmentMapping.EndConversionBehavior;
            LocationConverter = appointmentMapping.LocationConverter;
            LocationConversionBehavior = appointmentMapping.LocationConversionBehavior;
            // Unlike its member name, the percent-complete converter and behavior are copied
            // without checking UsePercentComplete.
            PercentCompleteConverter = appointmentMapping.PercentCompleteConverter;
            PercentCompleteConversionBehavior = appointmentMapping.PercentCompleteConversionBehavior;
            RecurrenceInfoConverter = appointmentMapping.RecurrenceInfoConverter;
            RecurrenceInfoConversionBehavior = appointmentMapping.RecurrenceInfoConversionBehavior;
            OriginalOccurrenceStartConverter = appointmentMapping.OriginalOccurrenceStartConverter;
            OriginalOccurrenceStartConversionBehavior = appointmentMapping.OriginalOccurrenceStartConversionBehavior;
            OriginalOccurrenceEndConverter = appointmentMapping.OriginalOccurrenceEndConverter;
            OriginalOccurrenceEndConversionBehavior = appointmentMapping.OriginalOccurrenceEndConversionBehavior;
            ReminderInfoConverter = appointmentMapping.ReminderInfoConverter;
            ReminderInfoConversionBehavior = appointmentMapping.ReminderInfoConversionBehavior;
            // The resource converter and behavior are copied as values. Which resource mapping
            // class later uses them still depends on this target's ResourceSharing.
            ResourceIdConverter = appointmentMapping.ResourceIdConverter;
            ResourceIdConversionBehavior = appointmentMapping.ResourceIdConversionBehavior;
            StartConverter = appointmentMapping.StartConverter;
            StartConversionBehavior = appointmentMapping.StartConversionBehavior;
            SubjectConverter = appointmentMapping.SubjectConverter;
            SubjectConversionBehavior = appointmentMapping.SubjectConversionBehavior;
            // This assigns the "Type" key's converter property, not an attribute, because the name
            // resolves to the property inside this class.
            TypeConverter = appointmentMapping.TypeConverter;
            TypeConversionBehavior = appointmentMapping.TypeConversionBehavior;
            TimeZoneIdConverter = appointmentMapping.TimeZoneIdConverter;
            // The TimeZoneId pair is the last pair copied. Once it is set, the target matches the
            // source for every key handled here.
            TimeZoneIdConversionBehavior = appointmentMapping.TimeZoneIdConversionBehavior;
        }
    }
    #endregion
}
