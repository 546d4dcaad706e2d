/*
 * Declares the data shown in one appointment's flyout. It has six Show flags and five settable
 * values: location, reminder, subject, start and end. ShowStatus has no matching value member, and
 * the two appearances and the appointment are read-only.
 */
namespace CYMENEX.XtraScheduler {
    using System;
    using CYMENEX.Utils;

    public interface IAppointmentFlyoutData
    {
        bool ShowLocation { get; set; }
        bool ShowReminder { get; set; }
        bool ShowStartDate { get; set; }
        bool ShowEndDate { get; set; }
        bool ShowSubject { get; set; }
        bool ShowStatus { get; set; }

        string Location { get; set; }
        Reminder Reminder { get; set; }
        string Subject { get; set; }
        DateTime Start { get; set; }
        DateTime End { get; set; }
        AppearanceObject SubjectAppearance { get; }
        AppearanceObject Appearance { get; }
        Appointment Appointment { get; }
    }
}
