/*
 * Each call returns a new DirectXSvgLoader with the default 1024×1024 capacity.
 */
using System.Collections.Concurrent;
using System.Security.Permissions;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    public class SvgLoaderFactory
    {
        public static ISvgLoader CreateSvgLoader()
        {
            return new DirectXSvgLoader();
        }
    }
}
