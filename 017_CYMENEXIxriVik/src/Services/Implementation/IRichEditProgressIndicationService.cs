/*
 * Extends the general progress indication service with calls to suspend and then resume progress
 * indication.
 */
namespace CYMENEX.IxriVik.Services.Implementation
{
    public interface IRichEditProgressIndicationService : CYMENEX.Services.IProgressIndicationService
    {
        void SuspendProgressIndication();
        void ResumeProgressIndication();
    }
}
