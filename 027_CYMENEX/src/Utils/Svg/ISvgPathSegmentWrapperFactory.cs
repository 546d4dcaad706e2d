using System.ComponentModel;

namespace CYMENEX.Utils.Svg
{
    /// <summary>
    /// Hidden from editor completion; implementations swap how path segments are wrapped.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISvgPathSegmentWrapperFactory {
        /// <summary>
        /// Wraps the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        SvgPathSegmentWrapper Wrap(SvgPathSegment element);
    }




}
