/*
 * Pairs a size with a corner radius into one value whose equality and hash use both fields, fit
 * for hash-based lookup.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.Utils.DirectXPaint
{
    internal struct DirectXRoundedPathCacheKey : IEquatable<DirectXRoundedPathCacheKey>
    {
        #region Initialization
        public DirectXRoundedPathCacheKey(SizeF size, CYMENEX.Utils.Drawing.CornerRadius radius)
        {
            this.Size = size;
            this.Radius = radius;
        }

        public SizeF Size { get; set; }
        public CYMENEX.Utils.Drawing.CornerRadius Radius { get; set; }
        #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            // Null or another type fails the is test, giving false.
            return (obj is DirectXRoundedPathCacheKey) && this.Equals((DirectXRoundedPathCacheKey)obj);
        }

        public bool Equals(DirectXRoundedPathCacheKey other)
        {
            // Keys match only when both fields match by their == operators.
            return (other.Size == this.Size) && (other.Radius == this.Radius);
        }

        public override int GetHashCode()
        {
            // XOR combines both hashes, so equal keys hash alike.
            return this.Size.GetHashCode() ^ this.Radius.GetHashCode();
        }
        #endregion
    }
}
