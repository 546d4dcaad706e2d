using System.ComponentModel;

namespace CYMENEX.Utils.Svg
{
    /// <summary>
    /// The interface that can be used to DL-switch svg element Wrapping.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISvgElementWrapperFactory {
        /// <summary>
        /// Wraps the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        SvgElementWrapper Wrap(SvgElement element);
    }




}
