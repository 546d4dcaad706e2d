/*
 * Names the two columns that a time-based series binds to: a numeric value column and a date-time
 * column. Each is picked in the designer with an editor that matches its type. Both are plain
 * stored strings with no validation or change notice.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing.Design;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;

namespace Infragistics.UltraChart.Data.Series
{
	/// <summary>
	/// Summary description for NumericTimeSeriesDataAppearance.
	/// </summary>
	public class NumericTimeSeriesDataAppearance : SeriesDataAppearance 
	{
        #region Private Vars

        /// <summary>
        /// Name of the numeric value column; null until set.
        /// </summary>
        String _ValueColumn;
        /// <summary>
        /// Name of the date-time column; null until set. Neither property here declares a
        /// DefaultValue.
        /// </summary>
        String _TimeValueColumn;
        #endregion
        #region Constructor

        /// <summary>
        /// NumericTimeSeriesDataAppearance constructor.
        /// </summary>
		public NumericTimeSeriesDataAppearance( ) : this( null )
		{
		}

		/// <summary>
		/// NumericTimeSeriesDataAppearance constructor.
		/// </summary>
		public NumericTimeSeriesDataAppearance(IChartComponent chartComponent ) : base( chartComponent )
		{
		}
        #endregion

        #region ValueColumn

        /// <summary>
        /// The column bound for the value 
        /// </summary>
        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
		public String ValueColumn 
		{
			get
			{
				// Returns null if the column was never assigned.
				return this._ValueColumn;
			}

			set
			{
				// Accepts any string, including null or empty, without checking it against the
				// data source.
				this._ValueColumn = value;
			}
		}
        #endregion
        #region TimeValueColumn

        /// <summary>
        /// The column bound for the time value 
        /// </summary>
        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesDateTimeDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
		public string TimeValueColumn 
		{
			get
			{
				// Returns null if the time column was never assigned.
				return this._TimeValueColumn;
			}

			set
			{
				// Stored as given; whether the column really holds dates is not checked here.
				this._TimeValueColumn = value;
			}
		}
        #endregion
    }
}
