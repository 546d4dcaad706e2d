/*
 * ProvodLink and OperationLink come from the constructor and remain settable, while SetChanged
 * starts false until a caller sets it.
 */
namespace Allabex.Smeta.Views.ViewStates
{
    using Core.Views.ViewStates;

    public class SmetaDocListOperationViewState : IViewState
    {
        public SmetaDocListOperationViewState(int provodLink, int operationLink)
        {
            this.ProvodLink = provodLink;
            this.OperationLink = operationLink;
        }

        public int ProvodLink { get; set; }

        public int OperationLink { get; set; }

        public bool SetChanged { get; set; }
    }
}
