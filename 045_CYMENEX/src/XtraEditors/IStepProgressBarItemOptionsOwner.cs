/*
 * Image list owner that is also told when step progress bar item options change.
 */
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors
{
    public interface IStepProgressBarItemOptionsOwner : IImageListOwner
    {
        void OnOptionsChanged();
    }
}
