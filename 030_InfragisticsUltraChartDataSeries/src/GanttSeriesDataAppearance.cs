/*
 * Holds the names of six data-source columns that a Gantt series reads: start time, end time,
 * entry ID, linked ID, percent complete and owner. Each property is a plain get and set over a
 * private string, with no validation, change notice or chart invalidation. Each Editor attribute
 * chooses a column picker that matches the column's type: date-time for the two times, Int32 for
 * the two IDs, numeric for the percentage and string for the owner. Both constructors reach the
 * base constructor, and the parameterless one passes a null chart component.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Runtime.Serialization.Formatters.Binary;
using Infragistics.UltraChart.Shared;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Resources.Serializing;



namespace Infragistics.UltraChart.Data.Series
{
	/// <summary>
	/// Summary description for GanttSeriesDataAppearance.
	/// </summary>
	public class GanttSeriesDataAppearance : SeriesDataAppearance 
	{
        #region Private Vars
        /// <summary>
        /// None of these six fields has an initializer, so each column name is null until it is
        /// assigned, not an empty string.
        /// </summary>
        private string _StartTimeColumn;
        private string _EndTimeColumn;
        /// <summary>
        /// Name of the column that identifies each time entry; its designer picker lists Int32
        /// columns.
        /// </summary>
        private string _TimeEntryIDColumn;
        /// <summary>
        /// Name of the column whose value is another entry's ID; it also uses the Int32 picker.
        /// </summary>
        private string _LinkToIDColumn;
        /// <summary>
        /// Name of the column with the completion amount; it uses the numeric picker, not an
        /// integer one.
        /// </summary>
        private string _PercentCompleteColumn;
        /// <summary>
        /// Name of the column with the owner text; it uses the string picker.
        /// </summary>
        private string _OwnerColumn;
        #endregion

        #region Properties

        /// <summary>
        /// Start Time Column
        /// </summary>
		[ Editor( "Infragistics.UltraChart.Resources.Editor.SeriesDateTimeDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof( System.Drawing.Design.UITypeEditor ) ) ]
        public string StartTimeColumn
        {
            get 
            {
                // Returns null if the property was never set, so readers must handle a missing
                // column name.
                return _StartTimeColumn; 
            }
            set  
            {
                // Stores the value as given: null, empty or a name that does not exist in the data
                // source are all accepted.
                _StartTimeColumn = value; 
            }
        }
        /// <summary>
        /// End Time column
        /// </summary>
		[ Editor( "Infragistics.UltraChart.Resources.Editor.SeriesDateTimeDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof( System.Drawing.Design.UITypeEditor ) ) ]
        public string EndTimeColumn
        {
            get 
            {
                return _EndTimeColumn;
            }
            set 
            { 
                // Nothing here checks that the end column differs from the start column or holds
                // later times.
                _EndTimeColumn = value; 
            }
        }
        /// <summary>
        /// Time Entry IDColumn
        /// </summary>
		[ Editor( "Infragistics.UltraChart.Resources.Editor.SeriesInt32DataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof( System.Drawing.Design.UITypeEditor ) ) ]
        public string TimeEntryIDColumn
        {
            get 
            {
                return _TimeEntryIDColumn;
            }
            set  
            {
                // Stored without checking that the column holds unique IDs.
                _TimeEntryIDColumn = value; 
            }
        }
        /// <summary>
        /// Link To IDColumn
        /// </summary>
		[ Editor( "Infragistics.UltraChart.Resources.Editor.SeriesInt32DataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof( System.Drawing.Design.UITypeEditor ) ) ]
        public string LinkToIDColumn
        {
            get 
            {
                return _LinkToIDColumn;
            }
            set 
            {
                _LinkToIDColumn = value; 
            }
        }
        /// <summary>
        /// Percent Complete Column
        /// </summary>
		[ Editor( "Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof( System.Drawing.Design.UITypeEditor ) ) ]
        public string PercentCompleteColumn
        {
            get 
            {
                return _PercentCompleteColumn;
            }
            set 
            { 
                // The range of the values in this column is not checked here.
                _PercentCompleteColumn = value; 
            }
        }
        /// <summary>
        /// Owner Column
        /// </summary>
		[ Editor( "Infragistics.UltraChart.Resources.Editor.SeriesStringDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof( System.Drawing.Design.UITypeEditor ) ) ]
        public string OwnerColumn
        {
            get 
            {
                return _OwnerColumn;
            }
            set 
            { 
                _OwnerColumn = value; 
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// GanttSeriesDataAppearance constructor.
        /// </summary>
		public GanttSeriesDataAppearance() : this( null )
		{
		}

		/// <summary>
		/// GanttSeriesDataAppearance constructor.
		/// </summary>
		public GanttSeriesDataAppearance(IChartComponent chartComponent ) : base( chartComponent )
		{
		}
        #endregion
    }
}
