/*
 * Stores an appointment's recurrence data as XML in the RecurrenceInfo field. A pattern writes its
 * full recurrence rule. An occurrence writes a pattern reference made of the pattern's recurrence
 * id and its own index in the series. Any other appointment writes null. On writes, how the XML is
 * parsed depends on the Type already set on the appointment, so the Type mapping must be applied
 * before this one.
 */
using System;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Xml;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentRecurrenceInfoMapping : StringPropertyMapping {
        /// <summary>
        /// Passed to the recurrence XML helper on both read and write, so recurrence dates are
        /// saved and loaded in the same mode.
        /// </summary>
        DateTimeSavingMode dateTimeSavingMode;
        public AppointmentRecurrenceInfoMapping(DateTimeSavingMode dateTimeSavingMode){
            this.dateTimeSavingMode = dateTimeSavingMode;
        }
        public override string Name { get { return "RecurrenceInfo"; } set { } }
        DateTimeSavingMode DateTimeSavingMode { get { return dateTimeSavingMode; } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            if(apt.Type == AppointmentType.Pattern)
                return GetValueViaConverter(apt.RecurrenceInfo, apt, (x) => new RecurrenceInfoXmlPersistenceHelper(x, dateTimeSavingMode).ToXml());
            if(apt.IsOccurrence) {
                PatternReference reference = new PatternReference(apt.RecurrenceInfo.Id, apt.RecurrenceIndex);
                return GetValueViaConverter(reference, apt, (x) => new PatternReferenceXmlPersistenceHelper(x).ToXml());
            }
            return null;
        }
        public override void SetValueCore(object obj, object val) {
            SetValueAndGetRecurrenceInfo(obj, val);
        }
        /// <summary>
        /// For a pattern, the parsed rule replaces the appointment's recurrence info. For an
        /// exception, the pattern reference is applied only when its id or index differs from the
        /// current ones. For other types nothing is applied, but the parsed object is still
        /// returned to the caller.
        /// </summary>
        public object SetValueAndGetRecurrenceInfo(object obj, object val) {
            Appointment apt = (Appointment)obj;
            IInternalAppointment internalApt = (IInternalAppointment)apt;
            object data = ReadRecurrenceInfo(apt, val);
            if(apt.Type == AppointmentType.Pattern) {
                IRecurrenceInfo info = data as IRecurrenceInfo;
                if(info != null)
                    internalApt.SetRecurrenceInfo(info);
            } else
                if(apt.IsException) {
                    PatternReference reference = data as PatternReference;
                    if(reference != null) {
                        if(!object.Equals(internalApt.RecurrenceInfoId, reference.Id) || apt.RecurrenceIndex != reference.RecurrenceIndex) {
                            internalApt.SetRecurrenceIndex(reference.RecurrenceIndex);
                            internalApt.RecurrenceInfoId = reference.Id;
                        }
                    }
                }
            return data;
        }
        object ReadRecurrenceInfo(Appointment apt, object xmlData) {
            IInternalAppointment internalApt = (IInternalAppointment)apt;
            if(apt.Type == AppointmentType.Pattern)
                return SetValueViaConverter(xmlData, DataContext, (o) => {
                    TimeZoneEngine timeZoneEngine = ValidateTimeZoneEngine(internalApt.TimeZoneEngine);
                    IRecurrenceInfo val = RecurrenceInfoXmlPersistenceHelper.ObjectFromXml(o, timeZoneEngine, apt.TimeZoneId, DateTimeSavingMode);
                    ((IInternalRecurrenceInfo)val).SetTimeZoneId(apt.TimeZoneId);
                    return val;
                });
            // Every type other than Pattern is parsed as a pattern reference.
            return SetValueViaConverter(xmlData, DataContext, (o) => PatternReferenceXmlPersistenceHelper.ObjectFromXml(o));
        }
        TimeZoneEngine ValidateTimeZoneEngine(TimeZoneEngine timeZoneEngine) {
            return timeZoneEngine == null ? new TimeZoneEngine() : timeZoneEngine;
        }
    }
}
