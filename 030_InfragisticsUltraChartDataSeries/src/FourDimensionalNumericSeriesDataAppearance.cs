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
	/// Summary description for FourDimensionalNumericSeriesDataAppearance.
	/// </summary>
	public class FourDimensionalNumericSeriesDataAppearance : SeriesDataAppearance 
	{
        #region Constructor

        /// <summary>
        /// FourDimensionalNumericSeriesDataAppearance constructor.
        /// </summary>
		public FourDimensionalNumericSeriesDataAppearance( ) : this( null )
		{
		}

		/// <summary>
		/// Starts as "" to match DefaultValue(""), so a fresh instance writes nothing to the
		/// designer.
		/// </summary>
		private String _ValueWColumn = "";
		private String _ValueXColumn = "";
		private String _ValueYColumn = "";
		private String _ValueZColumn = "";

		/// <summary>
		/// FourDimensionalNumericSeriesDataAppearance constructor.
		/// </summary>
		public FourDimensionalNumericSeriesDataAppearance(IChartComponent chartComponent ) : base( chartComponent )
		{
		}
        #endregion

        #region ValueWColumn

        /// <summary>
        /// The column bound for the W value 
        /// </summary>
        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
		[ DefaultValue( "" ) ]
		public String ValueWColumn 
		{
			get
			{
				return this._ValueWColumn;
			}

			set
			{
				this._ValueWColumn = value;
			}
		}

		/// <summary>	
		/// Determines if the ValueWColumn should be streamed or not
		/// </summary>
		/// <returns></returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected virtual bool ShouldSerializeValueWColumn()
		{
			// A null or empty column name counts as unbound and is not persisted.
			return ( this.ValueWColumn != null && this.ValueWColumn.Length > 0 );
		}

		
		/// <summary>
		/// Resets the ValueWColumn property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetValueWColumn()
		{
			// Restores the "" default, after which ShouldSerializeValueWColumn returns false.
			this.ValueWColumn = "";
		}
        #endregion

        #region ValueXColumn

        /// <summary>
        /// The column bound for the X value 
        /// </summary>
        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
		[ DefaultValue( "" ) ]
		public String ValueXColumn 
		{
			get
			{
				return this._ValueXColumn;
			}

			set
			{
				this._ValueXColumn = value;
			}
		}

		/// <summary>	
		/// Determines if the ValueXColumn should be streamed or not
		/// </summary>
		/// <returns></returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected virtual bool ShouldSerializeValueXColumn()
		{
			// A null or empty column name counts as unbound and is not persisted.
			return ( this.ValueXColumn != null && this.ValueXColumn.Length > 0 );
		}

		
		/// <summary>
		/// Resets the ValueXColumn property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetValueXColumn()
		{
			// Restores the "" default, after which ShouldSerializeValueXColumn returns false.
			this.ValueXColumn = "";
		}
        #endregion

        #region ValueYColumn

        /// <summary>
        /// The column bound for the Y value 
        /// </summary>
        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
		[ DefaultValue( "" ) ]
		public String ValueYColumn 
		{
			get
			{
				return this._ValueYColumn;
			}

			set
			{
				this._ValueYColumn = value;
			}
		}

		/// <summary>	
		/// Determines if the ValueYColumn should be streamed or not
		/// </summary>
		/// <returns></returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected virtual bool ShouldSerializeValueYColumn()
		{
			// A null or empty column name counts as unbound and is not persisted.
			return ( this.ValueYColumn != null && this.ValueYColumn.Length > 0 );
		}

		
		/// <summary>
		/// Resets the ValueYColumn property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetValueYColumn()
		{
			// Restores the "" default, after which ShouldSerializeValueYColumn returns false.
			this.ValueYColumn = "";
		}
        #endregion

        #region ValueZColumn

        /// <summary>
        /// The column bound for the Z value 
        /// </summary>
        [Editor("Infragistics.UltraChart.Resources.Editor.SeriesNumericDataColumnEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
		[ DefaultValue( "" ) ]
		public String ValueZColumn 
		{
			get
			{
				return this._ValueZColumn;
			}

			set
			{
				this._ValueZColumn = value;
			}
		}

		/// <summary>	
		/// Determines if the ValueZColumn should be streamed or not
		/// </summary>
		/// <returns></returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected virtual bool ShouldSerializeValueZColumn()
		{
			// A null or empty column name counts as unbound and is not persisted.
			return ( this.ValueZColumn != null && this.ValueZColumn.Length > 0 );
		}

		
		/// <summary>
		/// Resets the ValueZColumn property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void ResetValueZColumn()
		{
			// Restores the "" default, after which ShouldSerializeValueZColumn returns false.
			this.ValueZColumn = "";
		}
        #endregion
    }
}
