/*
 * Serves as a container visual node with no behaviour of its own: it subscribes to nothing,
 * performs no UI update, reports no hits and finds no deep nodes. Its one active job is building
 * child nodes, choosing the node type from what each element resolves to.
 */
using System.Drawing;

namespace CYMENEX.Utils.VisualEffects{
    class NoneVisualNode : ContainerVisualNode{
        public NoneVisualNode(object element, IAdornerUIVisualNode parentNode)
            : base(element, parentNode){
        }
        protected override void SubscribeElement(){
        }
        protected override void UnsubscribeElement(){
        }
        /// <summary>
        /// The bar-item check comes first, so an element resolving to both interfaces becomes a
        /// BarItemVisualNode; elements matching neither fall back to AdornerElementVisualNode.
        /// </summary>
        protected override IAdornerUIVisualNode CreateAdornerUIVisualNode(IAdornerElementInternal element){
            ISupportAdornerElementBarItem barItemHolder =
                GetActualElement<ISupportAdornerElementBarItem>(element);
            if(barItemHolder != null)
                return new BarItemVisualNode(barItemHolder, this);
            ISupportAdornerElement targetHolderElement = GetActualElement<ISupportAdornerElement>(element);
            if(targetHolderElement != null)
                return new TargetVisualNode(targetHolderElement, this);
            return new AdornerElementVisualNode(element, this);
        }
        /// <summary>
        /// Resolves to the element's target, or to the element itself when no target is set.
        /// </summary>
        protected override object GetActualElementCore(IAdornerElementInternal element) {
            if(((IAdornerElement)element).TargetElement == null)
                return element;
            return ((IAdornerElement)element).TargetElement;
        }
        protected override void DefUpdateAdornerUI(AdornerUIUpdateActions action){
        }
        /// <summary>
        /// Every hit test on this node yields the empty result.
        /// </summary>
        protected override AdornerUIHitInfo CalcHitInfoCore(Point hitPoint){
            return AdornerUIHitInfo.Empty;
        }
        /// <summary>
        /// Returns null, so this node never reports a nested match.
        /// </summary>
        protected override IAdornerUIVisualNode FindDeepNodeCore(IAdornerElementInternal element){
            return null;
        }
    }
}
