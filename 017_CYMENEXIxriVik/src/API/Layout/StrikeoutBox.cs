/*
 * Reuses all of UnderlineBox's bounds, thickness and range logic for strikeout lines, changing
 * only the reported LayoutType and the visitor method called.
 */
using System;
namespace CYMENEX.IxriVik.API.Layout
{
    public class StrikeoutBox : UnderlineBox
    {
        internal StrikeoutBox(CYMENEX.IxriVik.Layout.UnderlineBox modelBox, LayoutElement parent) : base(modelBox, parent)
        {
        }
        public override LayoutType Type { get { return LayoutType.StrikeoutBox; } }
        public override void Accept(LayoutVisitor visitor)
        {
            visitor.VisitStrikeoutBox(this);
        }
    }
}
