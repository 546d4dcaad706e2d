/*
 * Names the single numeric column that a series binds its values to, and passes the chart
 * component to the base class.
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
	/// Summary description for NumericSeriesDataAppearance.
	/// </summary>
	public class NumericSeriesDataAppearance : SeriesDataAppearance 
	{
        #region Private Vars

        /// <summary>
        /// Starts as null, which matches DefaultValue(null) below, so an untouched ValueColumn
        /// counts as default and the designer does not write it out.
        /// </summary>
        String _ValueColumn;
        #endregion
        #region Constructor

        /// <summary>
        /// NumericSeriesDataAppearance constructor.
        /// </summary>
		public NumericSeriesDataAppearance( ) : this( null )
		{
		}

		/// <summary>
		/// NumericSeriesDataAppearance constructor.
		/// </summary>
		public NumericSeriesDataAppearance(IChartComponent chartComponent ) : base( chartComponent )
		{
		}
        #endregion

        #region ValueColumn

        /// <summary>
        /// The column bound for the value 
        /// </summary>
        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible ) ]
		[ PersistenceMode( PersistenceMode.Attribute ) ]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		public String ValueColumn 
		{
			get
			{
				// Returns null until a column name is assigned.
				return this._ValueColumn;
			}

			set
			{
				// Stores the name without checks, and nothing here repaints the chart or notifies
				// it.
				this._ValueColumn = value;
			}
		}
        #endregion
	}
}
