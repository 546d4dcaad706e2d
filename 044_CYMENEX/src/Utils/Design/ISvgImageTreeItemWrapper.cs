/*
 * Covariant wrapper that exposes one Item and must be disposed after use.
 */
using System;

namespace CYMENEX.Utils.Design
{
    internal interface ISvgImageTreeItemWrapper<out T> : IDisposable
    {
        T Item { get; }
    }
}
