/*
 * Wraps a reminder that is about to alert, together with Handled and Ignore flags that a handler
 * can set to alter processing. ReminderAlertNotification adds the appointment the alert fires for
 * and retypes Reminder, and two collections hold these notifications, adding each one only once.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Xpo;

namespace CYMENEX.XtraScheduler {
    public class ReminderBaseAlertNotification {
        private ReminderBase reminder;
        private bool handled;
        private bool ignore;

        public ReminderBaseAlertNotification(ReminderBase reminder) {
            this.reminder = reminder;
        }
        [Description("Gets the reminder of the alert notification.")]
        
        public ReminderBase Reminder { get { return reminder; } }
        [Description("Gets or sets whether the reminder is handled and therefore no default processing is required.")]
        
        public bool Handled { get { return handled; } set { handled = value; } }
        [Description("Gets or sets whether an alert is invoked for a particular reminder.")]
        public bool Ignore { get { return ignore; } set { ignore = value; } }
    }

    public class ReminderAlertNotification: ReminderBaseAlertNotification {
        private Appointment actualAppointment;

        /// <summary>
        /// The constructor accepts only a Reminder, which keeps the cast in the Reminder property
        /// valid.
        /// </summary>
        public ReminderAlertNotification(Reminder reminder, Appointment actualAppointment): base(reminder) { 
            this.actualAppointment = actualAppointment;
        }

        [Description("Gets the reminder object of the alert notification.")]
        
        public new Reminder Reminder { get { return (Reminder)base.Reminder; } }
        
        [Description("Gets an appointment for which an alert is fired.")]
        
        public Appointment ActualAppointment { get { return actualAppointment; } }
    }

    public class ReminderBaseAlertNotificationCollection : DXCollectionBase {
        public ReminderBaseAlertNotification this[int index] { get { return (ReminderBaseAlertNotification)List[index]; } }
        /// <summary>
        /// A null item is not stored and returns -1. Other items go through AddIfNotAlreadyAdded,
        /// so an item already present is not added twice.
        /// </summary>
        public int Add(ReminderBaseAlertNotification obj) {
            if(obj == null) return -1;
            return AddIfNotAlreadyAdded(obj);
        }
    }
    public class ReminderAlertNotificationCollection : ReminderBaseAlertNotificationCollection {
        /// <summary>
        /// The cast holds for items added through the typed Add below.
        /// </summary>
        public new ReminderAlertNotification this[int index] { get { return (ReminderAlertNotification)List[index]; } }
        public int Add(ReminderAlertNotification obj) { return base.Add(obj); }
    }

}
