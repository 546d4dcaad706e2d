using System;
using System.Data;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Resources.Serializing;
using System.Collections;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources.Editor;
using Infragistics.Win.UltraWinChart;

namespace Infragistics.UltraChart.Data.Series
{
    /// <summary>
    /// The SeriesBase class represent the base series base class for all other series classes to derive.
    /// </summary>
    [ Editor( "Infragistics.UltraChart.Resources.Editor.DataPointCollectionEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof( System.Drawing.Design.UITypeEditor ) ) ]
    [TypeConverter(typeof(ChartCollectionObjectConverter))]
	public abstract class SeriesBase : ISeries, ICloneable, IProvideChartComponent
    {
        #region Private Vars

        private IChartComponent _ChartComponent;
        private PaintElementCollection _Palette;

        /// <summary>
        /// Implemented by derived class.  Not called directly.
        /// </summary>
        /// <returns></returns>
        protected abstract ISeries OnClone();

        /// <summary>
        /// Implemented by derived class.  Not called directly.
        /// </summary>
        /// <returns></returns>
        public abstract IProvideDataPoints ProvidePoints();

        /// <summary>
        /// Returns the SeriesDataAppearance object for this series
        /// </summary>
        /// <returns></returns>
        protected abstract SeriesDataAppearance GetDataAppearance();

        #endregion

        #region Key
        /// <summary>
        /// This field is crucial to the correct operation of the chart.
        /// Leave it BLANK for charts that perform calculations to extrapolate X 
        /// axis values.  Non-numeric charts (e.g. Mixed, Bar) should use this 
        /// field as a description of this series.
        /// </summary>
        [ LocalizedDescription( "SR_20053_31" ) ]
        [ DefaultValue( "" ) ]
        [DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
        [ PersistenceMode( PersistenceMode.Attribute ) ]
        [NotifyParentProperty(true)]
        public virtual String Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                this._Key = value;
            }
        }

        /// <summary>
        /// Constructor for this object.  No default delegates are applied.
        /// </summary>
        protected SeriesBase() : this(null)
        {
        }
        private String _Key = "";
        private String _Label = "";

        private System.Collections.ArrayList ListChangedDelegates = new System.Collections.ArrayList();
        private bool _Visible = true;
    
        /// <summary>
        /// Constructor for this object.  No default delegates are applied.
        /// </summary>
        protected SeriesBase(IChartComponent chartComponent)
        {
            this._ChartComponent = chartComponent;
            // The palette is created already tied to the constructor's component, which may be
            // null.
            _Palette = new PaintElementCollection(chartComponent);
        }
        /// <summary>
        /// Sets the PaintElements for this series
        /// </summary>
        /// <param name="pes"></param>
        protected void SetPEs( PaintElementCollection pes )
        {
            this._Palette = pes;
            // A palette set here is always re-pointed at this series' component, replacing the one
            // it carried before.
            this._Palette.Component = this.ChartComponent;
        }
        /// <summary>
        /// Chart component associated with this series
        /// </summary>
		[ Browsable(false) ]
        [DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
        public IChartComponent ChartComponent
        {
            get
            {
                return _ChartComponent;
            }
            set
            {
                _ChartComponent = value;
                // The palette's component is filled only when it is unset. A palette already tied
                // to a component keeps it.
                if ( this.PEs.Component == null )
                    this.PEs.Component = value;
                // ProvidePoints is abstract, so the setter depends on the derived class answering
                // this call. Points that expose a component get the same one.
                IProvideChartComponent iprov = this.ProvidePoints( ) as IProvideChartComponent;
                if ( iprov != null )
                    iprov.ChartComponent = this.ChartComponent ;
            }
        }

        /// <summary>
        /// The PaintElements property allows you to control the color palette
        /// that is applied to the series using a custom set of colors, or by
        /// using a predefined set of color-schemes.
        /// </summary>
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Content )]
		[Editor("Infragistics.UltraChart.Resources.Editor.PaintElementCollectionEditor, Fensarix.Win.UltraChart.v14.2.Design, Version=14.2.20201.2172, Culture=neutral, PublicKeyToken=2ed2c65dcffc845f", typeof(System.Drawing.Design.UITypeEditor))]
		[ PersistenceMode( PersistenceMode.InnerProperty ) ]
        [LocalizedDescription("SR_20053_32")]
        public virtual PaintElementCollection PEs
        {
            get
            {
                return _Palette;
            }
        }
        #endregion 
        #region Members Common to all Series
        /// <summary>
        /// Returns the key of this series.
        /// </summary>
        public override string ToString()
        {
            // Key defaults to "", so an unnamed series shows as an empty string.
            return this.Key;
        }

        #region ICloneable
        object ICloneable.Clone()
        {
            return OnClone( );
        }
        #endregion

        /// <summary>
        /// This is a meaningful string description (like a legend item) that 
        /// describes the current series.  Only the Stacked series allows this 
        /// property to be shown (or set) because all other charts already
        /// have their series reference/legend item defined thru the key.
        /// </summary>
        [ LocalizedDescription( "SR_20053_33" ) ]
        [DefaultValue("")]
        [DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
        [ PersistenceMode( PersistenceMode.Attribute ) ]
        [ Localizable( true ) ]
        [NotifyParentProperty(true)]
        public virtual string Label
        {
            get 
            { 
                return this._Label; 
            }
            set
            {
                this._Label = value;
            }
        }

        
        IProvideDataPoints ISeries.GetPoints()
        {
            return this.ProvidePoints();
        }



        /// <summary>
        /// Removes only the points that earlier binding created. Points added by hand stay.
        /// </summary>
        protected virtual void InitializeData()
        {
            IProvideDataPoints ipdp = this.ProvidePoints();

            DataPointCollection collection = ipdp as DataPointCollection;
            if (collection != null)
            {
                // remove any previous points that were bound
                for (int i = 0; i < ipdp.Count; i++)
                {
                    DataPointBase dp = ipdp[i] as DataPointBase;
                    if (dp != null)
                    {
                        if (dp.DataBound == true)
                        {
                            collection.Remove(dp);
                            // Steps back after a removal so the point that shifted into slot i is
                            // still checked.
                            i--;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Included for UltraWebChart compatibility
        /// </summary>
        public virtual void DataBind()
        {
            // Order matters. Old bound points are dropped, then old handlers are detached before
            // the new one is attached. Calling DataBind more than once therefore leaves a single
            // handler.
            this.InitializeData();
            this.ClearListChangedEventHandlers( );
            this.ListChanged += new System.ComponentModel.ListChangedEventHandler( this.BindingListChanged );
        }

        private DataView GetSourceDataView( )
        {
            // Only a DataTable source is watched, through its DefaultView. For any other source
            // this returns null and no handler is attached.
            object obj = this.GetDataAppearance( ).DataSource;
            if ( obj is DataTable )
            {
                DataTable table = (DataTable)obj;
                return table.DefaultView;
            }
            return null;
        }


        /// <summary>
        /// Each handler attached here is also recorded, so ClearListChangedEventHandlers can detach
        /// it later.
        /// </summary>
        private event System.ComponentModel.ListChangedEventHandler ListChanged
        {
            add 
            { 
                DataView dv = this.GetSourceDataView();
                if (dv != null) 
                { 
                    dv.ListChanged += value; 
                    // Recorded only when a view exists, so the list holds only handlers that were
                    // actually attached.
                    this.ListChangedDelegates.Add( value ); 
                } 
            }

            remove  
            {
                DataView dv = this.GetSourceDataView();
                if (dv != null) 
                { 
                    dv.ListChanged -= value;
                    this.ListChangedDelegates.Remove( value );
                } 
            } 
        }

        internal void ClearListChangedEventHandlers( )
        {
            DataView dv = this.GetSourceDataView();
            if ( dv != null )
            {
                // Detaches the recorded handlers from the view returned by the current data
                // source.
                foreach ( System.ComponentModel.ListChangedEventHandler value in this.ListChangedDelegates )
                {
                    dv.ListChanged -= value;
                }
            }
            // The record is emptied even when there is no view to detach from.
            this.ListChangedDelegates.Clear( );
        }

        private void BindingListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Any change to the bound rows invalidates the layer cache so the chart redraws. With
            // no component nothing happens.
            if ( this.ChartComponent != null )
                this.ChartComponent.Invalidate( CacheLevel.LayerLevelCache );
        }

        /// <summary> 
        /// Is set by the client when data binding is taking place, and will cause the data points
        /// to stop sending update notifications until the data bind process is done. This is done by
        /// design to prevent cache invalidation due to a DataPointCollection Clear() resulting from
        /// a ListChanged event. This will also help performance mildly by avoiding these updates.
        /// </summary>
        public virtual void SetNoUpdate(bool noUpdate)
        {
            // Forwarded only when the points are a DataPointCollection. Other point providers
            // ignore the call.
            DataPointCollection dpc = this.ProvidePoints( ) as DataPointCollection;
            if ( dpc != null )
            {
                dpc.SetNoUpdate( noUpdate );
            }
        }
        #endregion
        #region Visible

        /// <summary>
        /// This flag acts like a On/Off switch for displaying any or all of the 
        /// series.  If you define multiple series, you can use this flag to 
        /// exclude some and show the others.  You're effectively optimizing the
        /// view of you data, without changing the underlying data structure.
        /// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[ DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible ) ]
		[ PersistenceMode( PersistenceMode.Attribute ) ]
        [ LocalizedDescription( "SR_20063_01" ) ]
        public virtual bool Visible 
		{
			get
			{
				return this._Visible;
			}
			set
			{
				this._Visible = value;
				// Hiding or showing a series takes effect at once through a layer-cache
				// invalidation.
				this.Invalidate();
			}
		}
        #endregion

        /// <summary>
        /// Does nothing until a chart component is attached.
        /// </summary>
        protected virtual void Invalidate()
        {
            if ( this.ChartComponent != null )
                this.ChartComponent.Invalidate( CacheLevel.LayerLevelCache );
        }

    }

}
