/*
 * Lists twelve color ids valued 0 to 11: Nothing first, then eleven label ids from NoneLabel to
 * PhoneCallLabel.
 */
namespace CYMENEX.XtraScheduler
{
    public enum SchedulerColorId
    {
        Nothing,
        NoneLabel,
        ImportantLabel,
        BusinessLabel,
        PersonalLabel,
        VacationLabel,
        MustAttendLabel,
        TravelRequiredLabel,
        NeedsPreparationLabel,
        BirthdayLabel,
        AnniversaryLabel,
        PhoneCallLabel
    }
}
