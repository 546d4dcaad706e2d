/*
 * Clips a line segment to an axis-aligned rectangle with the Cohen–Sutherland method. The
 * constructor fixes the rectangle. GetCutLine classifies each endpoint by a bit outcode and
 * repeatedly moves an outside endpoint onto a rectangle edge, until the segment is wholly inside
 * or shown to be outside.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public class CohenSutherlandLineClipAlgorithm
    {
        /// <summary>
        /// Outcode bits. TOP marks y below yMin and BOTTOM marks y above yMax, and the bits combine
        /// for corner regions.
        /// </summary>
        private const int INSIDE = 0;
        private const int LEFT = 1;
        private const int RIGHT = 2;
        private const int TOP = 4;
        private const int BOTTOM = 8;

        private readonly double xMin;
        private readonly double yMin;
        private readonly double xMax;
        private readonly double yMax;

        public CohenSutherlandLineClipAlgorithm(double xMin, double yMin, double xMax, double yMax)
        {
            this.xMax = xMax;
            this.xMin = xMin;
            this.yMax = yMax;
            this.yMin = yMin;
        }

        /// <summary>
        /// x and y are tested separately, so a point can carry one horizontal and one vertical bit,
        /// for example LEFT | TOP = 5.
        /// </summary>
        private int ComputeOutCode(double x, double y)
        {
            int code = INSIDE;
            if (x < xMin)
                code |= LEFT;
            else if (x > xMax)
                code |= RIGHT;
            if (y < yMin)
                code |= TOP;
            else if (y > yMax)
                code |= BOTTOM;
            return code;
        }

        public Tuple<double, double, double, double> GetCutLine(double x0, double y0, double x1, double y1)
        {
            int codeBegin = ComputeOutCode(x0, y0);
            int codeEnd = ComputeOutCode(x1, y1);
            bool accept = false;
            while (true)
            {
                // Both codes zero means the segment lies inside. A shared bit means both ends are
                // beyond the same edge, so nothing is visible.
                if ((codeBegin | codeEnd) == INSIDE)
                {
                    accept = true;
                    break;
                }
                if ((codeBegin & codeEnd) != INSIDE)
                {
                    break;
                }
                double x = double.NaN;
                double y = double.NaN;
                // Moves an endpoint with a nonzero code onto the edge of its first bit, checked in
                // the order BOTTOM, TOP, RIGHT, LEFT. The divisor cannot be zero, because the
                // other end lacks that bit or the shared-bit test would have rejected the segment.
                // For a 0..10 box and the segment (-5,5)-(5,5), LEFT moves the start to (0,5), and
                // the next pass accepts (0,5,5,5).
                int codeInside = (codeBegin != INSIDE) ? codeBegin : codeEnd;
                if ((codeInside & BOTTOM) != INSIDE)
                {
                    x = x0 + (x1 - x0) * (yMax - y0) / (y1 - y0);
                    y = yMax;
                }
                else if ((codeInside & TOP) != INSIDE)
                {
                    x = x0 + (x1 - x0) * (yMin - y0) / (y1 - y0);
                    y = yMin;
                }
                else if ((codeInside & RIGHT) != INSIDE)
                {
                    y = y0 + (y1 - y0) * (xMax - x0) / (x1 - x0);
                    x = xMax;
                }
                else if ((codeInside & LEFT) != INSIDE)
                {
                    y = y0 + (y1 - y0) * (xMin - x0) / (x1 - x0);
                    x = xMin;
                }
                if (codeInside == codeBegin)
                {
                    x0 = x;
                    y0 = y;
                    codeBegin = ComputeOutCode(x0, y0);
                }
                else
                {
                    x1 = x;
                    y1 = y;
                    codeEnd = ComputeOutCode(x1, y1);
                }
            }
            // Returns the clipped endpoints in the caller's order, or null when no part of the
            // segment is inside.
            if (accept)
                return new Tuple<double, double, double, double>(x0, y0, x1, y1);
            else
                return null;
        }
    }
}
