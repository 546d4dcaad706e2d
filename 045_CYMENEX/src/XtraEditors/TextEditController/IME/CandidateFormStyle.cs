/*
 * Style values for CANDIDATEFORM.dwStyle; each nonzero member is a distinct bit, and CfsDefault is
 * zero.
 */
namespace CYMENEX.XtraEditors.TextEditController.IME
{
    public enum CandidateFormStyle
    {
        CfsCandidatepos = 64,
        CfsDefault = 0,
        CfsExclude = 128,
        CfsForcePosition = 32,
        CfsPoint = 2,
        CfsRect = 1
    }
}
