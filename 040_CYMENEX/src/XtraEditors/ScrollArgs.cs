/*
 * Holds a detached snapshot of a scroll bar's settings, either copied from an existing
 * ScrollBarBase or set to neutral defaults, so callers can compare, normalise and push them back.
 * IsEquals compares the settings field by field. Check clamps them into a consistent state.
 * AssignTo hands the whole object to the scroll bar's Assign method. The FireEventsOnAssign flag
 * is only stored here and travels along with the object for the receiving scroll bar to read.
 */
namespace CYMENEX.XtraEditors
{
    public class ScrollArgs
    {
        private bool fEnabled;

        private int _largeChange;

        private bool fireEventsOnAssign = true;

        private int _maximum;

        private int _minimum;

        private int _smallChange;

        private int fValue;

        public ScrollArgs(ScrollBarBase scroll)
        {
            fEnabled = scroll.Enabled;
            _maximum = scroll.Maximum;
            _minimum = scroll.Minimum;
            _largeChange = scroll.LargeChange;
            _smallChange = scroll.SmallChange;
            fValue = scroll.Value;
        }

        /// <summary>
        /// The defaults give an enabled bar with an empty 0 to 0 range and steps of 1.
        /// </summary>
        public ScrollArgs()
        {
            _largeChange = 1;
            _smallChange = 1;
            fValue = 0;
            _maximum = 0;
            _minimum = 0;
            fEnabled = true;
        }

        public bool FireEventsOnAssign
        {
            get
            {
                return fireEventsOnAssign;
            }

            set
            {
                fireEventsOnAssign = value;
            }
        }

        /// <summary>
        /// Compares the six scroll settings but not FireEventsOnAssign, and a null argument throws.
        /// </summary>
        public virtual bool IsEquals(ScrollArgs args)
        {
            return Enabled == args.Enabled && LargeChange == args.LargeChange
                && SmallChange == args.SmallChange && Maximum == args.Maximum && Value == args.Value
                && Minimum == args.Minimum;
        }

        public int LargeChange
        {
            get
            {
                return _largeChange;
            }

            set
            {
                // Negative steps are clamped to 0, so LargeChange and SmallChange are never
                // negative.
                if (value < 0)
                {
                    value = 0;
                }

                _largeChange = value;
            }
        }

        public int SmallChange
        {
            get
            {
                return _smallChange;
            }

            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                _smallChange = value;
            }
        }

        public int Value
        {
            get
            {
                return fValue;
            }

            set
            {
                fValue = value;
            }
        }

        public int Minimum
        {
            get
            {
                return _minimum;
            }

            set
            {
                _minimum = value;
            }
        }

        public int Maximum
        {
            get
            {
                return _maximum;
            }

            set
            {
                _maximum = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return fEnabled;
            }

            set
            {
                fEnabled = value;
            }
        }

        /// <summary>
        /// A disabled bar has every value zeroed. Otherwise the order matters: Value is raised to
        /// Minimum, Maximum is raised to Minimum, Value is capped at Maximum, and then Value is
        /// pulled back so a full page fits. For example, Min 0, Max 100, LargeChange 10 and Value
        /// 95 give Value 90. With Max 5 and LargeChange 10, 5 - 10 = -5 falls below Min, so Value
        /// ends at 0.
        /// </summary>
        public virtual void Check()
        {
            if (!Enabled)
            {
                Value = Maximum = 0;
                SmallChange = LargeChange = Minimum = 0;
                return;
            }

            if (Value < Minimum)
            {
                Value = Minimum;
            }

            if (Maximum < Minimum)
            {
                Maximum = Minimum;
            }

            if (Value > Maximum)
            {
                Value = Maximum;
            }

            if (Value + LargeChange > Maximum)
            {
                Value = Maximum - LargeChange;
                if (Value < Minimum)
                {
                    Value = Minimum;
                }
            }
        }

        public virtual void AssignTo(ScrollBarBase scroll)
        {
            scroll.Assign(this);
        }
    }
}
