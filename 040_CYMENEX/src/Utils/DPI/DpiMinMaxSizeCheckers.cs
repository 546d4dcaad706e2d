/*
 * Records a form's or control's minimum and maximum sizes and later writes them back adjusted for
 * the current DPI scale. The form checker captures both sizes, the horizontal scale factor, and
 * whether each size still equals a caller-supplied default. CheckDefaultMinMaxSize then restores
 * each default unscaled, or scales the stored size by the ratio of the current factor to the
 * captured one. The control checker keeps two sizes and rescales them only while the control still
 * holds them.
 */
using CYMENEX.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils.DPI;
    [DXBrowsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DpiFormMinMaxSizeChecker
    {
        private readonly Size storedMinimumSize;

        /// <summary>
        /// Divisor of the scale ratio computed in CheckDefaultMinMaxSize, taken from the form's
        /// horizontal factor at capture time.
        /// </summary>
        internal readonly float storedScaleFactor;

        /// <summary>
        /// True when the form's minimum size equalled the default at capture, so the default is
        /// reapplied as is rather than rescaled.
        /// </summary>
        internal readonly bool shouldSetDefaultMinimumSize;

        internal readonly bool shouldSetDefaultMaximumSize;

        private readonly Size storedMaximumSize;

        /// <summary>
        /// Must run before the form's scale changes, because the defaults comparison and the stored
        /// factor reflect the form's state at this moment.
        /// </summary>
        public DpiFormMinMaxSizeChecker(XtraForm form, Size defaultMinimumSize, Size defaultMaximumSize)
            : this(form.MinimumSize, form.MaximumSize, form.ScaleDPI.ScaleFactorHorz, form.MinimumSize == defaultMinimumSize, form.MaximumSize == defaultMaximumSize)
        {
        }

        private DpiFormMinMaxSizeChecker(Size storedMinimumSize, Size storedMaximumSize, float storedScaleFactor, bool shouldSetDefaultMinimumSize, bool shouldSetDefaultMaximumSize)
        {
            this.storedMaximumSize = storedMaximumSize;
            this.shouldSetDefaultMaximumSize = shouldSetDefaultMaximumSize;
            this.shouldSetDefaultMinimumSize = shouldSetDefaultMinimumSize;
            this.storedMinimumSize = storedMinimumSize;
            this.storedScaleFactor = storedScaleFactor;
        }

        public void CheckDefaultMinMaxSize(XtraForm form, Size defaultMinimumSize, Size defaultMaximumSize)
        {
            if (shouldSetDefaultMinimumSize)
            {
                form.MinimumSize = defaultMinimumSize;
            }
            else
            {
                // For example, a stored factor of 1.0 and a current one of 1.5 pass a ratio of 1.5
                // to ScaleUtils.ScaleSize with the stored minimum.
                form.MinimumSize = ScaleUtils.ScaleSize(storedMinimumSize, form.ScaleDPI.ScaleFactorHorz / storedScaleFactor);
            }
            if (shouldSetDefaultMaximumSize)
            {
                form.MaximumSize = defaultMaximumSize;
            }
            else
            {
                form.MaximumSize = ScaleUtils.ScaleSize(storedMaximumSize, form.ScaleDPI.ScaleFactorHorz / storedScaleFactor);
            }
        }
    }
    [DXBrowsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DpiControlMinMaxSizeChecker
    {
        private readonly Size storedMinSize;

        private readonly Size storedMaxSize;

        public DpiControlMinMaxSizeChecker(Size minSize, Size maxSize)
        {
            storedMaxSize = maxSize;
            storedMinSize = minSize;
        }

        public void CheckMinMaxSize(Control control, ScaleHelper scaleHelper)
        {
            // An empty helper means nothing is rescaled and both limits stay as they are.
            if (!scaleHelper.IsEmpty)
            {
                // Rescaling only when the control still holds the stored value keeps any limit
                // that other code set since the checker was built.
                if (EqualsAndNotEmpty(storedMinSize, control.MinimumSize))
                {
                    control.MinimumSize = scaleHelper.ScaleSize(storedMinSize);
                }
                if (EqualsAndNotEmpty(storedMaxSize, control.MaximumSize))
                {
                    control.MaximumSize = scaleHelper.ScaleSize(storedMaxSize);
                }
            }
        }

        /// <summary>
        /// True if either dimension matches and is nonzero. Stored (200,0) against current (200,50)
        /// matches on width; (0,0) against (0,0) fails, so an unset limit is left unscaled.
        /// </summary>
        private static bool EqualsAndNotEmpty(Size storedSize, Size resultSize)
        {
            if (resultSize.Width == storedSize.Width && resultSize.Width != 0)
            {
                return true;
            }
            return resultSize.Height == storedSize.Height && resultSize.Height != 0;
        }
    }
