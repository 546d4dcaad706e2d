/*
 * Finds the affine Matrix that maps three source points, shifted by (-x, -y), onto three
 * destination points. Each point gives two linear equations, making a 6x6 system that is solved by
 * Gaussian elimination with partial pivoting and then back substitution. For example,
 * (0,0)->(5,7), (1,0)->(6,7) and (0,1)->(5,8) give the identity plus a translation of (5,7).
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.Pdf.Drawing
{
    public class PdfBackdropMatrixCalculator
    {
        private const int rowsCount = 6;
        /// <summary>
        /// Six coefficient columns for the unknowns m11, m12, m21, m22, dx and dy, plus a seventh
        /// column holding the right-hand side.
        /// </summary>
        private const int columnsCount = 7;

        private readonly double[][] rows;

        /// <summary>
        /// Expects at least three points and six coordinates, ordered x0, y0, x1, y1, x2, y2.
        /// </summary>
        public static Matrix CalculateTransformationMatrix(int x, int y, PointF[] points, int[] destinationCoordinates)
        {
            return new PdfBackdropMatrixCalculator(x, y, destinationCoordinates, points).Solve();
        }

        private PdfBackdropMatrixCalculator(int x, int y, int[] destinationCoordinates, PointF[] points)
        {
            var rowIndex = 0;
            rows = new double[rowsCount][];
            for (int i = 0; i < 3; i++)
            {
                var point = points[i];
                var px = point.X - x;
                var py = point.Y - y;
                // These two rows encode x' = m11*px + m21*py + dx and y' = m12*px + m22*py + dy,
                // which is the unknown order the Matrix constructor takes at the end.
                rows[rowIndex] = new double[] { px, 0, py, 0, 1, 0, destinationCoordinates[rowIndex++] };
                rows[rowIndex] = new double[] { 0, px, 0, py, 0, 1, destinationCoordinates[rowIndex++] };
            }
        }
        /// <summary>
        /// Partial pivoting: moves the row with the largest absolute value in column rowIndex, at
        /// or below rowIndex, into the pivot position. This reduces rounding error.
        /// </summary>
        private void Swap(int rowIndex)
        {
            var max = rowIndex;
            var current = Math.Abs(rows[max][rowIndex]);
            for (int i = rowIndex + 1; i < rowsCount; i++)
            {
                var change = Math.Abs(rows[i][rowIndex]);
                if (change > current)
                {
                    max = i;
                    current = change;
                }
            }
            var row = rows[rowIndex];
            rows[rowIndex] = rows[max];
            rows[max] = row;
        }
        private Matrix Solve()
        {
            // The last row has nothing below it to eliminate. Collinear source points leave a zero
            // pivot, so the double division gives infinity or NaN rather than an exception.
            for (var i = 0; i < rowsCount - 1; i++)
            {
                Swap(i);
                var current = rows[i];

                for (var j = i + 1; j < rowsCount; j++)
                {
                    var eliminate = rows[j];
                    var mult = -eliminate[i] / current[i];
                    // Starts at column i because every earlier column in this row was already
                    // zeroed by previous passes.
                    for (var k = i; k < columnsCount; k++)
                        eliminate[k] += current[k] * mult;
                }
            }

            var results = new float[rowsCount];
            // Back substitution from the last unknown upward. column rowsCount is the right-hand
            // side.
            for (var i = rowsCount - 1; i >= 0; i--)
            {
                var row = rows[i];
                var curr = row[rowsCount];
                for (var j = i + 1; j < rowsCount; j++)
                    curr = curr - row[j] * results[j];
                results[i] = (float)(curr / row[i]);
            }
            return new Matrix(results[0], results[1], results[2], results[3], results[4], results[5]);
        }
    }
}
