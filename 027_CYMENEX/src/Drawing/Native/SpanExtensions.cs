/*
 * Concatenates two spans by allocating a new array of their combined length and copying both into
 * it in order.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Drawing.Native
{
    internal static class SpanExtensions
    {
        public static Span<T> ConcatWith<T>(this Span<T> first, Span<T> second)
        {
            int newSize = first.Length + second.Length;
            Span<T> result = new T[newSize];

            first.CopyTo(result);
            second.CopyTo(result.Slice(first.Length));

            return result;
        }
    }
}
