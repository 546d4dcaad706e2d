/*
 * Holds one character's text, document range, bounds and text direction, all supplied at
 * construction and returned unchanged rather than read from a model box. The base constructor
 * receives null and the fixed CharacterBox type.
 */
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.API.Layout
{
    public class CharacterBox : Box
    {
        readonly string text;
        readonly bool isRtl;
        readonly FixedRange range;
        System.Drawing.Rectangle bounds;
        internal CharacterBox(string text, FixedRange range, System.Drawing.Rectangle bounds, LayoutElement parent, bool isRtl)
            : base(null, LayoutType.CharacterBox, parent)
        {
            this.text = text;
            this.range = range;
            this.bounds = bounds;
            this.isRtl = isRtl;
        }
        public string Text { get { return text; } }
        public override bool RightToLeft { get { return isRtl; } }
        protected override System.Drawing.Rectangle GetBounds()
        {
            return bounds;
        }
        internal override FixedRange CreateRange()
        {
            return range;
        }
        public override void Accept(LayoutVisitor visitor)
        {
        }
    }
}
