/*
 * Stores the names of the data columns that supply a series' X, Y and Z values, on top of the
 * settings inherited from SeriesDataAppearance. Each name is a plain string with no checks, and a
 * numeric-column editor is attached to each property for design-time picking.
 */
using System;
using System.ComponentModel;

namespace Infragistics.UltraChart.Data.Series
{
    public class XYZSeriesDataAppearance : SeriesDataAppearance
    {
        /// <summary>
        /// Chains to the other constructor with a null component, so both constructors share one
        /// base initialisation.
        /// </summary>
        public XYZSeriesDataAppearance() : this(null) { }

        public XYZSeriesDataAppearance(Infragistics.UltraChart.Resources.IChartComponent chartComponent)
            : base(chartComponent) { 
        }

        /// <summary>
        /// All three stay null until set.
        /// </summary>
        string _ValueXColumn, _ValueYColumn, _ValueZColumn;

        /// <summary>
        /// The Editor attribute affects only design-time editing; at run time any string, including
        /// null or empty, is stored.
        /// </summary>
        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueXColumn
        {
            get { return _ValueXColumn; }
            set { _ValueXColumn = value; }
        }

        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueYColumn
        {
            get { return _ValueYColumn; }
            set { _ValueYColumn = value; }
        }

        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueZColumn
        {
            get { return _ValueZColumn; }
            set { _ValueZColumn = value; }
        }

    }
}
